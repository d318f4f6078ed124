using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of the forest stage, through the example's own scene.
public class ForestTests : Stage
{
    public ForestTests() : base("forest") { }

    [Fact]
    public void StageEntryAndExit()
    {
        Run(1);
        Assert.NotNull(Find("FadeIn(Clone)"));
        Run(60, KeyCode.LeftArrow);
        Assert.False(ThePlayer.GetComponent<PlayerMovement>().enabled);
        Assert.Null(Find("BottomCollider"));
        Assert.Equal(10, Body("Player").velocity.x);
        Run(54);
        Assert.True(ThePlayer.GetComponent<Skills>().enabled);
        Assert.NotNull(Find("BottomCollider"));

        Place("Player", 152, 1);
        Run(20, KeyCode.RightArrow);
        Assert.True(Find("StageFlag").GetComponent<HandState_Behaviour>().OverPower);
        Assert.NotNull(Find("FadeOut(Clone)"));
        Run(20, KeyCode.LeftArrow);
        Assert.False(ThePlayer.GetComponent<PlayerMovement>().enabled);
        Assert.Equal(10, Body("Player").velocity.x);
    }

    [Fact]
    public void RunningAndJumping()
    {
        Play();
        Place("Player", 20, 1);
        Run(5, KeyCode.LeftArrow);
        Assert.Equal(-10, Body("Player").velocity.x);
        Assert.True(ThePlayer.transform.localScale.x < 0);
        Assert.Equal((int)Player_Anim.PlayerAnimation.Running, Player_Anim.Anim.Parameters["State"]);

        Run(1, KeyCode.Space);
        Run(10);
        Assert.Equal("JumpUp", Player_Anim.Anim.State);
        float firstHeight = Position("Player").y;
        Run(1, KeyCode.Space);
        Run(10);
        Assert.True(Position("Player").y > firstHeight + 2);
        float rising = Body("Player").velocity.y;
        Run(1, KeyCode.Space);
        Assert.True(Body("Player").velocity.y < rising);
        Run(60);
        Assert.Equal("Idle", Player_Anim.Anim.State);
        Run(1, KeyCode.Space);
        Run(1);
        Assert.True(Body("Player").velocity.y > 0);
    }

    [Fact]
    public void Camera()
    {
        Play();
        var rig = Find("CameraRig").transform;
        Place("Player", 0, 1);
        Run(90);
        Assert.Equal(5.1f, rig.position.x, 2);
        Assert.Equal(1.5f, rig.position.y, 2);
        Place("Player", 60, 1);
        Run(90);
        Assert.Equal(60, rig.position.x, 0);
        Assert.Equal(1.5f, rig.position.y, 2);
        var cam = Find("Main Camera").GetComponent<UnityEngine.Camera>();
        Assert.Equal(2, Position("FlagMarker").y);
        Assert.Equal(cam.ViewportToWorldPoint(new Vector3(0.99f, 0, 0)).x, Position("FlagMarker").x, 2);

        Place("Player", 115.5f, 1);
        Place("Shooter", 117, 0.5f);
        Run(1, KeyCode.X);
        Run(2);
        Assert.NotEqual(Vector3.zero, Find("Main Camera").transform.localPosition);
    }

    [Fact]
    public void Attack()
    {
        Play();
        Place("Player", 115.5f, 1);
        Place("Shooter", 117, 0.5f);
        var shooter = Find("Shooter").GetComponent<AI_Parent>();
        string sounds = Output(() => Run(3, KeyCode.X));
        Assert.Equal(2, shooter.Health);
        Assert.Equal(15, Body("Shooter").velocity.x);
        Assert.Contains("Sound: ShooterHit at 0.3", sounds);
        Assert.NotNull(Find("Particle(Clone)"));
        Assert.True(Blinks("Shooter"));

        Run(1, KeyCode.X);
        Assert.Null(Find("AttackCollider(Clone)"));
        Run(10);
        Run(1, KeyCode.X);
        Assert.NotNull(Find("AttackCollider(Clone)"));
    }

    [Fact]
    public void Counter()
    {
        Play();
        Place("Player", 115.5f, 1);
        Place("Shooter", 117, 0.5f);
        var shooter = Find("Shooter").GetComponent<AI_Parent>();
        Run(1, KeyCode.C);
        Assert.Equal(Position("Player").y + 2.5f, Position("CounterCD(Clone)").y, 3);
        Run(2);
        Assert.False(shooter.Damager.enabled);
        Assert.Equal(0, Body("Shooter").velocity.x);
        Run(6);
        Assert.Equal(10, Body("Shooter").velocity.x);
        Run(90);
        Assert.Null(Find("CounterCD(Clone)"));
        Assert.True(shooter.Damager.enabled);

        // A shot met in the window flies back and counters its shooter.
        Place("Player", 111.5f, 1);
        while (Find("Shot(Clone)") == null || Position("Shot(Clone)").x > 114)
            Run(1);
        Run(1, KeyCode.C);
        Run(4);
        Assert.True(Body("Shot(Clone)").velocity.x > 0);
        Run(20);
        Assert.False(shooter.Damager.enabled);
        Assert.Equal(5, Player.GetLife());
    }

    [Fact]
    public void GettingHurtAndDying()
    {
        Play();
        Place("Player", 72, 1);
        Place("ForestEnemy", 72.5f, 0.5f);
        Run(1);
        Assert.Equal(4, Player.GetLife());
        Assert.Equal(12, Body("Player").velocity.y);
        Assert.Equal(15, System.Math.Abs(Body("Player").velocity.x));
        Assert.True(Blinks("Player"));
        Place("ForestEnemy", Position("Player").x, 0.5f);
        Run(30);
        Assert.Equal(4, Player.GetLife());

        // In the thorns, held still, a life goes each time the 1.5 s since the last one are over.
        Place("Player", 62, 1);
        Body("Player").constraints = RigidbodyConstraints2D.FreezeAll;
        Run(100);
        Assert.Equal(3, Player.GetLife());
        Run(250);
        Assert.Equal(0, Player.GetLife());
        Run(5);
        Assert.Equal("Death", Player_Anim.Anim.State);
        Body("Player").constraints = RigidbodyConstraints2D.FreezeRotation;
        Run(10, KeyCode.RightArrow);
        Assert.Equal(0, Body("Player").velocity.x);
    }
}
