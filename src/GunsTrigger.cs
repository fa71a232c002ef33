/*
 * Starts every listed SpikeShooter the first time the player enters the trigger; Replay rearms it
 * and stops them all.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class GunsTrigger : MonoBehaviour, IRestart  
{

    public SpikeShooter[] traps;
	bool isOn;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag("Player") && !isOn)
		{
			isOn = true;
		    for(int  i = 0; i < traps.Length;i++)
		    {
			    traps[i].StartShooting();
		    }
		}
	}

	public void Replay()
	{
        isOn = false; 
		for(int i = 0; i < traps.Length;i++)
		{
			traps[i].StopShooting();
		}
	}
}
