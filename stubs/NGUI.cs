// Stand-in for NGUI (outside code, not rebuilt): widgets, panels, tweens, the image button, the UI
// camera's click (which the host uses in place of a touch) and NGUITools.FindCameraForLayer.
using UnityEngine;

/// <summary>
/// Imitates the NGUI widgets, panels, tweens and click routing that the scene scripts use.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>
	/// This stub leaves the body empty, while NGUI resizes the widget to its sprite's or text's
	/// native size.
	/// </summary>
	public void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// In this stub the panel alpha is a plain field, while NGUI's panel alpha also fades every
	/// widget under the panel.
	/// </summary>
	public float alpha = 1f;
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style;
	public float duration = 1f;
	public float tweenFactor;
	float direction = 1f;

	protected virtual void OnEnable()
	{
		tweenFactor = 0f;
		direction = 1f;
	}

	protected virtual void Update()
	{
		// This stub steps by scaled Time.deltaTime, so a time scale of zero halts tweens, while
		// NGUI tweens ignore the time scale by default.
		tweenFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * direction;
		if (style == Style.Once && tweenFactor >= 1f)
		{
			tweenFactor = 1f;
			OnUpdate(1f);
			enabled = false;
			return;
		}
		if (style == Style.Loop && tweenFactor > 1f)
			tweenFactor -= Mathf.Floor(tweenFactor);
		if (style == Style.PingPong)
		{
			if (tweenFactor > 1f)
			{
				tweenFactor = Mathf.Clamp01(2f - tweenFactor);
				direction = -1f;
			}
			else if (tweenFactor < 0f)
			{
				tweenFactor = Mathf.Clamp01(-tweenFactor);
				direction = 1f;
			}
		}
		OnUpdate(tweenFactor);
	}

	/// <summary>Applies the tween at factor (0..1).</summary>
	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float a = Mathf.Lerp(from, to, factor);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = a;
		else
		{
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null)
				panel.alpha = a;
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class UIImageButton : MonoBehaviour
{
	public string pressedSprite;
}

public class UICamera : MonoBehaviour
{
	/// <summary>A tap on go: it lands only on an active object with an enabled collider, which then gets OnClick.</summary>
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
			return false;
		bool hit = false;
		foreach (Collider c in go.GetComponents<Collider>())
			hit |= c.enabled;
		if (!hit)
			return false;
		Engine.InFrame(delegate { go.SendMessage("OnClick"); });
		return true;
	}
}

public static class NGUITools
{
	public static Camera FindCameraForLayer(int layer)
	{
		int bit = 1 << layer;
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			if (cam.enabled && (cam.cullingMask & bit) != 0)
				return cam;
		return null;
	}
}
