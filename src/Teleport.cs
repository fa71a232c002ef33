/*
 * On the player's entry, moves the player beside the paired teleporter and snaps the camera there.
 * It can also flip the player's facing.
 */
using UnityEngine;

public class Teleport : MonoBehaviour 
{
	public bool flip;
	public float offSet;

	public Transform secondTeleporter;
	public CameraFollow m_camera;
	private Player player;

	/// <summary>
	/// Both the player script and the camera follow are fetched here, replacing any camera set in
	/// the Inspector.
	/// </summary>
	void Start()
	{
		player = Manager.instance.playerScript;
		m_camera = Camera.main.GetComponent<CameraFollow>();
	}
	

	void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.gameObject.CompareTag("Player"))
		{
			// The sign of the target's localScale.x picks the side; with scale -1 and offSet 2,
			// the player lands 2 units left of it.
			Vector3 position = secondTeleporter.position + Vector3.right * Mathf.Sign(secondTeleporter.localScale.x) * offSet;
			Manager.PlacePlayerAt(position);
			m_camera.LookAt(position);

			if(flip)
				player.FlipPlayer();
		}
	}
}
