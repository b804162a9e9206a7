/*
 * Runs the fall: while GlobalVariables.fallStarted is set, it raises a shared speed each frame,
 * scrolls the background by it, handles the Space and B keys and spawns clouds, while shooting
 * stars can spawn at any time. GlobalVariables is static, so PlayerControllerScript and StarScript
 * read the same currentSpeed, and the player script sets fallStarted through StartGame and
 * EndGame. StartFall begins the sequence. Start must run first because it finds the player, frog,
 * face and background objects by name and sets the starting speed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SkyManager : MonoBehaviour
{

    [Header("Speed variables")]
    public float initialSpeed;
    public float multiplier;
    public float maxSpeed;

    [Header("Prefabs")]
    public List<GameObject> cloudPrefabs;
    public GameObject shootingStarPrefab;

    private Animator characterAnimator;
    private Animator frogAnimator;
    private Transform background;
    private FaceController face;
    private bool movingClouds = false;
    private Text debugText;

    public static class GlobalVariables
    {
        public static float currentSpeed;
        public static bool fallStarted = false;
    }
    private PlayerControllerScript playerController;
    public  GameObject cloud1;
    public  GameObject cloud2;
    public MusicManager _mManager;
    
    // Start is called before the first frame update
    void Start() 
    {
        // Casting the tick count to int keeps its low 32 bits, so each run gets a seed taken from
        // the current time.
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
        characterAnimator = GameObject.Find("Player").GetComponent<Animator>();
        playerController = GameObject.Find("Player").GetComponent<PlayerControllerScript>();
        frogAnimator = GameObject.Find("Tino").GetComponent<Animator>();
        face = GameObject.Find("Face").GetComponent<FaceController>();
        background = GameObject.Find("Background").GetComponent<Transform>();

        GlobalVariables.currentSpeed = initialSpeed;

    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalVariables.fallStarted)
        {
            
            // Speed grows geometrically, once per frame, and the last step may pass maxSpeed.
            // Example: initialSpeed 1 and multiplier 1.001 give about 2.72 after 1000 frames; a
            // speed of zero never grows.
            if (GlobalVariables.currentSpeed < maxSpeed)
                GlobalVariables.currentSpeed *= multiplier;

            background.Translate(0f, 0.01f * GlobalVariables.currentSpeed, 0f);

            // End reaches EndGame, which clears fallStarted, so from the next frame this whole
            // block is skipped and End runs once.
            if (background.position.y >= 55)
            {
                Debug.Log("End");
                End();
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                SlowDown();
            }
            if (Input.GetKeyDown(KeyCode.B))
            {
                Hit();
            }
            // Range(0, 10000) with ints gives 0 to 9999, so about 1 frame in 10000 spawns a cloud.
            if (UnityEngine.Random.Range(0, 10000) > 9998)
                InstantiateCloud();

        }
        // Of the values 0 to 999, only 999 passes, so about one frame in 1000 spawns a shooting
        // star, even before the fall starts.
        if (UnityEngine.Random.Range(0, 1000) > 998)
            InstantiateShootingStar();
    }

    public void SlowDown()
    {
        // Takes 0.6 off the speed but never goes below initialSpeed. Example: with initialSpeed 1,
        // a speed of 2.0 becomes 1.4 and 1.2 becomes 1.0.
        float newSpeed = GlobalVariables.currentSpeed - 0.6f;
        if (newSpeed < initialSpeed) 
        {
            GlobalVariables.currentSpeed = initialSpeed;
        }
        else
        {
            GlobalVariables.currentSpeed = newSpeed;
        }
        playerController.SlowDown();
        
        
        characterAnimator.SetTrigger("Levitate");
    }

    public void InstantiateCloud()
    {
        int pref = UnityEngine.Random.Range(0, cloudPrefabs.Count);
        GameObject cloud = Instantiate(cloudPrefabs[pref]);
        float scale = UnityEngine.Random.Range(0.5f, 3f);
        cloud.transform.localScale *= scale;

        // Clouds are placed between y -25 and -15; those scaled above 1.5 get z 0 and smaller ones
        // z -0.5.
        float x = UnityEngine.Random.Range(-8f, 8f);
        float y = UnityEngine.Random.Range(-25f, -15f);
        float z = -0.5f;
        if (scale > 1.5f)
            z = 0f;
        cloud.transform.position = new Vector3(x, y, z);
    }

    void InstantiateShootingStar()
    {
        float x = UnityEngine.Random.Range(-8f, 8f);
        float y = UnityEngine.Random.Range(5f, 10f);
        GameObject shootingStar = Instantiate(shootingStarPrefab);
        shootingStar.transform.position = new Vector3(x, y, 0f);
    }

    public void StartFall()
    {

        
        Debug.Log("Start Fall");
        frogAnimator.SetTrigger("Start");

        
        characterAnimator.SetTrigger("Fall");
        movingClouds = true;
        playerController.StartGame();

        _mManager.playInhaleSound();
        _mManager.ChangeTrack(1);

    }


    /// <summary>
    /// Unlike SlowDown, a hit drops the speed all the way back to initialSpeed; both start the
    /// player's bounce.
    /// </summary>
    public void Hit()
    {
        _mManager.playCollisionSound();
        GlobalVariables.currentSpeed = initialSpeed;
        characterAnimator.SetTrigger("Hit");
        face.Hit();
        playerController.SlowDown();
    }

    public void End()
    {
        playerController.EndGame();
    }
}
