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
        // Velocity is overwritten every frame, so the added jump force only affects the current
        // frame.
        rb.velocity = speed;

        if(Input.GetMouseButton(0))
        {
            rb.AddForce(JumpForce);
        }
    }
}
