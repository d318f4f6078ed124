/*
 * Runs the "ending" scene and checks that the dialogue types out letter by letter with each clip,
 * that the second clip shows only its own text, and that the credits scene loads at the end or on
 * a skip key. Ending and Text look up their objects again on each access.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndingTests : Stage
{
    public EndingTests() : base("ending") { }

    static End_Behaviour Ending => Find("Ending").GetComponent<End_Behaviour>();
    static string Text => Find("Dialogue").GetComponent<Text>().text;

    [Fact]
    public void ClipsPlayInOrderThenTheCreditsLoad()
    {
        // After 6 frames only "The" is typed; after 60 frames the whole first line is shown.
        Run(6);
        Assert.Equal("The", Text);
        Run(54);
        Assert.Equal("The forest is quiet again.", Text);
        Run(310);
        Assert.Equal("Ending2", Ending.Player.clip.name);
        Assert.StartsWith("The h", Text);
        // Output captures the console line written when the credits scene loads.
        string lines = Output(() => Run(240));
        Assert.Contains("Scene: End Credits", lines);
        Assert.True(Engine.Ended);
    }

    [Fact]
    public void SkipKeysLoadTheCreditsAtOnce()
    {
        Run(10);
        Assert.Contains("Scene: End Credits", Output(() => Run(1, KeyCode.Mouse0)));
    }

    [Fact]
    public void TheNextClipTypesOnlyItsOwnDialogue()
    {
        // Shortening the first clip to 2.25 before it plays brings the second clip on within 40
        // frames.
        Ending.Scenes[0].length = 2.25;
        Run(40);
        Assert.Equal("Ending2", Ending.Player.clip.name);
        Run(20);
        // The shown text must be a prefix of Dialogue[1], so no text from the first clip carries
        // over.
        Assert.Equal(Ending.Dialogue[1].Substring(0, Text.Length), Text);
    }
}
