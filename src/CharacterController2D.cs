using UnityEngine;

/// <summary>
/// Moves the player by its velocity each frame after Player.Update, checked with rays against the
/// platform layers: it lands on ground, stops under a ceiling and at walls, and breaks what breaks.
/// </summary>
public class CharacterController2D : MonoBehaviour 
{
	private const float SkinWidth = .02f;

	public LayerMask PlatformMask;
	public ControllerParameters2D DefaultParameters = new ControllerParameters2D();
	public CharacterState State = new CharacterState();
	public Vector2 _velocity;
	public bool paused;

	private BoxCollider2D _boxCollider;
	private bool usedSecondJump;

	public Vector2 Velocity { get { return _velocity; } }

	/// <summary>
	/// On the ground, or in the air while the second jump is unused since the last landing.
	/// </summary>
	public bool CanJump { get { return State.isGrounded || !usedSecondJump; } }

	void Awake()
	{
		_boxCollider = GetComponent<BoxCollider2D>();
	}

	void LateUpdate()
	{
		if(paused)
			return;

		_velocity.y += DefaultParameters.Gravity * Time.deltaTime;
		Move(_velocity * Time.deltaTime);
	}

	public void SetHorizontalForce(float x)
	{
		_velocity.x = x;
	}

	public void Jump()
	{
		if(State.isGrounded)
		{
			_velocity.y = DefaultParameters.JumpForce;
		}
		else
		{
			_velocity.y = DefaultParameters.SecondJumpForce;
			usedSecondJump = true;
		}
	}

	public void Flip()
	{
		transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
	}

	private void Move(Vector2 deltaMovement)
	{
		State.Reset();

		if(deltaMovement.x != 0)
			MoveHorizontally(ref deltaMovement);
		MoveVertically(ref deltaMovement);

		transform.position += (Vector3)deltaMovement;

		if(State.isCollidingBelow)
		{
			_velocity.y = 0;
			usedSecondJump = false;
		}
		else if(State.isCollidingAbove)
		{
			_velocity.y = 0;
		}
	}

	/// <summary>
	/// Three rays ahead, at the feet, the middle and the head. A collider whose object has a Break
	/// breaks at the hit point and lets the run through.
	/// </summary>
	private void MoveHorizontally(ref Vector2 deltaMovement)
	{
		float direction = Mathf.Sign(deltaMovement.x);
		Vector2 half = _boxCollider.size * .5f;

		for(int i = -1; i <= 1; i++)
		{
			Vector2 origin = (Vector2)transform.position + _boxCollider.offset + new Vector2(0, i * (half.y - SkinWidth));
			RaycastHit2D hit = Physics2D.Raycast(origin, new Vector2(direction, 0), Mathf.Abs(deltaMovement.x) + half.x, PlatformMask);
			if(hit.collider == null)
				continue;

			Break breakable = hit.collider.GetComponent(typeof(Break)) as Break;
			if(breakable != null)
			{
				breakable.BreakWall(hit.point);
				continue;
			}

			deltaMovement.x = hit.point.x - origin.x - direction * half.x;
			if(direction > 0)
				State.isCollidingRight = true;
			else
				State.isCollidingLeft = true;
		}
	}

	/// <summary>
	/// Three rays below or above, at both edges and the middle of the box after its horizontal move.
	/// </summary>
	private void MoveVertically(ref Vector2 deltaMovement)
	{
		float direction = Mathf.Sign(deltaMovement.y);
		Vector2 half = _boxCollider.size * .5f;

		for(int i = -1; i <= 1; i++)
		{
			Vector2 origin = (Vector2)transform.position + _boxCollider.offset + new Vector2(deltaMovement.x + i * (half.x - SkinWidth), 0);
			RaycastHit2D hit = Physics2D.Raycast(origin, new Vector2(0, direction), Mathf.Abs(deltaMovement.y) + half.y, PlatformMask);
			if(hit.collider == null)
				continue;

			deltaMovement.y = hit.point.y - origin.y - direction * half.y;
			if(direction < 0)
				State.isCollidingBelow = true;
			else
				State.isCollidingAbove = true;
		}
	}
}
