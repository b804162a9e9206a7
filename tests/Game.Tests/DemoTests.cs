/*
 * Tests play the Demo scene's fighter frame by frame through the Play base class, holding keys and
 * then reading the model's animator state, the fighter's position and velocity, the key icons'
 * colours and the camera's position. The expected numbers follow from 60 frames a second,
 * MoveSpeed 3, a jump speed of 7 and gravity of 9.81.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FighterTests : Play
{
    public FighterTests() : base("Demo") { }

    static Swordman Fighter => Component<Swordman>("Swordman");
    static string State => Component<Animator>("model").State;
    static Vector3 At => Position("Swordman");

    [Fact]
    public void RunsAndTurnsWithAAndD()
    {
        var model = GameObject.Find("model").transform;
        Run(30, KeyCode.D);
        Assert.Equal(("Run", 1f), (State, model.localScale.x));
        // 30 frames × 3 units/s × 1/60 s = 1.5; the 10 frames back with A then take off 0.5, which
        // leaves 1.
        Assert.Equal(1.5f, At.x, 3);
        Run(10, KeyCode.A);
        Assert.Equal(-1, model.localScale.x);
        Assert.Equal(1f, At.x, 3);
    }

    [Fact]
    public void JumpsAndLandsBackInIdle()
    {
        Run(1, KeyCode.Space);
        Run(10);
        Assert.Equal("Jump", State);
        // A jump from the ground cannot end within 11 frames, so the check at y above 0.5 is made
        // while the fighter is still in the air.
        Assert.True(At.y > 0.5f);
        RunUntil(() => State == "Idle");
        Run(10);
        Assert.Equal(0, At.y, 2);
    }

    [Fact]
    public void NoThirdJumpBeforeLanding()
    {
        for (int i = 0; i < 3; i++)
        {
            Run(1, KeyCode.Space);
            Run(5);
        }
        Assert.Equal(2, Fighter.currentJumpCount);
        // 7 less five frames of gravity: if a third Space had jumped, the velocity would have been
        // set back to 7 and this would fail.
        Assert.True(Fighter.m_rigidbody.velocity.y < 7 - 9.81f * 5 / 60);
    }

    [Fact]
    public void SWithSpaceDropsThroughABlockButNotThroughGround()
    {
        Run(1, KeyCode.S);
        Assert.Equal("Sit", State);
        Run(60, KeyCode.S, KeyCode.Space);
        // Over Ground, DownJump does nothing, so the fighter is still on the floor at y 0.
        Assert.Equal(0, At.y, 2);
        Run(1);
        Assert.Equal("Idle", State);
        Run(60, KeyCode.D);
        Run(1, KeyCode.Space);
        RunUntil(() => State == "Idle");
        Run(10);
        // Standing on Block: its top at 1.5 plus half the fighter's height of 1 gives 2.
        Assert.Equal(2, At.y, 2);
        Run(1, KeyCode.S);
        Run(1, KeyCode.S, KeyCode.Space);
        Run(90);
        Assert.Equal(0, At.y, 2);
    }

    [Fact]
    public void AboveSpeed30TheFighterSlowsDown()
    {
        Fighter.m_rigidbody.velocity = new Vector2(-40, 0);
        Run(1);
        // One frame in which the speed is above 30 takes 0.1 off it: -40 becomes -39.9.
        Assert.Equal(-39.9f, Fighter.m_rigidbody.velocity.x, 3);
    }

    [Fact]
    public void NoRunningWhileSitting()
    {
        Run(1, KeyCode.S);
        Run(30, KeyCode.S, KeyCode.D);
        Assert.Equal(0, At.x);
    }

    [Fact]
    public void AttackHoldsTheFighterUntilItEndsAndOneDies()
    {
        Run(1, KeyCode.Mouse0);
        Run(10, KeyCode.D);
        Assert.Equal(("Attack", 0f), (State, At.x));
        Run(20);
        Run(10, KeyCode.D);
        // By now 1 + 10 + 20 = 31 frames have passed, more than the 24 that one-shot Attack lasts,
        // so D moves the fighter again.
        Assert.True(At.x > 0);
        Run(1, KeyCode.Alpha1);
        Assert.Equal("Die", State);
    }

    [Fact]
    public void KeyIconsGreyWhileHeldAndWhiteOnRelease()
    {
        var icons = Component<Demo_GM>("Demo_GM").UIImage;
        Run(1, KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.Mouse0, KeyCode.Mouse1, KeyCode.Alpha1, KeyCode.Space);
        // 180/255 is the grey of a held key.
        Assert.All(icons, icon => Assert.Equal(180 / 255f, icon.color.r, 3));
        Run(1);
        Assert.All(icons, icon => Assert.Equal(1, icon.color.r));
    }

    [Fact]
    public void TheCameraEasesTowardThePointAboveItsTarget()
    {
        Run(60, KeyCode.D);
        float gap = At.x - Position("Main Camera").x;
        Run(1);
        // The camera closes 2/60 of the gap in one frame, so the new gap is the old one times 1 −
        // 2/60.
        Assert.Equal(gap * (1 - 2 / 60f), At.x - Position("Main Camera").x, 4);
        Run(600);
        // After 60 frames at 3 units/s the fighter is at x 3, and the camera settles there,
        // keeping y 1 and z -100.
        Assert.Equal(3, Position("Main Camera").x, 3);
        Assert.Equal((1f, -100f), (Position("Main Camera").y, Position("Main Camera").z));
    }
}
