/*
 * Drives the Adding Fun game (screen AddLearning) through text commands to the player and checks
 * what it shows, says and saves. Small helpers read the two numbers and the three answer blocks
 * from their Text components, and pick the right or a wrong block by comparing each with the sum.
 * They also build paths to the objects to count, count logged sounds and reload the saved report
 * rows. Each test opens the screen and waits for the round to come in. It then taps, drags or
 * calls OnReplay, and asserts on the log, the scene and ReportCard.xml in the test's own data
 * folder.
 */
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class AddingFunTests : GameTest
{
    static readonly string[] Blocks = { "BlackBoard/Block1", "BlackBoard/Block2", "BlackBoard/Block3" };

    /// <summary>
    /// Parses the shown number, so Number(1) reads Number1/Text; int.Parse throws on any text that
    /// is not a whole number.
    /// </summary>
    int Number(int n) { return int.Parse(TextOf("Number" + n + "/Text")); }

    /// <summary>
    /// "BlackBoard" is ten characters, so Substring(10) is the "/Block1" tail and Block1 is read
    /// from BlackBoard/Block1/Block1/Text; the answers come back in Blocks order.
    /// </summary>
    string[] Options() { return Blocks.Select(b => TextOf(b + b.Substring(10) + "/Text")).ToArray(); }

    /// <summary>
    /// Takes the first block, in Blocks order, whose text equals the sum (right true) or does not
    /// (right false). For numbers 2 and 1 and blocks showing 4, 3, 5, Block(true) is Block2 and
    /// Block(false) is Block1; First throws when no block fits.
    /// </summary>
    string Block(bool right) { return Blocks.First(b => (TextOf(b + b.Substring(10) + "/Text") == (Number(1) + Number(2)).ToString()) == right); }

    /// <summary>
    /// Path to the i-th object under a panel's first child, whose name is read at run time: for
    /// side Left, i 1 and a first child named G it is LeftPanel/G/Object_1/Object_1.
    /// </summary>
    string CountObject(string side, int i) { return side + "Panel/" + Find(side + "Panel").transform.GetChild(0).name + "/Object_" + i + "/Object_" + i; }

    /// <summary>
    /// Counts whole log lines, so clip names must match exactly, including case ("one" but "Two").
    /// </summary>
    int Heard(string clip) { return Log.Count(l => l == "sound: " + clip); }

    /// <summary>
    /// Reloads ReportCard.xml on each call, so the rows are those saved at that moment;
    /// XDocument.Load throws if the file does not exist yet.
    /// </summary>
    XElement[] Rows() { return XDocument.Load(Path.Combine(DataPath, "ReportCard.xml")).Root.Elements("MathsData").ToArray(); }

    [Fact]
    public void ARoundIsCountedAnsweredOnceWronglyThenRightlySavedAndFollowedByANewOne()
    {
        Run("open AddLearning", "wait 5");
        // Each panel's first child holds one object per unit of its number.
        Assert.Equal(Number(1), Find("LeftPanel").transform.GetChild(0).childCount);
        Assert.Equal(Number(2), Find("RightPanel").transform.GetChild(0).childCount);
        Assert.False(Find(CountObject("Left", 1) + "/ParentNumber/Number").activeSelf);
        Run("tap " + CountObject("Left", 1));
        Assert.True(Find(CountObject("Left", 1) + "/ParentNumber/Number").activeSelf);
        Assert.Contains("sound: one", Log);

        // Built as "a + b = sum", e.g. "2 + 1 = 3", to compare with the saved Equation attribute.
        string equation = Number(1) + " + " + Number(2) + " = " + (Number(1) + Number(2)), wrong = Block(false);
        Vector3 start = Find(wrong).transform.position;
        // A wrong sum dropped on Result is a retry: NoSound plays and the block returns to where
        // it started.
        Run("wait 1", "drag " + wrong + " Result", "wait 1");
        Assert.Contains("sound: NoSound", Log);
        Assert.Equal(start, Find(wrong).transform.position);
        Run("drag " + Block(true) + " Result", "wait 8");
        // One wrong drop, then the right one, saves a single row whose Retry is "1".
        XElement row = Assert.Single(Rows());
        // Attributes are read in the order of the names; a missing attribute casts to null and
        // fails the comparison.
        Assert.Equal(new[] { equation, "Adding Fun", "1", "Add" }, new[] { "Equation", "ModeName", "Retry", "SubModeName" }.Select(a => (string)row.Attribute(a)));
        Assert.Equal((Number(1) + Number(2)).ToString(), TextOf("ResultImage/Text"));

        // After Next the result shows "?" again and the Pots sound plays; winning that round adds
        // a second row.
        Run("tap NextButton", "wait 6");
        Assert.Equal("?", TextOf("ResultImage/Text"));
        Assert.Contains("sound: Pots", Log);
        Run("drag " + Block(true) + " Result", "wait 8");
        Assert.Equal(2, Rows().Length);
    }

    [Fact]
    public void CountingStopsOnACountedObjectAndStartsAgainFiveSecondsAfterATapOrThreeAfterTheLast()
    {
        Run("open AddLearning", "wait 5");
        Assert.Equal((2, 1), (Number(1), Number(2)));
        // Seed 7 gives 2 + 1 here. Tapping the counted object again a second later says nothing
        // more, so "one" is heard once.
        Run("tap " + CountObject("Left", 1), "wait 1", "tap " + CountObject("Left", 1), "wait 3");
        Assert.Equal(1, Heard("one"));
        // Six seconds after the tap on the second object, counting has started over, so the first
        // object says "one" again.
        Run("tap " + CountObject("Left", 2), "wait 6", "tap " + CountObject("Left", 1));
        Assert.Equal(1, Heard("Two"));
        Assert.Equal(2, Heard("one"));
        // Counting the second left object and the only right one says Two and then Three; 3.5
        // seconds after that last object, the next tap starts over at "one".
        Run("wait 1", "tap " + CountObject("Left", 2), "wait 1", "tap " + CountObject("Right", 1), "wait 3.5", "tap " + CountObject("Right", 1));
        Assert.Equal(1, Heard("Three"));
        Assert.Equal(3, Heard("one"));
    }

    [Fact]
    public void ADropFarFromTheResultSendsThePieceBackWithoutARetry()
    {
        Run("open AddLearning", "wait 5");
        string wrong = Block(false);
        Vector3 start = Find(wrong).transform.position;
        // Dropping on another block, away from Result, sends the piece back with WrongMatch but no
        // NoSound, and does not count as a retry: the later right answer saves Retry "0".
        Run("drag " + wrong + " " + Blocks.First(b => b != wrong), "wait 1");
        Assert.Equal(start, Find(wrong).transform.position);
        Assert.Contains("sound: WrongMatch", Log);
        Assert.DoesNotContain("sound: NoSound", Log);
        Run("drag " + Block(true) + " Result", "wait 8");
        Assert.Equal("0", (string)Assert.Single(Rows()).Attribute("Retry"));
    }

    [Fact]
    public void ReplayAsksTheSameQuestionAgainAndSaysTheObjectsName()
    {
        Run("open AddLearning", "wait 5");
        int a = Number(1), b = Number(2);
        // Sorted, because only which values are offered is compared, not which block holds each
        // one.
        string[] options = Options().OrderBy(o => o).ToArray();
        // A replay 1.3 seconds into the round must ask the same sum, say Tshirt and hide the
        // Replay button.
        Run("wait 1.3", "call AddLearning_GamePlay.OnReplay", "wait 3");
        Assert.Equal((a, b), (Number(1), Number(2)));
        Assert.Equal(options, Options().OrderBy(o => o).ToArray());
        Assert.Contains("sound: Tshirt", Log);
        Assert.False(Find("ReplayButton").activeSelf);
        // The won round is then replayed at three points of its celebration; the numbers stay the
        // same afterwards.
        ReplayDuringAndAfterTheCelebration("AddLearning_GamePlay", () => "drag " + Block(true) + " Result", "ResultImage/Text", "Number1/Text");
        Assert.Equal((a, b), (Number(1), Number(2)));
    }

    [Fact]
    public void NextBringsGoodJobStickerGiftAndStampScreensOnTheRoundsTheCodeNames()
    {
        // Keys are Next-tap counts; each listed tap brings that reward screen, and every other tap
        // brings MainPanel.
        var screens = new Dictionary<int, string> { [2] = "GoodJob", [5] = "CollectSticker", [8] = "GoodJob", [11] = "GiftBox", [14] = "GoodJob", [17] = "StampCollection" };
        Run("open AddLearning", "wait 5");
        Transform game = Find("AddLearning").transform;
        for (int next = 1; next <= 18; next++)
        {
            // Only a round on MainPanel is won; on a reward screen Next just moves on. Of the 18
            // taps, six follow a reward, so 12 rounds are won and 12 rows saved.
            if (game.Find("MainPanel") != null) Run("drag " + Block(true) + " Result", "wait 8");
            Run("tap NextButton", "wait 6");
            string screen = screens.GetValueOrDefault(next, "MainPanel");
            Assert.True(game.Find(screen) != null, next + ": " + screen);
            // Exactly one of the reward screens or MainPanel is a child of the game at any time.
            Assert.Single(game.Cast<Transform>(), t => screens.ContainsValue(t.name) || t.name == "MainPanel");
        }
        Assert.Equal(12, Rows().Length);
        Assert.Contains("sound: IcecreamCandy", Log);
        Assert.DoesNotContain("sound: Candies", Log);
    }

    [Fact]
    public void BackClosesTheGameKeepingItsCompletionCountForTheNextStart()
    {
        // The count saved by the first pass must carry over the Restart, so the second pass reads
        // 2.
        foreach (int count in new[] { 1, 2 })
        {
            Run("open AddLearning", "wait 5");
            Run("drag " + Block(true) + " Result", "wait 8", "back", "wait 1");
            Assert.Equal("MainScreen", Singleton<StackManager>.Instance.PeekScreen().name);
            // The true argument also finds inactive objects, so the gameplay object must be gone,
            // not just hidden.
            Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(AddLearning_GamePlay), true));
            Assert.False(Find("MainScreen").transform.parent.Find("GameplayBg").gameObject.activeSelf);
            Assert.False(Find("MainScreen").transform.parent.Find("LionSpine_GamePLay").gameObject.activeSelf);
            Assert.Equal(count, PlayerPrefs.GetInt("AddLearningCompletionCount"));
            Restart();
        }
    }

    [Fact]
    public void BackWhileTheNextRoundComesInLeavesInputOn()
    {
        Run("open AddLearning", "wait 5");
        // Back comes 2.6 seconds into the six-second wait after Next, while the new round is
        // coming in; input must be on again five seconds later.
        Run("drag " + Block(true) + " Result", "wait 8", "tap NextButton", "wait 2.6", "back", "wait 5");
        Assert.True(InputController.canInput);
    }

    [Fact]
    public void NumbersAndSumStayWithinFiveUntilTenRoundsAreCompletedThenWithinTen()
    {
        int largest = 0;
        // Runs once at completion count 0 and once at 10; EachFirstRound hands the check 5 and 10
        // as the most a number may be.
        foreach (int completed in new[] { 0, 10 })
            EachFirstRound("AddLearning", "AddLearningCompletionCount", completed, 5, most =>
            {
                int a = Number(1), b = Number(2);
                Assert.InRange(a, 1, most);
                Assert.InRange(b, 1, most);
                Assert.True(a + b <= most, a + " + " + b);
                var options = Options().Select(int.Parse).ToList();
                // The three values are distinct and include the sum, and the other two also lie in
                // 1..most.
                Assert.Equal(3, options.Distinct().Count());
                Assert.Contains(a + b, options);
                Assert.All(options.Where(o => o != a + b), o => Assert.InRange(o, 1, most));
                if (completed == 10) largest = Math.Max(largest, a + b);
            });
        // Across the 15 seeds at count 10, at least one sum must pass 5, which shows the range has
        // widened.
        Assert.True(largest > 5);
    }
}
