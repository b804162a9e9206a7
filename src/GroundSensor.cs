/*
 * Trigger callbacks on a child sensor set ground state on the root PlayerController. Touching
 * Ground or Block marks the player grounded and resets the jump count, but only while vertical
 * velocity is not upward, and records whether the surface is Ground. Any trigger exit clears
 * isGrounded, even for other tags.
 */
using UnityEngine;

public class GroundSensor : MonoBehaviour
{
    public PlayerController m_root;
    private ContactPoint2D[] contacts = new ContactPoint2D[1];
    void Start()
    {
        m_root = transform.root.GetComponent<PlayerController>();
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Ground") || other.CompareTag("Block"))
        {
            if (other.CompareTag("Ground"))
            {
                m_root.Is_DownJump_GroundCheck = true;
            }
            else
            {
                m_root.Is_DownJump_GroundCheck = false;
            }
            if (m_root.m_rigidbody.velocity.y <= 0)
            {
                m_root.isGrounded = true;
                m_root.currentJumpCount = 0;
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        m_root.isGrounded = false;
    }


    
}
