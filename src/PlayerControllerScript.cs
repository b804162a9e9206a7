/*
 * Moves the player sprite during the fall in three ways: steering from the A/D or arrow keys once
 * StartGame has run, a rise-then-settle bounce after SlowDown, and a fade and drift toward the
 * bedPosition object after EndGame. Steering speed is scaled by
 * SkyManager.GlobalVariables.currentSpeed, which SkyManager changes each frame, and StartGame and
 * EndGame set the shared fallStarted flag. Start must run before Update because the animator,
 * renderer and bedPosition are looked up there. Once endGame is set, this script never clears it,
 * so bouncing and steering stop from then on.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerControllerScript : MonoBehaviour
{
    public float playerSpeed;
    public GameObject trailPrefab;

    /// <summary>
    /// Chooses which steering direction uses the slower 0.4 factor and which uses 0.7;
    /// ChangeDirection flips it together with a 180 degree turn about Y.
    /// </summary>
    private bool directionL = true;
    private bool animated = false;
    private bool _gameStarted = false;
    private bool hit = false;
    private bool goDown = false;
    private bool endGame = false;
    /// <summary>
    /// Filled in Start but never read.
    /// </summary>
    private List<Transform> trailSpawner;
    private Animator myAnimator;
    /// <summary>
    /// Bounce targets written by SlowDown: the player rises to newHeight, then settles at
    /// originalHeight, which is 0.5 below where the bounce began.
    /// </summary>
    private float newHeight;
    private float originalHeight;
    private float originalZ;
    private Transform bedPosition;
    private SpriteRenderer frogRenderer;
    private SpriteRenderer playerRenderer;
    private bool deadFrog = false;

    void Start()
    {
        myAnimator = transform.GetComponent<Animator>();
        Transform[] trails = transform.GetComponentsInChildren<Transform>();
        frogRenderer = transform.GetComponentInChildren<SpriteRenderer>();
        playerRenderer = transform.GetComponent<SpriteRenderer>();
        trailSpawner = new List<Transform>();
        bedPosition = GameObject.Find("bedPosition").GetComponent<Transform>();

        foreach (Transform t in trails)
        {
            trailSpawner.Add(t);
        }
    }

    void Update()
    {
        if (endGame)
        {
            Color c = playerRenderer.color;
            // Alpha drops a fixed 0.001 per frame, not per second, so from an alpha of 1 it takes
            // 800 frames to reach 0.2; deadFrog makes the Find and SetActive run only once.
            c.a -= 0.001f;
            if (c.a <= 0.2f && !deadFrog)
            {
                deadFrog = true;
                GameObject.Find("Tino").SetActive(false);
            }
            playerRenderer.color = c;
            // Using Time.deltaTime as the Lerp factor closes a small fraction of the remaining gap
            // each frame, so the player eases toward bedPosition with no fixed arrival time.
            transform.position = Vector3.Lerp(transform.position, bedPosition.position, Time.deltaTime);
        }
        else
        {
            if (hit)
            {
                Vector3 v = transform.position;
                v.y = newHeight;
                v.z = originalZ;
                transform.position = Vector3.Lerp(transform.position, v, 5 * Time.deltaTime);
                // Lerp only approaches its target, so this 0.01 tolerance is what ends the rise
                // and hands over to the descent on the next frame; the descent below ends the same
                // way.
                if (transform.position.y >= v.y - 0.01f)
                {
                    Debug.Log("Go down");
                    goDown = true;
                    hit = false;
                }
            }
            else if (goDown)
            {
                Vector3 v = transform.position;
                v.y = originalHeight;
                v.z = originalZ;
                transform.position = Vector3.Lerp(transform.position, v, 5 * Time.deltaTime);
                if (transform.position.y <= originalHeight + 0.01f)
                {
                    goDown = false;
                }
            }

            // The Fallin trigger fires only the first time y drops below -1.3, since animated is
            // never cleared.
            if (transform.position.y < -1.3 && !animated)
            {
                animated = true;
                myAnimator.SetTrigger("Fallin");
            }
            // Steering needs _gameStarted and stops at x 4 on the right and -2.5 on the left.
            // Example: playerSpeed 5, currentSpeed 2 and deltaTime 0.02 give 0.08 units per frame
            // at the 0.4 factor and 0.14 at 0.7.
            if ((Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) && transform.position.x < 4 && _gameStarted)
            {
                if (directionL)
                    transform.Translate(transform.right * Time.deltaTime * playerSpeed * 0.4f * SkyManager.GlobalVariables.currentSpeed);
                else
                    transform.Translate(transform.right * Time.deltaTime * playerSpeed * 0.7f * SkyManager.GlobalVariables.currentSpeed);
            }
            if ((Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) && transform.position.x > -2.5f && _gameStarted)
            {
                if (!directionL)
                    transform.Translate(-transform.right * Time.deltaTime * playerSpeed * 0.4f * SkyManager.GlobalVariables.currentSpeed);
                else
                    transform.Translate(-transform.right * Time.deltaTime * playerSpeed * 0.7f * SkyManager.GlobalVariables.currentSpeed);
            }
        }
    }

    public void ChangeDirection()
    {
        directionL = !directionL;
        transform.Rotate(0f, 180f, 0f);
    }

    public void SlowDown()
    {
        hit = true;
        // Example: called at y 0, the player rises to 1.5 and then settles at -0.5. A call during
        // a bounce restarts it from the current height, so each hit leaves the player lower.
        newHeight = transform.position.y + 1.5f;
        originalHeight = transform.position.y - 0.5f;
        originalZ = transform.position.z;
    }

    public void StartGame()
    {
        _gameStarted = true;
        SkyManager.GlobalVariables.fallStarted = true;
    }

    public void EndGame()
    {
        endGame = true;
        SkyManager.GlobalVariables.fallStarted = false;
    }
}
