/*
 * Flashes this sprite's alpha up to maxAlpha and back down to 0 whenever Hit is called, and fires
 * the Hit trigger on the Animator of the object named Face. Two flags mark the phases: hit for the
 * rise, then maxAlphaReached for the fall. Each phase restarts curTime and starts from the alpha
 * the sprite has at that moment.
 */
using UnityEngine;

public class FaceController : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    private Animator faceAnimator;
    private bool hit = false;
    private bool maxAlphaReached = false;
    private float curTime;
    private float start;
    public float maxAlpha;
    public float maxTime;
    public float duration;

    void Start()
    {
        spriteRenderer = transform.GetComponent<SpriteRenderer>();
        faceAnimator = GameObject.Find("Face").GetComponent<Animator>();
    }

    void Update()
    {
        if (hit)
        {
            // One step per frame, so the fade takes duration seconds. Lerp clamps, so with maxTime
            // at least duration it ends exactly at maxAlpha.
            if (curTime < maxTime)
            {
                curTime += Time.deltaTime;
                // Example: with start 0, maxAlpha 0.6 and duration 0.5, alpha is 0.3 after 0.25 s.
                float lerp = Mathf.Lerp(start, maxAlpha, curTime / duration);
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, lerp);
            }

            // The 0.001 tolerance absorbs float rounding. The alpha reached here becomes the start
            // of the fall.
            if (spriteRenderer.color.a >= maxAlpha - 0.001f)
            {
                maxAlphaReached = true;
                hit = false;
                curTime = 0;
                start = spriteRenderer.color.a;
            }
        }

        if (maxAlphaReached)
        {
            if (curTime < maxTime)
            {
                curTime += Time.deltaTime;
                float lerp = Mathf.Lerp(start, 0, curTime / duration);
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, lerp);
            }

            // The fall ends once alpha is 0.001 or below. If curTime reaches maxTime first, alpha
            // stops changing and the flag stays set.
            if (spriteRenderer.color.a <= 0.001f)
            {
                maxAlphaReached = false;
            }
        }    
    }

    public void Hit()
    {
        hit = true;
        // Calling Hit in the middle of a fade restarts the rise from the present alpha rather than
        // from 0.
        maxAlphaReached = false;
        curTime = 0;
        start = spriteRenderer.color.a;
        faceAnimator.SetTrigger("Hit");
    }
}
