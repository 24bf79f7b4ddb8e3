/*
 * A boss that runs the base start-up; its empty Update skips all base per-frame logic.
 */
using UnityEngine;

public class CBossTwoLine : cBossBase
{
	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
	}
}
