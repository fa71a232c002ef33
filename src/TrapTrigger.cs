/*
 * Resets every listed trap's IRestart component on the player's first entry. isOn blocks repeats
 * until Replay clears it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class TrapTrigger : MonoBehaviour, IRestart
{
	public GameObject[] traps;
	public IRestart[] objects;
	bool isOn;

	void Awake()
	{
		objects = new IRestart[traps.Length];
		for (int i = 0; i < traps.Length; i++){
			// Each trap object must carry a component implementing IRestart to be re-armed.
			objects[i] = traps[i].GetComponent(typeof(IRestart)) as IRestart;
		}
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.CompareTag("Player") && !isOn)
		{
			isOn = true;
			for (int i = 0; i < objects.Length; i++)
				objects[i].Replay();
		}
	}

	public void Replay()
	{
		// Re-arms the trigger so the next player entry fires the traps again.
		isOn = false;
	}
}
