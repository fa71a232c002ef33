/*
 * Deactivates its game object once delay seconds have passed since it was last enabled.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{
	public float delay = 1;
	private float timer;

	void OnEnable()
	{
		timer = delay;
	}

	void Update () 
	{
		timer -= Time.deltaTime;

		if(timer <= 0)
			gameObject.SetActive(false);
	}
}
