/*
 * Pools three spike projectiles, built inactive in Awake under this object. A coroutine waits
 * startDelay, then every ShootRate seconds activates a free spike at the shooter's position with
 * projectileSpeed velocity. Replay restarts the cycle, so traps can re-arm it through IRestart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpikeShooter : MonoBehaviour, IRestart 
{
	private Rigidbody2D[] projectiles;
	public float startDelay;
	public float ShootRate;
	public Vector2 projectileSpeed;
	public bool shooting, PlayOnAwake;
	public GameObject spike;

	void Awake()
	{
		projectiles = new Rigidbody2D[3];

		for (int i = 0; i < projectiles.Length; i++){
			GameObject projectile = Instantiate(spike);
			projectile.SetActive(false);
			projectile.transform.parent = transform;
			projectiles[i] = projectile.GetComponent<Rigidbody2D>();
		}
		// With PlayOnAwake off, firing waits for StartShooting or Replay.
		if(PlayOnAwake)
			StartShooting();
	}

	public void StartShooting()
	{	
		shooting = true;
		// Started by name so StopCoroutine("Shoot") can stop it.
		StartCoroutine("Shoot");
	}
	
	public void StopShooting()
	{
		shooting = false;
		StopCoroutine("Shoot");
	}

	public void Replay()
	{
		StopShooting();
		// Restarting also restarts startDelay; spikes already flying stay active.
		StartShooting();
	}

	IEnumerator Shoot()
	{
		yield return new WaitForSeconds(startDelay);
		while(true)
		{
			ShootProjectile();
			yield return new WaitForSeconds(ShootRate);
		}
	}

	void ShootProjectile()
	{
		int spikeNumber = -1;
		for (int i = 0; i < projectiles.Length; i++)
		{
			// A spike counts as free only while its object is inactive.
			if(!projectiles[i].gameObject.activeInHierarchy)
			{
				spikeNumber = i;
				break;
			}
		}

		// If all three spikes are still active, that tick fires nothing.
		if(spikeNumber == -1)
			return;

		projectiles[spikeNumber].gameObject.SetActive(true);
		projectiles[spikeNumber].transform.position = transform.position;
		projectiles[spikeNumber].velocity = projectileSpeed;
	}
}
