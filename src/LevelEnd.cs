/*
 * Tells the assigned LevelManager the level is passed when an object tagged Player enters.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class LevelEnd : MonoBehaviour 
{

	public LevelManager levelManager;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            levelManager.LevelPassed();
        }
    }

    
}
