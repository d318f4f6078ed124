/*
 * Checks what each forest enemy adds to the shared patrol and chase behaviour: the Jumper's higher
 * hops while chasing, jumping again after a counter pushes an enemy into its pen wall, the
 * Roller's bounce, and the Shooter's shots. Each test calls Play to get past the walk-in, then
 * places the player and the enemy at fixed x positions in the level. Highest samples the enemy's
 * height every frame.
 */
using System;
using UnityEngine;
using Xunit;

// The rules each kind of forest enemy adds to patrolling and chasing.
public class EnemyTests : Stage
{
    public EnemyTests() : base("forest") { }

    /// <summary>
    /// Runs the given number of frames one at a time and keeps the greatest y seen; it starts from
    /// 0, so heights below 0 never count.
    /// </summary>
    static float Highest(string name, int frames)
    {
        float highest = 0;
        for (int i = 0; i < frames; i++)
        {
            Run(1);
            highest = Math.Max(highest, Position(name).y);
        }
        return highest;
    }

    [Fact]
    public void TheJumperHopsHigherWhileChasing()
    {
        Play();
        float idle = Highest("Jumper", 120);
        Place("Player", 84, 1);
        Place("Jumper", 89, 0.5f);
        // Facing left with speed -2 turns the Jumper toward the player at x 84, so it begins
        // chasing.
        Find("Jumper").transform.localScale = new Vector3(-1, 1, 1);
        Find("Jumper").GetComponent<AI_Parent>().MovementSpeed = -2;
        float chasing = Highest("Jumper", 120);
        // Idle hops must peak above 2 and chasing hops more than 3 units higher than that.
        Assert.True(idle > 2 && chasing > idle + 3);
    }

    [Fact]
    public void ACounteredEnemyThatSlidesIntoItsPenWallStillJumps()
    {
        Play();
        // The same steps run for two kinds of enemy, each at its own pen's x.
        foreach (var (name, x) in new[] { ("ForestEnemy", 72f), ("Jumper", 86f) })
        {
            // Countered from behind, it lands and slides on into the wall.
            Place(name, x, 0.5f);
            Place("Player", x - 1.5f, 1);
            var enemy = Find(name).GetComponent<AI_Parent>();
            enemy.transform.localScale = new Vector3(1, 1, 1);
            enemy.MovementSpeed = 2;
            // IdleTimer 10 keeps the enemy on its patrol when the counter lands.
            enemy.IdleTimer = 10;
            Run(1, KeyCode.C);
            Run(150);
            // The player is moved 3 units past the enemy, so only continued jumping can lift it
            // above 1.5.
            Place("Player", x + 3, 1);
            Assert.True(Highest(name, 200) > 1.5f);
        }
    }

    [Fact]
    public void TheRollerOnlyBouncesOffHitsWhileRolling()
    {
        Play();
        var roller = Find("Roller").GetComponent<AI_Parent>();
        Place("Player", 101.5f, 1);
        Place("Roller", 103, 0.5f);
        roller.transform.localScale = new Vector3(1, 1, 1);
        roller.MovementSpeed = 2;
        Press(KeyCode.X);
        // The first hit brings the Roller's health to 2.
        Assert.Equal(2, roller.Health);

        // Knocked back, it turns, sees the player and rolls at it.
        Run(30);
        // After 30 frames the Roller is rolling left at speed -12.
        Assert.Equal(-12, roller.MovementSpeed);
        Place("Player", Position("Roller").x - 1.5f, 1);
        Press(KeyCode.X);
        // A hit while rolling leaves health at 2 and bounces the Roller up at about 10.
        Assert.Equal(2, roller.Health);
        Assert.Equal(10, Body("Roller").velocity.y, 0);
    }

    [Fact]
    public void TheShooterFiresAlongItsFacingAndAShotCostsALife()
    {
        Play();
        Place("Player", 111.5f, 1);
        // Waits up to 600 frames for the first shot clone.
        for (int i = 0; i < 600 && Find("Shot(Clone)") == null; i++)
            Run(1);
        Assert.True(Find("Shooter").transform.localScale.x < 0);
        // The Shooter faces left and the shot flies at -20 along x.
        Assert.Equal(-20, Body("Shot(Clone)").velocity.x);
        int lives = Player.GetLife();
        Run(30);
        // Within 30 frames the shot has cost exactly one life.
        Assert.Equal(lives - 1, Player.GetLife());
    }
}
