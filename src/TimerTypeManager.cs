/*
 * Keeps a pause flag per timer type and toggles Unity's global time scale between a captured
 * default and a faster value, all through one lazily created shared instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerTypeManager
{
    private Dictionary<ETimerType, bool> m_dTimerState = new Dictionary<ETimerType, bool>();

    static TimerTypeManager s_instance = null;

    public static TimerTypeManager Instance
    {
        get
        {
            if( s_instance == null )
            {
                s_instance = new TimerTypeManager();
            }

            return s_instance;
        }
    }

    public void OnSetTimerPause( ETimerType timerType, bool bPause )
    {
        if( m_dTimerState.ContainsKey( timerType ) )
        {
            m_dTimerState[timerType] = bPause;
        }
        else
        {
            m_dTimerState.Add( timerType, bPause );
        }
    }

    /// <summary>
    /// Timer types never set report false, meaning not paused.
    /// </summary>
    public bool OnCheckTimerPause( ETimerType timerType )
    {
        if( m_dTimerState.ContainsKey( timerType ) )
        {
            return m_dTimerState[timerType];
        }
        return false;
    }

    static float defaultTimeScale;

    float speedTimeScale;

    bool speedUp = false;

    public void OnSetTimeScale( float scale )
    {
        // The first call captures the current scale, e.g. 1 with scale 2 gives speed 2, and the
        // toggle below switches to 2; each later call flips back and forth and ignores its
        // argument.
        if( defaultTimeScale == 0 )
        {
            defaultTimeScale = Time.timeScale;

			speedTimeScale = defaultTimeScale * scale;

            speedUp = false;
        }

        speedUp = !speedUp;

        if( !speedUp )
        {
            Time.timeScale = defaultTimeScale;
        }
        else
        {
            Time.timeScale = speedTimeScale;
        }
    }
}
