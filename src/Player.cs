/*
 * Drives an auto-running character. Each frame it reads clicks, then sets the controller's
 * horizontal force from the facing sign and a run speed of 0 or 1. A click while stopped starts a
 * run; otherwise it jumps. Pause/continue keep the controller's velocity, and Replay returns the
 * character to its starting state.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private bool _isFacingRight;
    private CharacterController2D _controller;
    private float _normalizedHorizontalSpeed;
    public GameObject Menu;
    public GameObject LevelSelect;
    public float SpeedAcceleration;
    private Vector3 startingPosition;
    private Vector3 startingScale;
    private float speed;
    private Vector2 savedVelocity;
    private bool handleInput;
    public bool isAlive = true;

    public float MovingDir { get { return Mathf.Sign(transform.localScale.x); } }

    public void Awake()
    {
        _controller = GetComponent<CharacterController2D>();
        _isFacingRight = transform.localScale.x > 0;
        startingPosition = transform.position;
        startingScale = transform.localScale;
        handleInput = true;
    }

    public void Update()
    {
        if (handleInput) { HandleInput(); }

        // The sign of localScale.x picks the direction. Speed 0 before StartRun or after Replay
        // makes the force zero, so the character stands still even while isAlive is true.
        _normalizedHorizontalSpeed = isAlive ? (_controller.DefaultParameters.Speed * MovingDir) : 0;

        _normalizedHorizontalSpeed *= speed;

        _controller.SetHorizontalForce(_normalizedHorizontalSpeed);
    }

    private void HandleInput()
    {
        if (_controller.CanJump && Input.GetMouseButtonDown(0))
        {
            // When the character is stopped and neither menu is active, the click resumes the game
            // and starts a run instead of jumping.
            if (speed == 0 && !Menu.activeInHierarchy && !LevelSelect.activeInHierarchy)
            {
                Manager.Continue();
                StartRun();
            }
            else
            {
                _controller.Jump();
            }
        }
    }


    public void StartRun()
    {
        speed = 1;
    }

    public void PausePlayer()
    {
        // Remembers the velocity so ContinuePlayer can put it back after the pause.
        savedVelocity = _controller.Velocity;
        _controller.paused = true;
    }

    public void ContinuePlayer()
    {
        _controller._velocity = savedVelocity;
        _controller.paused = false;
    }

    public void StopInput()
    {
        handleInput = false;
    }

    public void StartInput()
    {
        handleInput = true;
    }

    public void SetStartingPos(Vector3 pos)
    {
        startingPosition = pos;
    }

    public void Die()
    {
        Manager.currentLevelManager.Deaths++;
        AchievementsManager.instance.AddDeath();
    }

    public void Replay()
    {
        // Speed returns to 0 here, so the next click restarts the run rather than jumping.
        transform.position = startingPosition;
        transform.localScale = startingScale;
        speed = 0;
    }

    public void FlipPlayer()
    {
        _controller.Flip();
    }
}
