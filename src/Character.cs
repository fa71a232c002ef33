using UnityEngine;

public class Character : MonoBehaviour
{
    public Vector2 speed;
    public Vector2 JumpForce;

    private Rigidbody2D rb;
    private Animator anim;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        anim.SetTrigger("Run");
    }

    void Update()
    {
        // Only the run speed is set each frame, so the jump force adds up while the button is held.
        rb.velocity = new Vector2(speed.x, rb.velocity.y);

        if(Input.GetMouseButton(0))
        {
            rb.AddForce(JumpForce);
        }
    }
}
