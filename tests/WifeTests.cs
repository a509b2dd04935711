/*
 * Tests that drive a Game through newline-separated text commands passed to Play, then assert on
 * the transcript it returns. State carries across Play calls on one Game instance, so a later
 * script continues where the earlier one stopped. A constructor string can start the game from a
 * saved flag string in the sandbox scene. BossFight is the shared grave script that the theory
 * extends to reach the endings.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The creature's hunt, the boss fight at the grave and the endings, played through the example.
/// </summary>
public class WifeTests {

    //the lantern's light meets her far off, then once she is close; the player reads her letter
    const string BossFight = "click MainMenu ContinueGame\nenter Grave\nshow Wife\nclick Player LampState\nenter Wife Spotlight\nshow Wife\n"
        + "enter Grave\nwait 10\nenter Wife Spotlight\nenter Wife\nclick Player UseItem\n";

    /// <summary>
    /// Between the two show commands, "wait 2" moves her by (-7.16, 0, -14.31), which is about 16
    /// units.
    /// </summary>
    [Fact]
    public void SheHuntsThePlayerAfterADeathAndKillsHim() {
        using Game game = new Game();
        string output = game.Play("click MainMenu NewGame\nclick Player NewGameSetup\nenter Water\nwait 5\nclick Player Continue\nshow Wife\nwait 2\nshow Wife");
        Assert.Contains("> click Player Continue\nPlayerText: RUN INSIDE", output);
        Assert.Contains("Wife at (200.00, 12.00, 350.00) scale (1.00, 1.00, 1.00)", output);
        Assert.Contains("Wife at (192.84, 12.00, 335.69) scale (1.00, 1.00, 1.00)", output);
        // This script continues the same game, so touching her here is what kills the player.
        output = game.Play("enter Wife\nshow Wife\nwait 5\nshow DeadImage");
        Assert.Contains("anim: Player Dead True", output);
        Assert.Matches("Wife at .* scale \\(0.00, 0.00, 0.00\\)", output);
        Assert.Contains("DeadImage at (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00)", output);
    }

    [Fact]
    public void AtTheGraveTheLanternDrivesHerOffFarAwayAndKillsHerClose() {
        using Game game = new Game("Game=1111100000000\nScene=sandbox");
        string output = game.Play(BossFight);
        // The (.*\n)* gaps let other lines fall in between while keeping the required order: grave
        // text, then Wife visible, then the far-off lantern line, then Wife hidden.
        Assert.Matches("My grave. I think I understand...\n(.*\n)*Wife at .* scale \\(1.00, 1.00, 1.00\\)\n(.*\n)*"
            + "PlayerText: She is disapearing before my lantern is close enough to deal damage.\n(.*\n)*Wife at .* scale \\(0.00, 0.00, 0.00\\)\n", output);
        // BossFight enters Grave twice, and each entry prints the line again.
        Assert.Equal(2, Regex.Matches(output, "My grave. I think I understand...").Count);
        Assert.Contains("PlayerText: I think it is dead... is that a piece of parchment underneath it?", output);
        Assert.Contains("PlayerText: Dear Heinrich,\n\nI almost did not make it through your funeral today.", output);
        Assert.DoesNotContain("anim: Player Dead True", output);
    }

    [Theory]
    [InlineData("1111110101010", "PlayerText: They all think I am an abomination,")]
    [InlineData("1111110111010", "PlayerText: What remains here?")]
    [InlineData("1111100111110", "PlayerText: My eyes deceive me.")]
    public void HerLetterLeadsToTheEndingThatTheCheatsAndExploringEarn(string saved, string ending) {
        using Game game = new Game("Game=" + saved + "\nScene=sandbox");
        // Leaving her and waiting 60 lets the letter and the ending play out until the main menu
        // loads.
        string output = game.Play(BossFight + "exit Wife\nwait 60");
        Assert.Contains("PlayerText: Gretchen.. How could she trade her life for mine?", output);
        Assert.Contains(ending, output);
        Assert.EndsWith("scene: MainMenu\nsound: MainMenu 0\n", output);
        // The new game runs on the same instance; the letter text must not show up again.
        output = game.Play("click MainMenu NewGame\nclick Player NewGameSetup\nenter Rich\nexit Rich\nwait 3");
        Assert.DoesNotContain("Gretchen..", output);
    }
}
