using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the side-view fighter: turns it, jumps it, drops it through platforms and reports the
/// landing after a jump. GroundSensor sets isGrounded, currentJumpCount and Is_DownJump_GroundCheck.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public CapsuleCollider2D m_CapsulleCollider;
    public Animator m_Anim;
    public Rigidbody2D m_rigidbody;
    public float m_MoveX;
    public bool IsSit;
    public bool isGrounded;
    public int currentJumpCount;
    public int JumpCount;
    public float MoveSpeed;
    public bool OnceJumpRayCheck;
    public bool Is_DownJump_GroundCheck;

    /// <summary>
    /// Mirrors the model: facing left is a negative x scale.
    /// </summary>
    protected void Flip(bool bLeft)
    {
        m_Anim.transform.localScale = new Vector3(bLeft ? -1 : 1, 1, 1);
    }

    protected void performJump()
    {
        m_Anim.Play("Jump");
        m_rigidbody.velocity = new Vector2(m_rigidbody.velocity.x, 7f);
        currentJumpCount++;
        // Marks the jump for GroundCheckUpdate; grounded again only once the sensor says so.
        OnceJumpRayCheck = true;
        isGrounded = false;
    }

    /// <summary>
    /// Drops through a Block platform by turning the body's collider off for a moment. Over Ground
    /// it does nothing.
    /// </summary>
    protected void DownJump()
    {
        if (!Is_DownJump_GroundCheck)
        {
            m_CapsulleCollider.enabled = false;
            StartCoroutine(RestoreColliderAfterDrop());
        }
    }

    IEnumerator RestoreColliderAfterDrop()
    {
        yield return new WaitForSeconds(0.3f);
        m_CapsulleCollider.enabled = true;
    }

    protected void GroundCheckUpdate()
    {
        if (OnceJumpRayCheck && isGrounded)
        {
            OnceJumpRayCheck = false;
            LandingEvent();
        }
    }

    protected virtual void LandingEvent()
    {
    }
}
