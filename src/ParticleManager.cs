using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The placement markers of the tiles; shown while a tower is chosen for building.
/// </summary>
public class ParticleManager
{
	public List<GameObject> particles = new List<GameObject>();

	public void PlayAll()
	{
		foreach (GameObject particle in particles)
		{
			if (particle)
				particle.SetActive(true);
		}
	}

	public void HideAll()
	{
		foreach (GameObject particle in particles)
		{
			if (particle)
				particle.SetActive(false);
		}
	}
}
