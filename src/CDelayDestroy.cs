/*
 * Destroys its GameObject once unpaused seconds pass delaySecond; frames where the NormalType
 * timer is paused add nothing.
 */
using System;
using UnityEngine;

public class CDelayDestroy : MonoBehaviour
{
	private float deltaTime;

	public float delaySecond = 1.5f;

	private void Start()
	{
	}

	private void Update()
	{
		if (TimerTypeManager.Instance.OnCheckTimerPause(ETimerType.NormalType))
		{
			return;
		}
		this.deltaTime += Time.deltaTime;
		if (this.deltaTime > this.delaySecond)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
