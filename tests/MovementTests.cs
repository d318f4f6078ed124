/*
 * Checks the movement rules that running and jumping rest on in the forest scene: sliding down a
 * wall and jumping off it, dropping through a platform and not through the floor, and the slow
 * trap. Each test calls Play, places the player at a fixed spot and holds keys; Movement looks up
 * the player's PlayerMovement again on each access.
 */
using UnityEngine;
using Xunit;

// The rules that running and jumping rest on: walls, platforms and the slow trap.
public class MovementTests : Stage
{
    public MovementTests() : base("forest") { }

    static PlayerMovement Movement => ThePlayer.GetComponent<PlayerMovement>();

    [Fact]
    public void AgainstAWallInTheAirThePlayerSlidesAndJumpsAway()
    {
        Play();
        Place("Player", 37, 1);
        Run(1, KeyCode.Space, KeyCode.RightArrow);
        Run(20, KeyCode.RightArrow);
        Assert.True(Movement.IsWallSliding);
        // Jumping right into the wall at x 37 and holding right for 20 frames gives a slide at -4
        // with the WallSliding state.
        Assert.Equal(-4, Body("Player").velocity.y);
        Assert.Equal((int)Player_Anim.PlayerAnimation.WallSliding, Player_Anim.Anim.Parameters["State"]);

        float x = Position("Player").x, y = Position("Player").y;
        // Space while still holding right plays WallJump.
        Run(1, KeyCode.Space, KeyCode.RightArrow);
        Assert.Equal("WallJump", Player_Anim.Anim.State);
        Run(12, KeyCode.RightArrow);
        Assert.True(Position("Player").x < x - 2);
        Assert.True(Position("Player").y > y);
        // Within 12 frames the player is more than 2 units away from the wall and higher than
        // before, and WallJumping has already cleared.
        Assert.False(Movement.WallJumping);
    }

    [Fact]
    public void DownAndSpaceDropsThroughAPlatformOnly()
    {
        Play();
        Place("Player", 52, 4);
        Run(10);
        Assert.True(Movement.IsAtPlatform);
        Run(1, KeyCode.DownArrow, KeyCode.Space);
        Run(40);
        // From the platform, Down and Space drop the player to the floor at y 1, with its collider
        // enabled again.
        Assert.Equal(1, Position("Player").y, 2);
        Assert.True(ThePlayer.GetComponent<Collider2D>().enabled);

        // On the floor the same keys neither drop nor jump.
        Run(1, KeyCode.DownArrow, KeyCode.Space);
        Run(10);
        // On the floor the same keys leave the height at y 1.
        Assert.Equal(1, Position("Player").y, 2);
    }

    [Fact]
    public void InsideTheSlowTrapThePlayerRunsAtAQuarter()
    {
        Play();
        Place("Player", 29, 1);
        Run(5, KeyCode.RightArrow);
        // Inside the trap at x 29 running speed is 2.5, a quarter of the normal 10 reached at x
        // 35.
        Assert.Equal(2.5f, Body("Player").velocity.x);
        Place("Player", 35, 1);
        Run(5, KeyCode.RightArrow);
        Assert.Equal(10, Body("Player").velocity.x);
    }
}
