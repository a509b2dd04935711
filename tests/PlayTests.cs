/*
 * Drives the example as a player would: each test starts a Game process with its own prefs file,
 * types commands, and checks the printed scene, sound, animation and text lines, the position and
 * scale that show prints, or the prefs file. Puzzle tests read their answer from a letter in the
 * game's own output, decode it with the Drawn or Spelled tables, and type it, or type wrong inputs
 * to reach the broken-lock path. The last test checks those tables against the puzzle scripts
 * themselves.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The game played through the example from MainMenu, as a player would.
/// </summary>
public class PlayTests {

    /// <summary>
    /// Leaves the main menu for a new game and runs its setup; most tests start with this.
    /// </summary>
    const string NewGame = "click MainMenu NewGame\nclick Player NewGameSetup\n";

    //the last position and scale that `show` printed for the object
    static float[] Shown(string output, string name) {
        // Matches lines such as "Player at (160.00, 12.00, 270.00) scale (1.00, 1.00, 1.00)" and
        // takes the last one, so a later show of the same object wins; Last throws if the object
        // was never shown.
        Match shown = Regex.Matches(output, Regex.Escape(name) + @" at \((.*), (.*), (.*)\) scale \((.*), (.*), (.*)\)").Last();
        // Group 0 is the whole match, so skipping it leaves six floats: position first, then
        // scale, which tests slice with [..3] and [3..]. The parse uses the invariant culture to
        // match the printed format.
        return shown.Groups.Values.Skip(1).Select(g => float.Parse(g.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
    }

    //the text of the letter that the output ends with
    static string Letter(string output) => output.Substring(output.LastIndexOf("PlayerText: ") + 12);

    /// <summary>
    /// The saved prefs would let Continue resume; a new game must ignore them and start from an
    /// empty inventory.
    /// </summary>
    [Fact]
    public void NewGameResetsProgressAndPlaysTheIntro() {
        using Game game = new Game("Game=1111100000000\nScene=Rich");
        // The wait of 19 seconds lets all the intro lines print before Pause shows the inventory.
        string output = game.Play("click MainMenu NewGame\nshow IntroImage\nwait 5\nclick Player NewGameSetup\nwait 19\nclick Player Pause");
        Assert.Contains("scene: sandbox", output);
        // Only the scale is checked, and a shown intro image has scale (1, 1.01, 1).
        Assert.Equal(new float[] { 1, 1.01f, 1 }, Shown(output, "IntroImage")[3..]);
        Assert.Matches("NewGameSetup\n(.*\n)*PlayerText: Where am I\\?\nPlayerText: Why does the town look so desolate\\?\nPlayerText: I have a terrible feeling.\n", output);
        Assert.Contains("PlayerText: Inventory: Empty", output);
    }

    [Fact]
    public void ContinueBringsBackTheSavedProgress() {
        using Game first = new Game();
        // The first run takes the key from Heinrich's chest and returns to the main menu; the
        // second run starts from the prefs file that the first one saved.
        first.Play(NewGame + "enter HeinrichHouse\nclick Player UseItem\nenter HeinrichChest\nclick Player UseItem\nenter sandbox\nclick Player UseItem\nclick Player MainMenu");
        using Game second = new Game(File.ReadAllText(first.Prefs));
        string output = second.Play("click MainMenu ContinueGame\nclick Player Pause");
        Assert.Contains("scene: sandbox", output);
        Assert.Contains("PlayerText: Inventory:  Key", output);
    }

    [Fact]
    public void ContinueComesBackInTheHouseWhereTheGameWasSaved() {
        using Game game = new Game();
        string output = game.Play(NewGame + "enter HeinrichHouse\nclick Player UseItem\nclick Player Pause\nclick Player MainMenu\nclick MainMenu ContinueGame");
        // The game was saved inside the house, so Continue loads that scene, and the output ends
        // right there.
        Assert.EndsWith("> click MainMenu ContinueGame\nscene: HeinrichHouse\n", output);
    }

    [Fact]
    public void CreditsOpenAndClose() {
        using Game game = new Game();
        string output = game.Play("click MainMenu Credits\nshow CreditImage");
        // Credits show at scale (1, 1.01, 1) and closing them shrinks the image to zero.
        Assert.Equal(new float[] { 1, 1.01f, 1 }, Shown(output, "CreditImage")[3..]);
        output = game.Play("click MainMenu CloseCredits\nshow CreditImage");
        Assert.Equal(new float[] { 0, 0, 0 }, Shown(output, "CreditImage")[3..]);
    }

    [Fact]
    public void SaveAndExitKeepThePrefs() {
        using Game game = new Game();
        // Exit quits the game, and the prefs file keeps only the Game line, with no Scene line,
        // since no game scene was entered.
        Assert.EndsWith("> click MainMenu Exit\nquit\n", game.Play("click MainMenu Save\nclick MainMenu Exit"));
        Assert.Equal("Game=0000001000000\n", File.ReadAllText(game.Prefs));
    }

    [Fact]
    public void WalkingAndRunningMoveThePlayerAndTheCameraFollows() {
        using Game game = new Game();
        // With both axes at 1, the player walks for a second and then takes a step; the step plays
        // the player's audio source at index 1.
        string output = game.Play(NewGame + "axis 1 1\nclick Player StepDown\nwait 1\nclick Player StepButtonPress\nshow Player\nshow Main Camera");
        float[] player = Shown(output, "Player"), camera = Shown(output, "Main Camera");
        Assert.Contains("sound: Player 1", output);
        // Y is set to 12 on both points, so only the ground distance from the start point (160,
        // 270) is measured, and it must fall between 15 and 15.5.
        Assert.InRange(Vector3.Distance(new Vector3(160, 12, 270), new Vector3(player[0], 12, player[2])), 15, 15.5f);
        // Both x and z grow, as both axes were positive.
        Assert.True(player[0] > 165 && player[2] > 275);
        // The camera shares the player's x and stays 30 behind in z, to two decimals.
        Assert.Equal(player[0], camera[0]);
        Assert.Equal(player[2] - 30, camera[2], 2);
        // Indoors, with the axes at zero, the step plays source 0 and the player stays at Rich's
        // start point (160, 12, 280).
        output = game.Play("axis 0 0\nenter Rich\nclick Player UseItem\nclick Player StepDown\nwait 1\nclick Player StepButtonPress\nshow Player");
        Assert.Contains("sound: Player 0", output);
        Assert.Equal(new float[] { 160, 12, 280 }, Shown(output, "Player")[..3]);
    }

    [Fact]
    public void EnteringAHouseAndComingBackOutAtItsDoor() {
        using Game game = new Game();
        string output = game.Play(NewGame + "enter Rich\nclick Player UseItem\nenter sandbox\nclick Player UseItem\nshow Player");
        // Using a door plays source 2, shows the loading text, and only then loads the scene.
        Assert.Contains("sound: Player 2\nExitText: Loading...\nscene: Rich\n", output);
        Assert.Contains("scene: sandbox", output);
        // Back outside, the player stands at Rich's door (160, 12, 264), not at the start point.
        Assert.Equal(new float[] { 160, 12, 264 }, Shown(output, "Player")[..3]);
        // The church refuses entry and the exit path refuses to leave, so neither use loads a
        // scene.
        output = game.Play("enter ChurchEntry\nclick Player UseItem\nenter ExitPath\nclick Player UseItem");
        Assert.Contains("PlayerText: GO AWAY YOU ABOMINATION! YOU WILL FIND NO ASYLUM HERE!\nsound: Player 4", output);
        Assert.Contains("PlayerText: I came here to investigate. I have no reason to leave.", output);
        Assert.DoesNotContain("scene:", output);
    }

    [Theory]
    [InlineData("HeinrichHouse", "LetterHeinRich", "Heinrich,\n\nI hope you had a good day")]
    [InlineData("TradingPost", "LetterTradingPost", "I dont know if I am crazy")]
    [InlineData("LakeHouse", "LetterLakeHouse", "I fear that I may be stuck with this confounded piano")]
    [InlineData("HouseByChurch", "LetterHouseByChurch", "These people all look to me in guidance")]
    public void ReadingALetter(string house, string letter, string text) {
        using Game game = new Game();
        // Enters the house, then uses the letter inside; its text is the last PlayerText line.
        string output = game.Play($"{NewGame}enter {house}\nclick Player UseItem\nenter {letter}\nclick Player UseItem");
        Assert.StartsWith(text, Letter(output));
    }

    [Fact]
    public void PauseShowsTheInventoryAndTheMainMenuSaves() {
        using Game game = new Game();
        // While paused, even 10 seconds of waiting prints no intro line.
        string output = game.Play(NewGame + "wait 1\nclick Player Pause\nshow Save\nwait 10");
        Assert.Contains("PlayerText: Inventory: Empty", output);
        Assert.Equal(new float[] { 1, 1, 1 }, Shown(output, "Save")[3..]);
        Assert.DoesNotContain("Where am I", output);
        // After Continue the menu hides and time runs again, so the held-back intro line prints
        // within 3 seconds.
        output = game.Play("click Player Continue\nshow Save\nwait 3\nclick Player MainMenu");
        Assert.Equal(new float[] { 0, 0, 0 }, Shown(output, "Save")[3..]);
        Assert.Contains("PlayerText: Where am I?", output);
        Assert.Contains("scene: MainMenu", output);
        // Going to the main menu saves both the progress flags and the scene left.
        Assert.Equal("Game=0000001000000\nScene=sandbox\n", File.ReadAllText(game.Prefs));
    }

    [Fact]
    public void DrowningShowsTheDeathScreenAndRespawns() {
        using Game game = new Game();
        // A step, then walking into the water, kills the player; 5 seconds later he is back at the
        // start point.
        string output = game.Play(NewGame + "click Player StepDown\nwait 1\nenter Water\nwait 5\nshow Player\nshow DeadImage");
        Assert.Contains("anim: Player Dead True", output);
        Assert.Contains("ExitText: You Are Dead", output);
        Assert.Equal(new float[] { 160, 12, 270 }, Shown(output, "Player")[..3]);
        // The death image stays shown until Continue hides it.
        Assert.Equal(new float[] { 1, 1, 1 }, Shown(output, "DeadImage")[3..]);
        output = game.Play("click Player Continue\nshow DeadImage");
        Assert.Equal(new float[] { 0, 0, 0 }, Shown(output, "DeadImage")[3..]);
    }

    [Fact]
    public void TheKeyFromHeinrichsChestOpensTheTradingPostChest() {
        using Game game = new Game();
        // Without the key, the trading post chest stays locked and the shelves give only their own
        // line.
        string output = game.Play(NewGame + "enter TradingPost\nclick Player UseItem\nenter TradingPostChest\nclick Player UseItem\nenter Shelves\nclick Player UseItem");
        Assert.Contains("PlayerText: It seems this chest requires a key to open.", output);
        Assert.Contains("PlayerText: It looks like someone thought it appropriate to take away with all my inventory.", output);
        // The key comes from Heinrich's chest; the player goes back out to the trading post and
        // opens its chest with it.
        output = game.Play("enter sandbox\nclick Player UseItem\nenter HeinrichHouse\nclick Player UseItem\nenter HeinrichChest\nclick Player UseItem\n"
            + "enter sandbox\nclick Player UseItem\nenter TradingPost\nclick Player UseItem\nenter TradingPostChest\nclick Player UseItem");
        // Each chest that opens plays its Open animation and then the player's source 3.
        Assert.Contains("anim: HeinrichChest Open True\nsound: Player 3\nPlayerText: I Found a Key! This might open the chest at my store...", output);
        Assert.Contains("anim: TradingPostChest Open True\nsound: Player 3\nPlayerText: The Key worked...\nI Found my old lantern!", output);
    }

    //the digit drawn by the flip boxes that each hint line of LetterRich names
    static readonly Dictionary<string, char> Drawn = new Dictionary<string, char> {
        ["12346789"] = '0', ["789"] = '1', ["125789"] = '4', ["14789"] = '7', ["45789"] = '9'
    };

    [Theory]
    [InlineData(false, "PlayerText: I found some lantern fuel.")]
    [InlineData(true, "PlayerText: It appears that I may have broken the lock mechanism, but I found some lantern fuel.")]
    public void NumberChestOpensWithTheCodeInLetterRichOrAfterFiveTries(bool cheat, string found) {
        using Game game = new Game();
        // The letter found in Rich holds the hint lines for the code.
        string letter = Letter(game.Play(NewGame + "enter Rich\nclick Player UseItem\nenter LetterRich\nclick Player UseItem"));
        // Keeps only the lines made of digits and spaces, strips the spaces, sorts the digits, and
        // looks each up in Drawn; the digits join in letter order.
        string code = string.Concat(letter.Split('\n').Where(l => Regex.IsMatch(l, "^[0-9 ]+$")).Select(l => Drawn[string.Concat(l.Replace(" ", "").OrderBy(c => c))]));
        // The cheat path types fifteen 2s, one digit per entry, each followed by Enter.
        string codes = cheat ? "222222222222222" : code;
        // The chest opens the number input, which shows as the slider at full scale.
        string output = game.Play("enter F1\nclick Player UseItem\nenter PassCodeOneChest\nclick Player UseItem\nshow NumberInputSlider\n"
            + string.Concat(codes.Select(digit => $"click InputText AddNumber {digit}\nclick InputText Enter\n")));
        Assert.Contains("anim: F1 Flip", output);
        Assert.Equal(new float[] { 1, 1, 1 }, Shown(output, "NumberInputSlider")[3..]);
        // Wrong entries play the input's source 2: four times on the cheat path before the chest
        // gives way, and never with the right code.
        Assert.Equal(cheat ? 4 : 0, Regex.Matches(output, "sound: InputText 2").Count);
        // Either way, the input plays source 0, the chest opens, and the found line tells which
        // path was taken.
        Assert.Contains("sound: InputText 0\nanim: PassCodeOneChest Open True\n" + found, output);
    }

    static readonly string[] Buttons = { "ButtonOne", "ButtonTwo", "ButtonThree", "ButtonFour" };
    /// <summary>
    /// Each entry holds a clue's capitals in sorted order, so index i stands for Buttons[i]; for
    /// example, capitals E, N and O give index 0, ButtonOne.
    /// </summary>
    static readonly string[] Spelled = { "ENO", "OTW", "EEHRT", "FORU" };

    [Theory]
    [InlineData(0, true)]
    [InlineData(16, true)]
    [InlineData(20, false)]
    public void ButtonChestOpensWithTheCapitalsOfLetterButtonOrAfterTwentyPresses(int wrongPresses, bool pressCode) {
        using Game game = new Game();
        string letter = Letter(game.Play(NewGame + "enter ButtonHouse\nclick Player UseItem\nenter LetterButton\nclick Player UseItem"));
        // Splits the letter into clues at blank lines and maps each clue's sorted capitals to a
        // button index, one per clue in order.
        int[] code = letter.Split("\n\n").Select(clue => System.Array.IndexOf(Spelled, string.Concat(clue.Where(char.IsUpper).OrderBy(c => c)))).ToArray();
        // A wrong press uses the button after the code's first one, wrapping round; for example,
        // if code[0] is 3, the wrong button is 0. 16 wrong presses still let the code open the
        // chest, while 20 open it anyway with the broken-lock line.
        IEnumerable<int> presses = Enumerable.Repeat((code[0] + 1) % 4, wrongPresses).Concat(pressCode ? code : new int[0]);
        // Each press walks to a button and uses it; the chest is used once more at the end to
        // open.
        string output = game.Play("enter PassCodeTwoChest\nclick Player UseItem\n"
            + string.Concat(presses.Select(b => $"enter {Buttons[b]}\nclick Player UseItem\n")) + "enter PassCodeTwoChest\nclick Player UseItem");
        Assert.Contains("PlayerText: This chest appears locked with a strange contraption.", output);
        Assert.Contains("anim: PassCodeTwoChest Open True\nsound: PassCodeTwoChest 1", output);
        Assert.Contains("PlayerText: I Found some flint. This should be useful to light a lantern.", output);
        Assert.Equal(!pressCode, output.Contains("PlayerText: It appears that I may have broken the lock mechanism."));
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(24, true)]
    [InlineData(29, false)]
    public void PianoChestOpensWithTheMusicBoxTuneOrAfterTwentyNineNotes(int wrongNotes, bool playTune) {
        using Game game = new Game();
        // The wait of 6 seconds lets the music box play its whole tune, between its PlayTune and
        // StopTune animations.
        string output = game.Play(NewGame + "enter LakeHouse\nclick Player UseItem\nenter MusicBox\nclick Player UseItem\nwait 6");
        Assert.Contains("anim: MusicBox PlayTune", output);
        Assert.Contains("anim: MusicBox StopTune", output);
        // The tune is read from the Piano sources 0 to 3 that the music box played, in order.
        int[] tune = Regex.Matches(output, "sound: Piano ([0-3])").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.Equal(5, tune.Length);
        // The wrong note follows the tune's first note, wrapping round. 24 wrong notes still let
        // the tune open the chest, while 29 open it with the broken-lock line; notes are played as
        // PlayNote1 to PlayNote4.
        IEnumerable<int> notes = Enumerable.Repeat((tune[0] + 1) % 4, wrongNotes).Concat(playTune ? tune : new int[0]);
        output = game.Play("enter Piano\nclick Player UseItem\nshow NoteButtonA\n"
            + string.Concat(notes.Select(note => $"click Piano PlayNote{note + 1}\n")) + "enter PassCodeThreeChest\nclick Player UseItem");
        Assert.Equal(new float[] { 1, 1, 1 }, Shown(output, "NoteButtonA")[3..]);
        // The chest opens with the piano's source 4.
        Assert.Contains("anim: PassCodeThreeChest Open True\nsound: Piano 4", output);
        Assert.Contains("PlayerText: I Found a wick. This should work perfectly for an old lantern.", output);
        Assert.Equal(!playTune, output.Contains("PlayerText: It appears that I may have broken the lock mechanism."));
    }

    [Fact]
    public void MovingTheCrateUncoversTheSecretLetter() {
        using Game game = new Game();
        // Shows the use button at the letter before and after the crate is moved.
        string output = game.Play(NewGame + "enter HouseByChurch\nclick Player UseItem\nenter LetterSecret\nshow UseButton\nenter MovableCrate\nclick Player UseItem\nshow MovableCrate\nenter LetterSecret\nshow UseButton\nclick Player UseItem");
        // Only the output before the crate's show is searched, so this is the use button before
        // the move, hidden at zero scale.
        Assert.Equal(new float[] { 0, 0, 0 }, Shown(output.Substring(0, output.IndexOf("MovableCrate at")), "UseButton")[3..]);
        // The used crate ends at (3, 0, 0), and the letter can then be used.
        Assert.Equal(new float[] { 3, 0, 0 }, Shown(output, "MovableCrate")[..3]);
        Assert.Equal(new float[] { 1, 1, 1 }, Shown(output, "UseButton")[3..]);
        Assert.StartsWith("I met a man today that may rid me of my debt to the church.", Letter(output));
    }

    [Fact]
    public void TheWholeLanternSendsToTheGraveyardAndTheLampToggles() {
        using Game game = new Game("Game=1111100000000\nScene=sandbox");
        // The saved progress shows the lamp button at once; the wait of 15 seconds lets the three
        // graveyard lines print.
        string output = game.Play("click MainMenu ContinueGame\nshow LampButton\nwait 15\nclick Player LampState\nclick Player LampState");
        Assert.Equal(new float[] { 1, 1, 1 }, Shown(output, "LampButton")[3..]);
        Assert.Contains("PlayerText: I am begining to figure all of this out...\nPlayerText: Maybe I can rid this town of it's issue once and for all.\nPlayerText: I need to check the graveyard.", output);
        // Each LampState toggles the player's Lamp animation, first on and then off.
        Assert.Contains("anim: Player Lamp True\n> click Player LampState\nanim: Player Lamp False", output);
    }

    [Fact]
    public void PuzzleRulesSpellEachNumberAndHintEachDigit() {
        // The puzzle scripts are built bare to test their helpers away from a scene.
        HouseWithButtons buttons = (HouseWithButtons)new GameObject("PassCodeTwoChest").AddComponent(typeof(HouseWithButtons));
        string[] clues = { "we both wish to run away from here...", "we are even forced to hide our valuables!", "where did all the fun go?", "if only we had understood." };
        foreach (string clue in clues) {
            for (int number = 1; number <= 4; number++) {
                // Every clue is rewritten for every button number 1 to 4.
                string arranged = buttons.ArrangeCapitalLetters(number, clue);
                // The capitals must spell the number's entry in Spelled, and lowering the case
                // must give back the clue, so only letter case changes.
                Assert.Equal(Spelled[number - 1], string.Concat(arranged.Where(char.IsUpper).OrderBy(c => c)));
                Assert.Equal(clue, arranged.ToLower());
            }
        }
        NumberInput input = (NumberInput)new GameObject("InputText").AddComponent(typeof(NumberInput));
        foreach (KeyValuePair<string, char> digit in Drawn) {
            // Each hint must be single digits joined by single spaces whose sorted digits equal
            // the Drawn key, so the table matches what GetHint makes.
            string hint = input.GetHint(digit.Value);
            Assert.Matches("^[0-9]( [0-9])*$", hint);
            Assert.Equal(digit.Key, string.Concat(hint.Replace(" ", "").OrderBy(c => c)));
        }
    }
}
