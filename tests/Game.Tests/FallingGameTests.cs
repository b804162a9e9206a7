/*
 * Frame-stepped tests of the game scene: each test holds keys for set numbers of frames or waits
 * on a condition, then checks animator triggers, positions, colours, audio clips, console lines
 * and the shared static speed. GameScenePlay reloads the "GameScene" scene for every test instance
 * and wraps the global speed and the music manager's audio sources. ObjectTests fixes the colour
 * cue in its constructor so that dropped objects match or miss in a known way.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public abstract class GameScenePlay : Play
{
    protected GameScenePlay() : base("GameScene") { }

    /// <summary>
    /// Reads and writes the global static speed, so a value set here is what the next stepped frame
    /// starts from.
    /// </summary>
    protected static float Speed
    {
        get => SkyManager.GlobalVariables.currentSpeed;
        set => SkyManager.GlobalVariables.currentSpeed = value;
    }

    /// <summary>
    /// Looked up again on each access; index 0 carries the music track and index 1 the effect clips
    /// such as "inhale" and "collision".
    /// </summary>
    protected static AudioSource[] Sources => GameObject.Find("MusicManager").GetComponents<AudioSource>();
}

public class FallTests : GameScenePlay
{
    [Fact]
    public void SpaceStartsTheFallOnce()
    {
        Run(1, KeyCode.Space);
        Assert.True(SkyManager.GlobalVariables.fallStarted);
        Assert.Equal(new[] { "Start" }, Component<Animator>("Tino").triggers);
        Assert.Equal(new[] { "Fall" }, Component<Animator>("Player").triggers);
        Assert.True(Sources[0].volume < 1);
        // For 170 frames no effect clip is set; holding Space for 20 more plays "inhale", and
        // Skip(1) ignores the first trigger so a second "Fall" would show.
        Run(170);
        Assert.Null(Sources[1].clip);
        Run(20, KeyCode.Space);
        Assert.Equal("inhale", Sources[1].clip.name);
        Assert.DoesNotContain("Fall", Component<Animator>("Player").triggers.Skip(1));
    }

    [Fact]
    public void TheFallSpeedsUpAndEndsAtBackgroundY55()
    {
        Run(1, KeyCode.Space);
        float before = Speed;
        Run(1);
        // Each frame multiplies the speed by 1.0003, e.g. 2 becomes 2.0006, checked to 4 decimals.
        Assert.Equal(before * 1.0003f, Speed, 4);
        RunUntil(() => !SkyManager.GlobalVariables.fallStarted);
        Assert.True(Position("Background").y >= 55);
        float distance = Vector2.Distance(Position("Player"), Position("bedPosition"));
        // After 810 more frames Tino is gone, the player has faded to alpha 0.2 or less and has
        // moved closer to the bed.
        Run(810);
        Assert.Null(GameObject.Find("Tino"));
        Assert.True(Component<SpriteRenderer>("Player").color.a <= 0.2f);
        Assert.True(Vector2.Distance(Position("Player"), Position("bedPosition")) < distance);
    }

    [Fact]
    public void SteeringStaysInsideXMinus2Point5To4()
    {
        // Before Space starts the fall, D does not move the player.
        Run(30, KeyCode.D);
        Assert.Equal(0, Position("Player").x);
        Run(1, KeyCode.Space);
        Run(600, KeyCode.RightArrow);
        // After 600 frames the player stays near the right limit of 4, allowing up to 0.2 of
        // overshoot; the left limit of -2.5 is checked the same way.
        Assert.InRange(Position("Player").x, 4f, 4.2f);
        Run(600, KeyCode.A);
        Assert.InRange(Position("Player").x, -2.7f, -2.5f);
    }

    [Fact]
    public void ChangeDirectionSwapsTheSteeringFactors()
    {
        Run(1, KeyCode.Space);
        // Steps right once, then left once, and divides the right step by the size of the left
        // step (x + right − new x); 0.4/0.7 is about 0.571 and swaps to 1.75 after
        // ChangeDirection.
        Func<float> ratio = () =>
        {
            float x = Position("Player").x;
            Run(1, KeyCode.D);
            float right = Position("Player").x - x;
            Run(1, KeyCode.A);
            return right / (x + right - Position("Player").x);
        };
        Assert.Equal(0.4 / 0.7, ratio(), 2);
        Component<PlayerControllerScript>("Player").ChangeDirection();
        Assert.Equal(0.7 / 0.4, ratio(), 2);
    }

    [Fact]
    public void SpaceDuringTheFallSlowsDownAndLifts()
    {
        Run(1, KeyCode.Space);
        Run(1);
        Speed = 5;
        Run(1, KeyCode.Space);
        // The Space frame first multiplies and then subtracts: 5 × 1.0003 − 0.6 = 4.4015.
        Assert.Equal(5 * 1.0003f - 0.6f, Speed, 4);
        Assert.Contains("Levitate", Component<Animator>("Player").triggers);
        // The lift takes the player up to about 1.49 and back down to about -0.49.
        RunUntil(() => Position("Player").y >= 1.49f);
        RunUntil(() => Position("Player").y <= -0.49f);
        // 2.3 × 1.0003 − 0.6 would be about 1.70, yet the assertion expects 2, so 2 is the floor.
        Speed = 2.3f;
        Run(1, KeyCode.Space);
        Assert.Equal(2, Speed);
    }

    [Fact]
    public void BIsAHit()
    {
        Run(1, KeyCode.Space);
        Speed = 5;
        Run(1, KeyCode.B);
        // A B press drops the speed from 5 straight to 2.
        Assert.Equal(2, Speed);
        Assert.StartsWith("collision", Sources[1].clip.name);
        Assert.Contains("Hit", Component<Animator>("Player").triggers);
        Assert.Contains("Hit", Component<Animator>("Face").triggers);
        RunUntil(() => Position("Player").y >= 1.49f);
    }

    [Fact]
    public void AHitFadesTheFaceInAndOutOverFrames()
    {
        var face = Component<SpriteRenderer>("Face");
        Run(1, KeyCode.Space);
        Run(1, KeyCode.B);
        Run(1);
        // One frame after the hit the face alpha lies between 0.01 and 0.1; it then rises above
        // 0.95 and falls back to about 0.
        Assert.InRange(face.color.a, 0.01f, 0.1f);
        RunUntil(() => face.color.a > 0.95f);
        RunUntil(() => face.color.a <= 0.001f);
    }
}

public class ObjectTests : GameScenePlay
{
    /// <summary>
    /// Instantiates the spawner's prefab at index kind and places it at (x, y, -1).
    /// </summary>
    static GameObject Drop(int kind, float x, float y)
    {
        var prefab = Component<ObjectSpawnerScript>("ObjectSpawner").objectPrefabs[kind];
        var o = UnityEngine.Object.Instantiate(prefab);
        o.transform.position = new Vector3(x, y, -1);
        return o;
    }

    public ObjectTests()
    {
        // Violin matches, and the colour cue holds still.
        Component<ColorManager>("ColorManager")._randomColor = 0;
        Component<ColorManager>("ColorManager").enabled = false;
    }

    [Fact]
    public void SpawnedObjectsRiseFromYMinus13AndGoAboveY10()
    {
        // Moves the player far left so that it cannot touch the spawned cloud.
        GameObject.Find("Player").transform.position = new Vector3(-10, 0, 0);
        Run(1, KeyCode.Space);
        RunUntil(() => Engine.scene.Any(g => g.GetComponent<CloudScript>()));
        // Single also asserts that exactly one such object exists.
        var spawned = Engine.scene.Single(g => g.GetComponent<CloudScript>());
        Assert.Equal(-13, spawned.transform.position.y);
        // The negated object test waits until the object has been destroyed.
        RunUntil(() => !spawned);
        Assert.True(spawned.transform.position.y > 10);
    }

    [Fact]
    public void TheMatchingObjectScoresAndFadesYellow()
    {
        var violin = Drop(0, 0, -1.5f);
        RunUntil(() => Logged.Contains("acertou"));
        // The score line "1" is only looked for two frames after "acertou" is logged.
        Run(2);
        Assert.Contains("1", Logged);
        var color = violin.GetComponent<SpriteRenderer>().color;
        // Yellow means r = g = 1 and b = 0, with the alpha already fading below 1.
        Assert.True(color.r == 1 && color.g == 1 && color.b == 0 && color.a < 1);
    }

    [Fact]
    public void AWrongObjectOnThePlayerIsAHitAndCostsALife()
    {
        var brush = Drop(1, 0, -1.5f);
        RunUntil(() => !brush);
        // One wrong hit logs exactly these two lines; the lives count drops to 4.
        Assert.Equal(new[] { "Hit: Player", "4" }, Logged);
        Assert.Contains("Hit", Component<Animator>("Player").triggers);
    }

    [Fact]
    public void GameOverOnlyOnTheHitThatReachesZeroLives()
    {
        for (int i = 0; i < 6; i++)
        {
            // Drops each book 1.5 below the player's current y, because hits lift the player.
            var book = Drop(2, 0, Position("Player").y - 1.5f);
            RunUntil(() => !book);
        }
        // Keeps only "GameOver" and integer lines: "GameOver" appears once, right after 0, and a
        // sixth hit still logs -1.
        var lives = Logged.Where(l => l == "GameOver" || int.TryParse(l, out _)).ToArray();
        Assert.Equal(new[] { "4", "3", "2", "1", "0", "GameOver", "-1" }, lives);
    }

    [Fact]
    public void AWrongObjectTouchingAnotherObjectCostsNothing()
    {
        // The two objects overlap away from the player at x 0, so for 20 frames neither is
        // destroyed and nothing is logged.
        var brush = Drop(1, 3, -3);
        var book = Drop(2, 3, -3.5f);
        Run(20);
        Assert.True(brush && book);
        Assert.Empty(Logged);
    }
}

public class SkyTests : GameScenePlay
{
    [Fact]
    public void TheColourCueShowsTheDrawnColourAndTheTestCloudTakesIt()
    {
        Run(1, KeyCode.Space);
        var colors = Component<ColorManager>("ColorManager");
        // Waits for the cue to appear, then checks it against the private _colors entry at
        // _randomColor.
        RunUntil(() => colors._presentColor.a > 0);
        Assert.Equal(Field<Color[]>(colors, "_colors")[colors._randomColor], colors._presentColor);
        var cloud = Component<SpriteRenderer>("TestCloud");
        // The test cloud takes only r and g right away; its alpha settles near 0.9 after 100
        // frames.
        Assert.Equal((colors._presentColor.r, colors._presentColor.g), (cloud.color.r, cloud.color.g));
        Run(100);
        Assert.InRange(cloud.color.a, 0.89f, 0.91f);
    }

    [Fact]
    public void EachColourChangePresentsTheIndexThatObjectsAreMatchedAgainst()
    {
        var colors = Component<ColorManager>("ColorManager");
        // Setting the private timer to 0 forces a colour change on the next frame, and seeding
        // Random to 1 makes the draw repeatable for each starting index from 0 to 2.
        var randomTime = typeof(ColorManager).GetField("_randomTime", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int previous = 0; previous < 3; previous++)
        {
            colors._randomColor = previous;
            randomTime.SetValue(colors, 0f);
            UnityEngine.Random.InitState(1);
            Run(1);
            Assert.Equal(Field<Color[]>(colors, "_colors")[colors._randomColor], colors._presentColor);
        }
    }

    [Fact]
    public void ShootingStarsFallAndAreRemovedBelowYMinus10()
    {
        RunUntil(() => Engine.scene.Any(g => g.GetComponent<ShootingStarScript>()));
        var star = Engine.scene.Single(g => g.GetComponent<ShootingStarScript>());
        // A star appears between y 4.9 and 10 and is removed once at or below -10.
        Assert.InRange(star.transform.position.y, 4.9f, 10);
        RunUntil(() => !star);
        Assert.True(star.transform.position.y <= -10);
    }

    [Fact]
    public void InstantiateCloudPlacesAScaledCloud()
    {
        Component<SkyManager>("SkyManager").InstantiateCloud();
        var cloud = Engine.scene.Last().transform;
        Assert.Equal("Cloud(Clone)", cloud.gameObject.name);
        Assert.InRange(cloud.localScale.x, 0.5f, 3f);
        Assert.InRange(cloud.position.y, -25f, -15f);
        // Clouds scaled above 1.5 get z 0, and smaller ones get z -0.5.
        Assert.Equal(cloud.localScale.x > 1.5f ? 0 : -0.5f, cloud.position.z);
    }

    [Fact]
    public void TheStarTextureScrollsWithTheSpeed()
    {
        var material = Component<MeshRenderer>("Stars").material;
        var before = material.GetTextureOffset("_MainTex");
        Run(1);
        var after = material.GetTextureOffset("_MainTex");
        // Per frame the x offset grows by deltaTime × 0.1 and y shifts by −deltaTime × 0.5 × 2;
        // with deltaTime 0.02 that is +0.002 and −0.02.
        Assert.Equal(Time.deltaTime * 0.1f, after.x - before.x, 5);
        Assert.Equal(-Time.deltaTime * 0.5f * 2, after.y - before.y, 5);
    }
}

public class MusicAndFollowerTests : GameScenePlay
{
    [Fact]
    public void TrackZeroPlaysMTogglesMuteAndChangeTrackFades()
    {
        var music = Sources[0];
        Assert.True(music.isPlaying && music.clip.name == "music0");
        Run(1, KeyCode.M);
        Assert.True(music.mute);
        // A frame without M between the two presses lets the second press count as a new one.
        Run(1);
        Run(1, KeyCode.M);
        Assert.False(music.mute);
        Component<MusicManager>("MusicManager").ChangeTrack(1);
        // ChangeTrack fades the volume to about 0.5 after 89 frames; 93 frames later music1 is
        // playing at volume 0.09.
        Run(89);
        Assert.InRange(music.volume, 0.49f, 0.51f);
        Run(93);
        Assert.Equal(("music1", 0.09f), (music.clip.name, music.volume));
    }

    [Fact]
    public void TheFollowerMovesOnceStartedUntilTwoUnitsFromThePlayer()
    {
        Run(60);
        // The follower holds at x -6 until StartGame, then stops about 2 units left of the player
        // at x 0.
        Assert.Equal(-6, Position("Follower").x);
        Component<AIFollow>("Follower").StartGame();
        Run(600);
        Assert.InRange(Position("Follower").x, -2f, -1.98f);
    }
}
