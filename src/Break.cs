/*
 * Contract for objects that react to being hit at a 2D position.
 */
using UnityEngine;

public interface Break
{
	void BreakWall(Vector2 hitPosition);
}
