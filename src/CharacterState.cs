/// <summary>
/// Holds four collision flags for a character, with derived checks for ground, wall and any
/// contact; Reset clears all four.
/// </summary>
public class CharacterState 
{
	public bool isCollidingRight{ get; set; }
	public bool isCollidingLeft{ get; set; }
	public bool isCollidingAbove{ get; set; }
	public bool isCollidingBelow{ get; set; }
	public bool isGrounded{ get{ return isCollidingBelow; } }
	public bool IsTouchingWall{ get{ return isCollidingRight || isCollidingLeft; } }
	public bool hasCollision{get {return isCollidingRight || isCollidingLeft || isCollidingAbove || isCollidingBelow; } }
	
	
	public void Reset()
	{
		isCollidingRight = isCollidingLeft = isCollidingAbove = isCollidingBelow = false;
	}
}
