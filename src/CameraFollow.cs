/*
 * Moves the camera each LateUpdate toward a point offset from the target, leaning ahead in the
 * direction the target faces. Four raycasts against mapMask pull that point back so it stays
 * xWallDistance or yWallDistance from any nearby map surface they hit. The camera then eases
 * toward it by Lerp. LookAt speeds up the easing for one second, after which NormalSpeed restores
 * it.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	public Transform followTarget;
	public float xOffset,yOffset;
	
	public LayerMask mapMask;
	
	float zOffset,smoothness = 7;
	Vector3 targetPos,previousTargetPosition;
	float xWallDistance = 4,yWallDistance = 4,yWallDistanceDown = 4;
	
	void Awake ()
	{
		// The starting z is kept so the camera's depth stays the same while following.
		zOffset = transform.position.z;
		targetPos = transform.position;
	}
	
	void LateUpdate () 
	{
		// The sign is -1 when the target is flipped, which mirrors the x offset to the side it
		// faces.
		float sign = Mathf.Sign(followTarget.localScale.x);
		
		targetPos.Set(followTarget.position.x + xOffset * sign,
			              followTarget.position.y + yOffset,
			              	zOffset);



		RaycastHit2D hit = Physics2D.Raycast(followTarget.position,followTarget.right, xWallDistance + xOffset * sign ,mapMask);
		Debug.DrawRay(followTarget.position,followTarget.right * (xWallDistance + xOffset * sign),Color.red);
		
		if(hit.collider != null)
		{
			// A wall ahead within reach pins the target x so the camera centre stays xWallDistance
			// short of it. The backward cast below does the same on the other side and wins if
			// both hit.
			targetPos.x =  hit.point.x - xWallDistance ;
		}
		
		
		RaycastHit2D hit2 = Physics2D.Raycast(followTarget.position,-followTarget.right, xWallDistance - xOffset * sign ,mapMask);
		Debug.DrawRay(followTarget.position,-followTarget.right * (xWallDistance + xOffset * sign),Color.red);
		
		if(hit2.collider != null)
		{
			targetPos.x =  hit2.point.x + xWallDistance ;
		}
		
		
		RaycastHit2D hit3 = Physics2D.Raycast(followTarget.position,Vector2.up, yWallDistance ,mapMask);
		Debug.DrawRay(followTarget.position,Vector2.up * yWallDistance,Color.red);
		
		if(hit3.collider != null)
		{
			targetPos.y =  hit3.point.y - yWallDistance ;
		}
		
		RaycastHit2D hit4 = Physics2D.Raycast(followTarget.position,-Vector2.up, yWallDistanceDown ,mapMask);
		Debug.DrawRay(followTarget.position,-Vector2.up * yWallDistanceDown,Color.red);
		
		if(hit4.collider != null)
		{
			targetPos.y =  hit4.point.y + yWallDistanceDown ;
		}
		
		
		// With smoothness 7 at 60 fps, the camera covers about 12% of the remaining gap each
		// frame.
		transform.position = Vector3.Lerp(transform.position,targetPos,smoothness * Time.deltaTime);
		
	}

	public void LookAt(Vector3 pos)
	{
		smoothness = 21;
		Invoke ("NormalSpeed", 1);
	}

	public void NormalSpeed()
	{
		smoothness = 7;
	}
}
