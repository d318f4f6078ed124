/*
 * Runs the "forest" scene and checks its systems one test at a time: the walk-in and the exit,
 * running and jumping, the camera rig, attacking and countering, getting hurt and dying, the
 * ground and air enemies, souls and the skills that spend them, the falling platforms, the pause
 * menu and the sound bank. Most tests call Play to get past the 115-frame walk-in, then Place
 * objects at fixed x positions in the level and hold keys with Run. Expected values are exact
 * speeds, counts and frame totals, so they follow the scene's own numbers.
 */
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
        // One frame in, the fade-in clone exists.
        Assert.NotNull(Find("FadeIn(Clone)"));
        // Holding left through the walk-in changes nothing: PlayerMovement is off, BottomCollider
        // is missing and the body keeps moving right at 10.
        Run(60, KeyCode.LeftArrow);
        Assert.False(ThePlayer.GetComponent<PlayerMovement>().enabled);
        Assert.Null(Find("BottomCollider"));
        Assert.Equal(10, Body("Player").velocity.x);
        // After 115 frames in all (1 + 60 + 54), Skills is enabled and BottomCollider is back,
        // which matches the frame count of Play.
        Run(54);
        Assert.True(ThePlayer.GetComponent<Skills>().enabled);
        Assert.NotNull(Find("BottomCollider"));

        // At x 152, 20 frames of running right reach the exit: StageFlag's OverPower turns on and
        // the fade-out clone appears.
        Place("Player", 152, 1);
        Run(20, KeyCode.RightArrow);
        Assert.True(Find("StageFlag").GetComponent<HandState_Behaviour>().OverPower);
        Assert.NotNull(Find("FadeOut(Clone)"));
        // After the exit is reached, input is ignored again and the player walks right at 10.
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
        // Running left gives a speed of -10, a negative x scale and the Running value in the
        // animator's State.
        Assert.Equal(-10, Body("Player").velocity.x);
        Assert.True(ThePlayer.transform.localScale.x < 0);
        Assert.Equal((int)Player_Anim.PlayerAnimation.Running, Player_Anim.Anim.Parameters["State"]);

        // Space, then 10 frames later Space again: the second press in the air lifts the player
        // more than 2 units above the first jump.
        Run(1, KeyCode.Space);
        Run(10);
        Assert.Equal("JumpUp", Player_Anim.Anim.State);
        float firstHeight = Position("Player").y;
        Run(1, KeyCode.Space);
        Run(10);
        Assert.True(Position("Player").y > firstHeight + 2);
        float rising = Body("Player").velocity.y;
        // A third press in the air gives no boost, since the y velocity only drops.
        Run(1, KeyCode.Space);
        Assert.True(Body("Player").velocity.y < rising);
        Run(60);
        Assert.Equal("Idle", Player_Anim.Anim.State);
        // Back on the ground and Idle after 60 frames, Space jumps again, so the number of jumps
        // starts over on landing.
        Run(1, KeyCode.Space);
        Run(1);
        Assert.True(Body("Player").velocity.y > 0);
    }

    [Fact]
    public void CameraFollows()
    {
        Play();
        var rig = Find("CameraRig").transform;
        Place("Player", 0, 1);
        Run(90);
        // With the player at x 0, the rig stops at x 5.1 instead of following, and its height
        // stays at 1.5.
        Assert.Equal(5.1f, rig.position.x, 2);
        Assert.Equal(1.5f, rig.position.y, 2);
        Place("Player", 60, 1);
        Run(90);
        // At x 60 the rig centres on the player, within 0 decimals, and its height is still 1.5.
        Assert.Equal(60, rig.position.x, 0);
        Assert.Equal(1.5f, rig.position.y, 2);
        var cam = Find("Main Camera").GetComponent<Camera>();
        Assert.Equal(Position("StageFlag").y, Position("FlagMarker").y);
        // FlagMarker sits at StageFlag's height and at 99% of the view's width, on the right edge
        // of the screen.
        Assert.Equal(cam.ViewportToWorldPoint(new Vector3(0.99f, 0, 0)).x, Position("FlagMarker").x, 2);

        Place("Player", 115.5f, 1);
        Place("Shooter", 117, 0.5f);
        Run(1, KeyCode.X);
        Run(2);
        // A hit on the Shooter shakes the camera, moving Main Camera off its zero local position
        // within 3 frames.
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
        // Three frames of attack from 1.5 units away take the Shooter to 2 health and knock it
        // right at 15; the hit sound plays at volume 0.3, particles spawn and the sprite blinks.
        Assert.Equal(2, shooter.Health);
        Assert.Equal(15, Body("Shooter").velocity.x);
        Assert.Contains("Sound: ShooterHit at 0.3", sounds);
        Assert.NotNull(Find("Particle(Clone)"));
        Assert.True(Blinks("Shooter"));

        Run(1, KeyCode.X);
        // Pressing X on the frame right after spawns no AttackCollider, while a press after 10
        // frames without X does.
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
        // The CounterCD icon appears 2.5 above the player, checked to 3 decimals.
        Assert.Equal(Position("Player").y + 2.5f, Position("CounterCD(Clone)").y, 3);
        Run(2);
        // Two frames after the counter the Shooter's Damager is off and it stands still; 6 frames
        // later it is pushed right at 10.
        Assert.False(shooter.Damager.enabled);
        Assert.Equal(0, Body("Shooter").velocity.x);
        Run(6);
        Assert.Equal(10, Body("Shooter").velocity.x);
        Run(90);
        // After 90 more frames the icon is gone, the static amountOfCd is back to 0 and the
        // Damager is on again.
        Assert.Null(Find("CounterCD(Clone)"));
        Assert.Equal(0, Skills.amountOfCd);
        Assert.True(shooter.Damager.enabled);

        // A shot met in the window flies back and counters its shooter.
        Place("Player", 111.5f, 1);
        // Waits up to 600 frames for a shot that has come to x 114 or less.
        for (int i = 0; i < 600 && (Find("Shot(Clone)") == null || Position("Shot(Clone)").x > 114); i++)
            Run(1);
        Run(1, KeyCode.C);
        Run(4);
        Assert.True(Body("Shot(Clone)").velocity.x > 0);
        Run(20);
        // The reflected shot counters the Shooter, turning its Damager off, and the player still
        // has 5 lives.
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
        // One frame of touching the enemy costs a life and knocks the player up at 12 and sideways
        // at 15, in either direction, and the sprite blinks.
        Assert.Equal(4, Player.GetLife());
        Assert.Equal(12, Body("Player").velocity.y);
        Assert.Equal(15, System.Math.Abs(Body("Player").velocity.x));
        Assert.True(Blinks("Player"));
        // Putting the enemy right on the player for 30 frames costs no further life.
        Place("ForestEnemy", Position("Player").x, 0.5f);
        Run(30);
        Assert.Equal(4, Player.GetLife());

        // In the thorns, held still, a life goes each time the 1.5 s since the last one are over.
        Place("Player", 62, 1);
        // FreezeAll keeps the knockback from throwing the player out of the thorns.
        Body("Player").constraints = RigidbodyConstraints2D.FreezeAll;
        Run(100);
        Assert.Equal(3, Player.GetLife());
        Run(250);
        // Lives go from 3 after 100 frames to 0 after 250 more.
        Assert.Equal(0, Player.GetLife());
        Run(5);
        Assert.Equal("Death", Player_Anim.Anim.State);
        // One more hit after death: the arrows still do not move it.
        Run(90);
        // Lives can go below 0, to -1.
        Assert.Equal(-1, Player.GetLife());
        Place("Player", 20, 1);
        // FreezeRotation alone frees the position again, yet after death holding right still gives
        // x speed 0.
        Body("Player").constraints = RigidbodyConstraints2D.FreezeRotation;
        Run(30);
        Run(10, KeyCode.RightArrow);
        Assert.Equal(0, Body("Player").velocity.x);
    }

    [Fact]
    public void GroundEnemies()
    {
        Play();
        var enemy = Find("ForestEnemy").GetComponent<Ground_Enemy_AI_Forest>();
        Run(300);
        // After 300 frames the patrol is still between x 71 and 79.
        Assert.InRange(Position("ForestEnemy").x, 71, 79);

        // At the pen wall it turns.
        Place("ForestEnemy", 80.6f, 0.5f);
        enemy.MovementSpeed = 2;
        enemy.IdleTimer = 10;
        Run(1);
        // At x 80.6, moving right, the enemy turns on the next frame to speed -2 with a negative
        // scale.
        Assert.Equal(-2, enemy.MovementSpeed);
        Assert.True(enemy.transform.localScale.x < 0);

        // Seeing the player it chases at its aggro speed, charging up jumps, until it has not seen
        // the player for a while.
        Place("Player", 71, 1);
        Run(3);
        // Within 3 frames of seeing the player at x 71 it chases at -5.
        Assert.Equal(-5, enemy.MovementSpeed);
        float highest = 0;
        for (int i = 0; i < 120; i++)
        {
            Run(1);
            highest = System.Math.Max(highest, Position("ForestEnemy").y);
        }
        Assert.True(highest > 1.5f);
        Place("Player", 20, 1);
        Run(400);
        // With the player out of sight at x 20, after 400 frames the speed is back to 2 in either
        // direction.
        Assert.Equal(2, System.Math.Abs(enemy.MovementSpeed));

        // At 0 health it drops its souls and is gone.
        enemy.Health = 1;
        Place("ForestEnemy", 75, 0.5f);
        Place("Player", 73.5f, 1);
        Run(3, KeyCode.X);
        Assert.Null(Find("ForestEnemy"));
        // At 1 health, 3 frames of attack destroy it and leave 3 soul clones.
        Assert.Equal(3, Engine.Scene.Count(g => g.name == "Soul(Clone)"));
    }

    [Fact]
    public void AirEnemy()
    {
        Play();
        var flyer = Find("Flyer").GetComponent<Air_Enemy_AI>();
        float low = 99, high = 0, left = 999, right = 0;
        // Over 120 frames the Flyer drifts more than 0.5 on both axes.
        for (int i = 0; i < 120; i++)
        {
            Run(1);
            low = System.Math.Min(low, Position("Flyer").y);
            high = System.Math.Max(high, Position("Flyer").y);
            left = System.Math.Min(left, Position("Flyer").x);
            right = System.Math.Max(right, Position("Flyer").x);
        }
        Assert.True(high - low > 0.5f && right - left > 0.5f);

        Place("Player", Position("Flyer").x - 4, 1);
        float before = Position("Flyer").x - Position("Player").x;
        Run(20);
        // With the player 4 units away, the gap shrinks by more than 1 within 20 frames.
        Assert.True(Position("Flyer").x - Position("Player").x < before - 1);

        Place("Flyer", Position("Player").x + 1.5f, 2);
        Run(1, KeyCode.X);
        Run(2);
        // A hit from 1.5 units leaves the Flyer at 1 health and bounces it up at about 10.
        Assert.Equal(1, flyer.Health);
        Assert.Equal(10, Body("Flyer").velocity.y, 0);

        Run(40);
        Place("Flyer", Position("Player").x + 1, 3);
        Run(1, KeyCode.C);
        Run(60);
        // Countered at height 3, the Flyer is down at y 0.5 (to 1 decimal) after 60 frames.
        Assert.Equal(0.5f, Position("Flyer").y, 1);
    }

    [Fact]
    public void SoulsAreCollected()
    {
        Run(115);
        // The constructor sets SoulCount to 0, yet after 115 frames it reads 50.
        Assert.Equal(50, SoulCount);
        var slider = Find("SoulSlider").GetComponent<Slider>();
        Assert.Equal(50, slider.value);
        Run(1, KeyCode.Q);
        Run(1);
        // Q lowers the slider by 10.
        Assert.Equal(40, slider.value);
        DataStorage.Instance.SetInt("SoulCount", 150);
        Run(1);
        // Writing 150 gives 100 on both the slider and the stored count.
        Assert.Equal(100, slider.value);
        Assert.Equal(100, SoulCount);

        // A soul counts after 0.35 s of game time in the pickup zone.
        DataStorage.Instance.SetInt("SoulCount", 0);
        Place("Player", 20, 1);
        Object.Instantiate(Find("ForestEnemy").GetComponent<AI_Parent>().ScoreObject, new Vector3(20, 0.5f), Quaternion.identity);
        Run(20);
        // A soul spawned where the player stands adds nothing after 20 frames; after 23 it has
        // added 10 and is gone.
        Assert.Equal(0, SoulCount);
        Run(3);
        Assert.Equal(10, SoulCount);
        Assert.Null(Find("Soul(Clone)"));
    }

    [Fact]
    public void SkillsSpendSouls()
    {
        Play();
        // A heal just after the walk-in: 2 s in place, once the ground has stopped the player.
        float start = Position("Player").x;
        Run(1, KeyCode.A);
        Run(60, KeyCode.RightArrow);
        // After the heal key, 60 frames of holding right keep the player within 1.5 of where it
        // started.
        Assert.InRange(Position("Player").x, start, start + 1.5f);
        Run(60);

        DataStorage.Instance.SetInt("SoulCount", 50);
        Place("Player", 20, 1);
        Run(1, KeyCode.Z);
        Run(2);
        // The dash costs 15 souls, 50 to 35; it moves the player at 99 to 100, turns off the
        // damage collider and spawns a ghost and a DashCD icon.
        Assert.Equal(35, SoulCount);
        Assert.InRange(Body("Player").velocity.x, 99, 100);
        Assert.False(Find("DamageCollider").GetComponent<BoxCollider2D>().enabled);
        Assert.NotNull(Find("Ghost(Clone)"));
        Assert.NotNull(Find("DashCD(Clone)"));
        Run(10);
        Assert.True(ThePlayer.GetComponent<PlayerMovement>().enabled);
        Run(1, KeyCode.Z);
        // A second Z while DashCD exists costs nothing; the icon is gone 120 frames later.
        Assert.Equal(35, SoulCount);
        Run(120);
        Assert.Null(Find("DashCD(Clone)"));

        // Down+Z in the air also dives.
        Place("Player", 20, 5);
        Run(1, KeyCode.DownArrow, KeyCode.Z);
        Run(2);
        // Down and Z dropped the player from y 5 to below 4.5 within 2 frames.
        Assert.True(Position("Player").y < 4.5f);
        Run(60);

        // Heal: a life back, its icon beside the counter's.
        Place("Player", 62, 1);
        // 60 frames in the thorns costs one life, down to 4.
        Run(60);
        Assert.Equal(4, Player.GetLife());
        DataStorage.Instance.SetInt("SoulCount", 35);
        Place("Player", 20, 1);
        Run(1, KeyCode.C);
        Run(1, KeyCode.A);
        // The heal gives a life back, 4 to 5, and costs 30 souls, 35 to 5, and plays PetHead.
        Assert.Equal(5, Player.GetLife());
        Assert.Equal(5, SoulCount);
        Assert.Equal("PetHead", Player_Anim.Anim.State);
        Run(2);
        // The HealCD icon sits 1.3 right of the CounterCD icon.
        Assert.Equal(Position("CounterCD(Clone)").x + 1.3f, Position("HealCD(Clone)").x, 3);
        Run(120);

        // Too few souls: nothing happens.
        Run(1, KeyCode.Z);
        // With 5 souls left, Z neither spends souls nor dashes.
        Assert.Equal(5, SoulCount);
        Assert.NotEqual(100, Body("Player").velocity.x);
    }

    [Fact]
    public void CrushSkill()
    {
        Play();
        Place("Player", 20, 1);
        string sounds = Output(() => Run(1, KeyCode.LeftShift, KeyCode.X));
        Assert.Contains("Sound: CrushMiss", sounds);
        // A crush that hits nothing still costs 15 souls, 50 to 35, and plays CrushMiss.
        Assert.Equal(35, SoulCount);

        Place("Player", 115.5f, 1);
        Place("Shooter", 117, 0.5f);
        Run(2);
        Run(1, KeyCode.LeftShift, KeyCode.X);
        Run(1);
        Assert.Null(Find("Shooter"));
        // A crush on the Shooter costs another 15, destroys it and leaves 9 soul clones and a
        // CrushCD icon.
        Assert.Equal(20, SoulCount);
        Assert.Equal(9, Engine.Scene.Count(g => g.name == "Soul(Clone)"));
        Assert.NotNull(Find("CrushCD(Clone)"));
    }

    [Fact]
    public void FallingPlatforms()
    {
        Play();
        Object.Destroy(Find("Jumper"));
        Object.Destroy(Find("Shooter"));
        Run(30);
        // With the Jumper and Shooter destroyed the platform holds at 2.75; once the Roller is
        // destroyed too it drops below 2.5 within 30 frames and is gone 160 frames later.
        Assert.Equal(2.75f, Position("FallingPlatform").y);
        Object.Destroy(Find("Roller"));
        Run(30);
        Assert.True(Position("FallingPlatform").y < 2.5f);
        Run(160);
        Assert.Null(Find("FallingPlatform"));
    }

    [Fact]
    public void PauseMenuPausesTheGame()
    {
        Play();
        var menu = Find("PauseMenu").GetComponent<Pause_Menu>();
        // Joins the button sprite names; the one ending in "_On" is selected.
        string Buttons() => string.Join(" ", menu.PauseButtonImage.Select(i => i.sprite.name));
        Place("Player", 20, 1);
        Press(KeyCode.Escape);
        Assert.True(GameManager.Paused);
        // Escape pauses: the game is Paused, timeScale is 0 and the menu's canvas shows, and 10
        // frames of holding left neither move the player nor give it speed.
        Assert.Equal(0, Time.timeScale);
        Assert.True(menu.GetComponent<Canvas>().enabled);
        Run(10, KeyCode.LeftArrow);
        Assert.Equal(20, Position("Player").x);
        Assert.Equal(0, Body("Player").velocity.x);

        Press(KeyCode.UpArrow);
        // Up selects Quit, and Down then wraps round to Resume and then HowToPlay.
        Assert.Equal("Resume HowToPlay Quit_On", Buttons());
        Press(KeyCode.DownArrow);
        Assert.Equal("Resume_On HowToPlay Quit", Buttons());
        Press(KeyCode.DownArrow);
        Assert.Equal("Resume HowToPlay_On Quit", Buttons());
        Press(KeyCode.Z);
        // Z opens how-to-play, setting its animator's "In"; X closes it with "Out".
        Assert.True(menu.HowToPlayUI.GetComponent<Animator>().Parameters.ContainsKey("In"));
        Run(60);
        Press(KeyCode.X);
        Assert.True(menu.HowToPlayUI.GetComponent<Animator>().Parameters.ContainsKey("Out"));
        Run(45);
        Press(KeyCode.Escape);
        Assert.False(GameManager.Paused);
        // Escape again unpauses and sets timeScale back to 1.
        Assert.Equal(1, Time.timeScale);

        // P opens the menu, Down moves to Quit and Return opens the quit prompt; Right selects No.
        Press(KeyCode.P);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Run(60);
        Press(KeyCode.RightArrow);
        Assert.Equal("Yes No_On", string.Join(" ", menu.QuitButtonImage.Select(i => i.sprite.name)));
        Press(KeyCode.Z);
        Run(45);
        // Choosing No returns to the menu with Quit still selected.
        Assert.Equal("Resume HowToPlay Quit_On", Buttons());
        Press(KeyCode.Z);
        Run(60);
        Press(KeyCode.LeftArrow);
        Press(KeyCode.LeftArrow);
        // Two presses of Left leave Yes selected, without wrapping.
        Assert.Equal("Yes_On No", string.Join(" ", menu.QuitButtonImage.Select(i => i.sprite.name)));
        string lines = Output(() => Run(1, KeyCode.Return));
        Assert.Contains("Scene: MainMenu", lines);
        Assert.False(GameManager.Paused);
        // Yes loads MainMenu, unpauses and ends the engine.
        Assert.True(Engine.Ended);
    }

    [Fact]
    public void SoundPlaysThroughTheBank()
    {
        Play();
        var bank = Find("SoundBank").GetComponent<Sound_Bank>();
        // A second bank goes at its start and leaves the first one playing.
        Object.Instantiate(bank.gameObject);
        Run(1);
        // After one frame the first BGM source plays at 0.6 and a swing sound plays at 1.
        Assert.Equal(0.6f, bank.Sounds_BGM[0].volume);
        Assert.Contains("Sound: Swing at 1", Output(() => Run(1, KeyCode.X)));
        // Mute is static and is reset by the Stage constructor.
        Sound_Bank.Mute = true;
        Run(1);
        Assert.Equal(0, bank.Sounds_BGM[0].volume);
        Assert.Equal(0, bank.Sounds_Player_SFX[0].volume);
        // Muted, both sources are at 0 and the counter swing plays at 0.
        Assert.Contains("Sound: CounterSwing at 0", Output(() => Run(1, KeyCode.C)));
    }
}
