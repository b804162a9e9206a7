/*
 * Reads keyboard and mouse input each frame for this PlayerController subclass, choosing
 * animations and moving the transform directly. While the Sit or Die state plays, only a down jump
 * is accepted. Otherwise the code handles, in order: the horizontal axis, the ground check,
 * attack, run or idle, left-right movement, facing and jumps. Several branches return early while
 * Attack plays, which skips the rest of that frame's input, including jumping.
 */
using UnityEngine;
using UnityEngine.UI;

public class Swordman : PlayerController
{
    // Start is called before the first frame update
    void Start()
    {
        // These fields come from the base class. The Animator is on a child named model, which
        // must exist.
        m_CapsulleCollider = transform.GetComponent<CapsuleCollider2D>();
        m_Anim = transform.Find("model").GetComponent<Animator>();
        m_rigidbody = transform.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        checkInput();
        // Above speed 30, each axis moves 0.1 toward zero per frame. This is not scaled by deltaTime.
        if(m_rigidbody.velocity.magnitude > 30)
        {
            m_rigidbody.velocity = new Vector2(Mathf.MoveTowards(m_rigidbody.velocity.x, 0, 0.1f), Mathf.MoveTowards(m_rigidbody.velocity.y, 0, 0.1f));
        }
    }
    /// <summary>
    /// 按键输入检查移动
    /// </summary>
    public void checkInput()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            // While sitting, Space tries DownJump instead of a normal jump.
            IsSit = true;
            m_Anim.Play("Sit");
        }
        else if (Input.GetKeyUp(KeyCode.S))
        {
            m_Anim.Play("Idle");
            IsSit = false;
        }
        // The state info reflects what the Animator is playing now. A state started with Play
        // earlier this frame is normally reported only from the next frame.
        if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Sit") || m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Die"))
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (currentJumpCount < JumpCount)
                {
                    DownJump();
                }
            }
        }
       
        else
        {


            // GetAxis can be smoothed by the input settings, so m_MoveX may stay nonzero briefly
            // after the keys are released, which keeps Run playing.
            m_MoveX = Input.GetAxis("Horizontal");
            GroundCheckUpdate();
            if (!m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
            {
                if (Input.GetKey(KeyCode.Mouse0))
                {
                    m_Anim.Play("Attack");
                }
                else
                {
                    if (m_MoveX == 0)
                    {
                        // With no horizontal input, Idle plays unless OnceJumpRayCheck from the
                        // base class is set.
                        if (!OnceJumpRayCheck)
                            m_Anim.Play("Idle");
                    }
                    else
                    {
                        m_Anim.Play("Run");

                    }
                }
            }
            if (Input.GetKey(KeyCode.Alpha1))
            {
                m_Anim.Play("Die");
            }
            // The distance moved follows m_MoveX, not the key alone, so speed ramps with the axis.
            // On the ground, Attack returns before moving; in the air, the move still happens.
            if (Input.GetKey(KeyCode.D))
            {
                if (isGrounded)
                {
                    if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Attack")) return;
                    transform.Translate(Vector2.right * m_MoveX * MoveSpeed * Time.deltaTime);
                }
                else
                {
                    transform.Translate(new Vector3(m_MoveX * MoveSpeed * Time.deltaTime, 0, 0));
                }
                if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Attack")) return;
                // Holding D and A together takes the D branch but skips Flip, so facing stays as
                // it was.
                if (!Input.GetKey(KeyCode.A))
                    Flip(false);
            }
            else if (Input.GetKey(KeyCode.A))
            {
                if (isGrounded)
                {
                    if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Attack")) return;
                    transform.Translate(Vector2.right * m_MoveX * MoveSpeed * Time.deltaTime);
                }
                else
                {
                    transform.Translate(new Vector3(m_MoveX * MoveSpeed * Time.deltaTime, 0, 0));
                }
                if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Attack")) return;
                if (!Input.GetKey(KeyCode.D))

                    Flip(true);
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {

                if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Attack")) return;
                // A jump needs currentJumpCount below JumpCount; GroundSensor resets the count to
                // 0 on landing.
                if (currentJumpCount < JumpCount)
                {

                    if (!IsSit)
                    {

                        performJump();
                    }
                    else
                    {
                        DownJump();
                    }
                }

            }
        }
    }

    protected override void LandingEvent()
    {
        
        
            // Keeps Run or Attack playing on landing, and otherwise returns to Idle.
            if (!m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Run")&&!m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
                m_Anim.Play("Idle");

    }
}
