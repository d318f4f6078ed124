/*
 * Drives the "boss" scene frame by frame through the Stage helpers and checks the boss fight: a
 * full win that loads the ending, the pause in damage after a hit, a countered dash, the summon at
 * half health with the speed-up of the last boss left, and the falling spikes. Bosses are picked
 * out of Engine.Scene by the name "Boss". Swing places the player beside one and taps the attack
 * key, so most tests alternate Swing and Run until a health, state or scene condition holds. The
 * Stage constructor sets Boss_Forest's static bossAmount to 2, and the tests index two bosses.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : Stage
{
    public BossTests() : base("boss") { }

    /// <summary>
    /// The order of Engine.Scene decides which boss is [0] and which is [1]. The list is built once
    /// and keeps its entries after a boss is destroyed, which is why the fight loop tests each
    /// entry for truthiness before using it.
    /// </summary>
    static List<Boss_Forest> Bosses() => Engine.Scene.Where(g => g.name == "Boss").Select(g => g.GetComponent<Boss_Forest>()).ToList();

    /// <summary>
    /// Casts the Animator's "State" parameter to an int and falls back to 0 when the parameter was
    /// never set; the counter test waits for the value 3.
    /// </summary>
    static int State(Boss_Forest boss) => (int)boss.GetComponent<Animator>().Parameters.GetValueOrDefault("State", 0);

    // Puts the player just left of the boss, facing it, and swings.
    static void Swing(Boss_Forest boss)
    {
        // Place also zeroes the player's velocity, so every swing starts from rest 1.2 units to
        // the left of wherever the boss has moved.
        Place("Player", boss.transform.position.x - 1.2f, boss.transform.position.y);
        Press(KeyCode.X);
    }

    [Fact]
    public void AWonFightLeadsIntoTheEnding()
    {
        Run(1);
        // One frame in, the fade-in clone exists.
        Assert.NotNull(Find("BossFadeIn(Clone)"));
        var bosses = Bosses();
        // After 110 more frames the intro is over, and both bosses must rest at exactly y 0.25.
        Run(110);
        Assert.All(bosses, b => Assert.Equal(0.25f, b.transform.position.y));
        string lines = Output(() =>
        {
            // The loop is capped at 200 rounds of 30 frames and stops early once the engine has
            // ended or an object named "Ending" exists.
            for (int i = 0; i < 200 && !Engine.Ended && Find("Ending") == null; i++)
            {
                // Only a boss that still exists, has health left and is tagged "Boss" is swung at;
                // any other boss is skipped.
                foreach (Boss_Forest boss in bosses.Where(b => b && b.GetHealth() > 0 && b.CompareTag("Boss")))
                    Swing(boss);
                Run(30);
            }
        });
        Assert.All(bosses, b => Assert.Equal(0, b.GetHealth()));
        // Output captures the console, where loading the next scene writes "Scene: ending".
        Assert.Contains("Scene: ending", lines);
        Assert.NotNull(Find("Ending"));
    }

    [Fact]
    public void AHitLeavesTheBossUntouchableFor1Point5Seconds()
    {
        Run(125);
        Boss_Forest boss = Bosses()[0];
        Swing(boss);
        // Health reads 9 right after the first swing.
        Assert.Equal(9, boss.GetHealth());
        Run(1);
        // One frame after the hit, the BoxCollider2D on the boss's first child is off.
        Assert.False(boss.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled);
        Run(20);
        Swing(boss);
        // A swing 21 frames after the hit leaves health at 9.
        Assert.Equal(9, boss.GetHealth());
        // Counting the 2 frames of each Swing, the third swing comes 95 frames after the first. By
        // then the tag is back to "Boss" and the swing lands, taking health to 8.
        Run(70);
        Assert.True(boss.CompareTag("Boss"));
        Swing(boss);
        Assert.Equal(8, boss.GetHealth());
    }

    [Fact]
    public void ACounteredDashStunsTheBossAndEveryHitLands()
    {
        Boss_Forest boss = Bosses()[0];
        // The swift strike: a side slash that moves the boss without speed.
        for (int i = 0; i < 1200 && (State(boss) != 3 || boss.GetComponent<Rigidbody2D>().velocity.x != 0); i++)
            Run(1);
        // Standing 1.5 units left of the boss, the player holds the counter key for 2 frames.
        Place("Player", boss.transform.position.x - 1.5f, boss.transform.position.y);
        Run(2, KeyCode.C);
        Assert.True(boss.GetIsCountered());
        // While countered, the boss has no Enemy_Invul child.
        Assert.Null(boss.GetComponentInChildren<Enemy_Invul>());
        Run(10);
        Swing(boss);
        Run(20);
        Swing(boss);
        // Both swings land, the second 22 frames after the first, taking health from 10 to 8;
        // after a normal hit, a swing 21 frames later does not land.
        Assert.Equal(8, boss.GetHealth());
        // 90 frames later the counter has worn off and the Enemy_Invul child is back.
        Run(90);
        Assert.False(boss.GetIsCountered());
        Assert.NotNull(boss.GetComponentInChildren<Enemy_Invul>());

        // The dash's pass through the platforms ended with it.
        boss.transform.position = new Vector3(-5, 2);
        Run(60);
        // The boss is moved to (-5, 2) and 60 frames later is back at y 0.25, checked to 2
        // decimals, the height the bosses settle at after the intro.
        Assert.Equal(0.25f, boss.transform.position.y, 2);
    }

    [Fact]
    public void AtHalfHealthTheBossSummonsAndTheLastOneLeftIsFaster()
    {
        Run(125);
        Boss_Forest boss = Bosses()[0], other = Bosses()[1];
        // World y of the top edge of the camera's view, used to tell when the boss has left the
        // screen upward.
        float top = Find("Main Camera").GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0, 1, 0)).y;
        bool left = false;
        var minions = new HashSet<GameObject>();
        for (int i = 0; i < 3000 && boss.GetHealth() > 0; i++)
        {
            // The test swings only while health is above 5 or after all 4 minions have been seen,
            // so at half health the boss is left alone long enough to summon.
            if (boss.GetHealth() > 5 || minions.Count == 4)
                Swing(boss);
            Run(1);
            left |= boss.transform.position.y > top;
            // A HashSet keeps each minion counted once across the frames it exists.
            minions.UnionWith(Engine.Scene.Where(g => g.name == "Minion(Clone)"));
        }
        Assert.True(left);
        Assert.Equal(4, minions.Count);
        Assert.Equal(0, boss.GetHealth());
        Run(2);
        // Once the first boss is down, the remaining boss acts with a 0.4 StartActionDuration and
        // takes on the red tint.
        Assert.Equal(0.4f, other.StartActionDuration);
        Assert.Equal(new Color(1f, 0.56f, 0.56f), other.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void SpikesHurtThePlayerAndDamageEnemies()
    {
        // Waits at most 3000 frames for the first spike clone.
        for (int i = 0; i < 3000 && Find("Spike1(Clone)") == null; i++)
            Run(1);
        // Every object whose name starts with "Spike" counts, and the wave holds 8 of them.
        var spikes = Engine.Scene.Where(g => g.name.StartsWith("Spike")).ToList();
        Assert.Equal(8, spikes.Count);
        // A spike falls as fast when the frames are shorter.
        Run(1);
        // The static timeScale is halved only for the frame that spawns a new spike at (0, 20),
        // and it is set back to 1 right after because the Stage constructor does not reset it.
        Time.timeScale = 0.5f;
        var slow = Object.Instantiate(Bosses()[0].Spikes[0], new Vector3(0, 20), Quaternion.identity);
        Run(1);
        Time.timeScale = 1;
        Assert.Equal(spikes[0].GetComponent<Rigidbody2D>().velocity, slow.GetComponent<Rigidbody2D>().velocity);
        // Two that fall clear of the platforms, onto the floor.
        var open = spikes.Where(g => System.Math.Abs(g.transform.position.x) < 2.5f || System.Math.Abs(g.transform.position.x) > 7.5f).ToList();
        // The player stands under the first open spike at y -3.
        Place("Player", open[0].transform.position.x, -3);
        int lives = Player.GetLife();
        // The loop waits at most 120 frames for the second open spike to come down to y 0.
        for (int i = 0; i < 120 && open[1].transform.position.y > 0; i++)
            Run(1);
        // A minion is spawned under the second spike at y -3.5, so that spike lands on it.
        var minion = Object.Instantiate(Bosses()[0].Minion, new Vector3(open[1].transform.position.x, -3.5f), Quaternion.identity).GetComponent<AI_Parent>();
        Run(30);
        Assert.True(Player.GetLife() < lives);
        // Health 1 means the spike's hit took effect on the minion.
        Assert.Equal(1, minion.Health);
    }
}
