/*
 * Kills any Player that enters its trigger, then calls Manager.Replay.
 */
using UnityEngine;

public class InstaKill : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D other)
	{
		Player player = other.GetComponent<Player>();
		
		if(player == null)
			return;
		
		player.Die();
		Manager.Replay();
	}
}
