/*
 * Fills in the input axes and the scene builders that Engine.Load later looks up by name, so
 * Register must run before any Load. Each builder makes objects through Make, adds components, and
 * writes serialized fields by reflection through Set, as the inspector would. AddComponent calls
 * Awake at once, before any Set that follows it, so those values are in place only by Start, on
 * the first Step. Objects made with Engine.Asset stay out of the scene and act as prefabs for the
 * scripts to clone. MenuButtons turns Return and Escape into MainMenu's button calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene files' part: lays out each scene's objects with their components and inspector
/// values, and the project's input settings. Art is left blank; audio clips have only a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // A or LeftArrow gives GetAxis -1 and D or RightArrow gives +1; holding A and D together
        // gives 1 - 1 = 0.
        Input.axes["Horizontal"] = (new[] { KeyCode.A, KeyCode.LeftArrow }, new[] { KeyCode.D, KeyCode.RightArrow });
        // With no negative keys, GetAxis("Music") is only 0 or 1, and GetButtonDown fires only on
        // the frame M goes down.
        Input.axes["Music"] = (new KeyCode[0], new[] { KeyCode.M });
        Engine.scenes["MainMenu"] = () =>
        {
            var canvas = new GameObject("Canvas");
            canvas.AddComponent<MainMenu>();
            canvas.AddComponent<MenuButtons>();
        };
        Engine.scenes["GameScene"] = GameScene;
        Engine.scenes["Demo"] = Demo;
    }

    /// <summary>Sets a field as the inspector does, private serialized ones included.</summary>
    public static T Set<T>(this T target, string field, object value)
    {
        // GetField looks up the runtime type, non-public fields included, but it does not find
        // private fields declared in a base class. A misspelled name gives null and throws on
        // SetValue, and so does a value of the wrong type. Returning target lets the calls chain.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    /// <summary>
    /// With no parent the object is a root, and x and y are then world coordinates; with a parent
    /// they are offsets from it.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // Parenting keeps the world position, so the local position is written after it, which
        // makes x and y count from the parent. Z is always 0 here.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void GameScene()
    {
        var player = Make("Player", 0, 0, tag: "Player");
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Collider>();
        player.AddComponent<PlayerControllerScript>().playerSpeed = 3;
        var tino = Make("Tino", -1.5f, 1);
        tino.AddComponent<Animator>();
        tino.AddComponent<SpriteRenderer>();
        var face = Make("Face", 0, 0.3f);
        // Alpha 0: the face starts fully transparent.
        face.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        face.AddComponent<Animator>();
        face.AddComponent<FaceController>().Set("maxAlpha", 1f).Set("maxTime", 0.5f).Set("duration", 0.5f);
        Make("Background", 0, 0);
        Make("bedPosition", 0, -3);

        var musicObject = Make("MusicManager", 0, 0);
        // Two AudioSources on one object: GetComponents lists them in the order they were added,
        // music first and then the voice one.
        var music = musicObject.AddComponent<MusicManager>()
            .Set("_musicSource", musicObject.AddComponent<AudioSource>())
            .Set("_girlSource", musicObject.AddComponent<AudioSource>())
            .Set("_musics", new[] { new AudioClip("music0"), new AudioClip("music1") })
            .Set("_girlInhale", new AudioClip("inhale"))
            .Set("_girlCollision", new[] { new AudioClip("collision0"), new AudioClip("collision1"), new AudioClip("collision2") })
            .Set("_girlAwake", new AudioClip("awake"));

        // A prefab is outside the scene, so its components get no Awake here; Instantiate adds the
        // copies to a scene object, and Awake runs then.
        var cloud = Engine.Asset("Cloud");
        cloud.AddComponent<SpriteRenderer>();
        var star = Engine.Asset("ShootingStar");
        star.AddComponent<SpriteRenderer>();
        star.AddComponent<Rigidbody2D>();
        star.AddComponent<ShootingStarScript>();
        // The sky gets the music manager's reference, and the game manager below gets the sky's,
        // so these three must be built in this order.
        var sky = Make("SkyManager", 0, 0).AddComponent<SkyManager>()
            .Set("initialSpeed", 2f).Set("multiplier", 1.0003f).Set("maxSpeed", 8f).Set("_mManager", music)
            .Set("cloudPrefabs", new List<GameObject> { cloud }).Set("shootingStarPrefab", star);
        var game = Make("GameManager", 0, 0).AddComponent<GameManager>().Set("_skyManager", sky);
        Make("ScoreManager", 0, 0).AddComponent<ScoreManager>()._gameManager = game;
        // Violin, Brush, Book: each differs from the others in r, g and b.
        var colors = Make("ColorManager", 0, 0).AddComponent<ColorManager>()
            .Set("_colors", new[] { new Color(0.9f, 0.3f, 0.5f), new Color(0.2f, 0.8f, 0.3f), new Color(0.4f, 0.5f, 0.9f) })
            .Set("_minTime", 3f).Set("_maxTime", 6f);

        // Each prefab is tagged with its own kind name and has a trigger Collider, so overlaps
        // with the Player's Collider reach both sides as OnTriggerEnter.
        var objects = new List<GameObject>();
        foreach (var kind in new[] { "Violin", "Brush", "Book" })
        {
            var prefab = Engine.Asset(kind);
            prefab.tag = kind;
            prefab.AddComponent<SpriteRenderer>();
            prefab.AddComponent<Collider>().isTrigger = true;
            prefab.AddComponent<CloudScript>();
            objects.Add(prefab);
        }
        Make("ObjectSpawner", 0, 0).AddComponent<ObjectSpawnerScript>()
            .Set("objectPrefabs", objects).Set("spawnPositions", new List<float> { -2, 0, 1.5f, 3 });

        var testCloud = Make("TestCloud", 0, 3);
        testCloud.AddComponent<SpriteRenderer>();
        testCloud.AddComponent<TestCloud>()._cManager = colors;
        var stars = Make("Stars", 0, 0);
        stars.AddComponent<MeshRenderer>();
        stars.AddComponent<StarScript>();
        // Starts 6 units left of the origin.
        Make("Follower", -6, 0).AddComponent<AIFollow>().speed = 1;
    }

    static void Demo()
    {
        var fighter = Make("Swordman", 0, 0);
        fighter.AddComponent<Rigidbody2D>();
        fighter.AddComponent<CapsuleCollider2D>();
        // One-shot Attack: 0.4 s, or 24 frames at 1/60 s, after Attack is played, the model's
        // State reads Idle again.
        Make("model", 0, 0, fighter).AddComponent<Animator>().oneShot["Attack"] = 0.4f;
        var sensor = Make("GroundSensor", 0, -0.5f, fighter);
        // A 0.8 by 0.2 box whose centre is 0.5 below the fighter's, at its bottom edge, so it
        // overlaps Ground or Block only when the fighter stands on them.
        sensor.transform.localScale = new Vector3(0.8f, 0.2f, 1);
        // As a trigger, the sensor is never used as a floor. Its overlaps with Ground or Block
        // reach GroundSensor as OnTriggerStay2D and OnTriggerExit2D.
        sensor.AddComponent<Collider2D>().isTrigger = true;
        sensor.AddComponent<GroundSensor>();
        // JumpCount 2 allows a second jump in the air. The body's own collider is the
        // CapsuleCollider2D, which GetComponent<Collider2D> finds.
        fighter.AddComponent<Swordman>().Set("JumpCount", 2).Set("MoveSpeed", 3f);

        // The top of Ground is at -1 + 1/2 = -0.5, so a fighter 1 unit tall rests with its centre
        // at y 0.
        var ground = Make("Ground", 0, -1, tag: "Ground");
        ground.transform.localScale = new Vector3(40, 1, 1);
        ground.AddComponent<Collider2D>();
        // The block spans x 2 to 6, and its top is at 1.25 + 0.25 = 1.5, so the fighter stands on
        // it at y 2.
        var block = Make("Block", 4, 1.25f, tag: "Block");
        block.transform.localScale = new Vector3(4, 0.5f, 1);
        block.AddComponent<Collider2D>();

        var gm = Make("Demo_GM", 0, 0);
        // Eight Image children of Demo_GM, one per key name, in this order in UIImage.
        gm.AddComponent<Demo_GM>().UIImage = new[] { "W", "S", "A", "D", "Mouse0", "Mouse1", "1", "Space" }
            .Select(key => Make(key, 0, 0, gm).AddComponent<Image>()).ToArray();
        var camera = Make("Main Camera", 0, 1);
        // Set after Make, which always gives z 0: the camera keeps x 0 and y 1 but sits at z -100.
        camera.transform.position = new Vector3(0, 1, -100);
        camera.AddComponent<CameraController>().Target = fighter;
    }
}

/// <summary>The title menu's buttons: Return clicks New Game, Escape clicks Quit.</summary>
public class MenuButtons : MonoBehaviour
{
    /// <summary>
    /// GetKeyDown is true only on the frame a key goes down, so holding Return calls NewGame once.
    /// Pressing both keys in one frame calls both methods.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
            GetComponent<MainMenu>().NewGame();
        if (Input.GetKeyDown(KeyCode.Escape))
            GetComponent<MainMenu>().QuitGame();
    }
}
