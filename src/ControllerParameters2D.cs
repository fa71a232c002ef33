/*
 * Serializable tuning values for gravity, run speed and two jump forces.
 */
using UnityEngine;

[System.Serializable]
public class ControllerParameters2D  
{
	
	public float Gravity = -25;
	public float Speed = 20;
	public float JumpForce = 5;
	public float SecondJumpForce = 10;
}
