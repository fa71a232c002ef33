/*
 * Moves an object along the points that a Path enumerator yields, either at constant speed or by
 * easing. Awake snaps it to the first point and remembers it. StartMoving, also used by Replay,
 * jumps back there and takes its next target from path.Restart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FollowPath : MonoBehaviour, IRestart 
{
	
	public enum FollowMode
	{
		MoveTowards,
		Lerp
	}
	
	public Path path;
	public FollowMode mode;
	
	public float speed;
	
	Vector3 target,atStart;
	IEnumerator<Transform> _currentPoint;
	
	public bool playOnAwake;
	bool moving;

	void Awake () 
	{
		if(path == null)
		{
			Debug.LogError("Missing Path!");
			return;
		}
		
		_currentPoint = path.GetPoint();
		_currentPoint.MoveNext();
		target = _currentPoint.Current.position;
		atStart = target;
		transform.position = target;

		if(playOnAwake)
			moving = true;

	}

	public void StartMoving()
	{
		moving = true;
		transform.position = atStart;
		target = path.Restart();
	}

	public void StopMoving()
	{
		moving = false;
	}

	public void Replay()
	{
		StartMoving();
	}

	void Update () 
	{
		if(!moving)
			return;
		
		float sqrDistance = (target - transform.position).sqrMagnitude;
		
		// Within 0.1 units (0.01 is the squared distance), the next point from the enumerator
		// becomes the target.
		if(sqrDistance < .01f)
		{
			_currentPoint.MoveNext();
			target = _currentPoint.Current.position;
		}
		
		if(mode == FollowMode.MoveTowards)
		{
			transform.position = Vector3.MoveTowards(transform.position,target,speed * Time.deltaTime);
		}
		else if(mode == FollowMode.Lerp)
		{
			transform.position = Vector3.Lerp(transform.position,target,speed * Time.deltaTime);
		}
	}
	

	
}
