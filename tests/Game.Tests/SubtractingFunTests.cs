/*
 * Plays the SubLearning game, saved as Subtracting Fun, through script commands. It checks the
 * question, the answer pieces, spoken counting, replay and the screens that Next brings. The
 * helpers read numbers from the Text children of Number1, Number2 and the options. A piece is
 * right when its option value equals Number1 minus Number2. Saved rows are read from
 * ReportCard.xml. Every helper reads the scene afresh, so it follows the question currently shown,
 * and the waits after commands let animations and sounds finish before anything is read.
 */
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SubtractingFunTests : GameTest
{
    /// <summary>
    /// Each option name is both the panel child and, repeated, the inner object that holds the
    /// value text.
    /// </summary>
    static readonly string[] Options = { "Option_1", "Option_2", "Option_3" };

    static int Number(string part) { return int.Parse(TextOf(part + "/Text")); }

    static int OptionValue(string o) { return int.Parse(TextOf(o + "/" + o + "/Text")); }

    // The piece (the dragged part) of the right or a wrong option.
    static string Piece(bool right) { return "OptionPanel/" + Options.First(o => (OptionValue(o) == Number("Number1") - Number("Number2")) == right); }

    XElement[] Rows() { return XDocument.Load(Path.Combine(DataPath, "ReportCard.xml")).Root.Elements("MathsData").ToArray(); }

    /// <summary>
    /// Next counts as shown once it sits at local y -265, the same position the quiz test checks
    /// after a right answer.
    /// </summary>
    static bool NextShown() { return Find("NextButton").transform.localPosition.y == -265f; }

    static Transform UiRoot() { return Singleton<StackManager>.Instance.transform; }

    /// <summary>
    /// The 1 s wait after each tap puts the sound it starts into the log before the next check.
    /// </summary>
    static void Tap(string path) { Run("tap " + path, "wait 1"); }

    [Fact]
    public void ThreeRoundsWithAWrongAnswerThenReplayAndBack()
    {
        Run("open SubLearning", "wait 5");
        Tap("Object_1/Object_1");
        Assert.True(Find("Object_1/Object_1/ParentNumber/Number").activeSelf);
        // Tapping the first object shows its number and speaks "one".
        Assert.Equal("sound: one", Log.Last());

        string wrong = Piece(false), right = Piece(true);
        Vector3 wrongStart = Find(wrong).transform.position, rightStart = Find(right).transform.position;
        // A wrong piece on Result plays NoSound and goes back to its start. The right piece
        // dropped on Number1 instead of Result goes back too.
        Run("drag " + wrong + " Result", "wait 1");
        Assert.Contains("sound: NoSound", Log);
        Assert.Equal(wrongStart, Find(wrong).transform.position);
        Run("drag " + right + " Number1", "wait 1");
        Assert.Equal(rightStart, Find(right).transform.position);

        // The equation is built before the drop, since the saved row must match the answered
        // question. The earlier wrong drop gives that row a retry of 1.
        string equation = Number("Number1") + " - " + Number("Number2") + " = " + (Number("Number1") - Number("Number2"));
        Run("drag " + right + " Result", "wait 9");
        XElement row = Assert.Single(Rows());
        Assert.Equal(new[] { equation, "Subtracting Fun", "1", "Sub" },
            new[] { "Equation", "ModeName", "Retry", "SubModeName" }.Select(a => (string)row.Attribute(a)));
        Assert.True(NextShown());

        int logged = Log.Count;
        Run("tap NextButton", "wait 7");
        // The second round must speak one of the image names listed for its first number, with
        // spaces removed as the log writes sounds.
        string[] names = Screen<SubLearning_GamePlay>().ImageName.ImageIndexList[Number("Number1") - 1].ImageName;
        Assert.Contains(Log.Skip(logged), l => names.Any(n => l == "sound: " + n.Replace(" ", "")));
        // GoodJob appears after the second round's Next and is gone after the following Next.
        Run("drag " + Piece(true) + " Result", "wait 9", "tap NextButton", "wait 4");
        Assert.NotNull(Find("SubLearning").transform.Find("GoodJob"));
        Run("tap NextButton", "wait 7");
        Assert.Null(Find("SubLearning").transform.Find("GoodJob"));

        string question = TextOf("Number1/Text") + "-" + TextOf("Number2/Text");
        // Replay after the third answer asks the same question, with the result reset to ? and the
        // replay button hidden.
        Run("drag " + Piece(true) + " Result", "wait 9", "call SubLearning_GamePlay.OnReplay", "wait 5");
        Assert.Equal(question, TextOf("Number1/Text") + "-" + TextOf("Number2/Text"));
        Assert.Equal("?", TextOf("ResultImage/Text"));
        Assert.False(Find("ReplayButton").activeSelf);

        Run("back", "wait 2");
        // Back after three answered rounds leaves a completion count of 3, hides the gameplay
        // background and lion, and returns to MainScreen.
        Assert.Equal(3, PlayerPrefs.GetInt("SubLearningNumberCompletionCount"));
        Assert.False(UiRoot().Find("GameplayBg").gameObject.activeSelf);
        Assert.False(UiRoot().Find("LionSpine_GamePLay").gameObject.activeSelf);
        Assert.Equal("MainScreen", Singleton<StackManager>.Instance.PeekScreen().name);
    }

    [Fact]
    public void CountingSpeaksEachTapSkipsTakenAwayObjectsAndStartsAgainAfterTheWait()
    {
        // With the seed fixed at 8, the first question is 5 - 1, which the object numbers below
        // rely on.
        UnityEngine.Random.InitState(8);
        Run("open SubLearning", "wait 5");
        Assert.Equal((5, 1), (Number("Number1"), Number("Number2")));
        Tap("Number1/Text");
        Assert.Equal("sound: Five", Log.Last());
        int logged = Log.Count;
        // Object_5 is the one taken away, so its tap is silent, and so is the repeat tap on
        // Object_1. Object_2 then says Two, going on from the last spoken number.
        Tap("Object_5/Object_5");
        Tap("Object_1/Object_1");
        Tap("Object_1/Object_1");
        Tap("Object_2/Object_2");
        Assert.Equal(new[] { "sound: one", "sound: Two" }, Log.Skip(logged));

        // After a 5 s pause, counting starts again at one.
        Run("wait 5");
        Tap("Object_1/Object_1");
        Assert.Equal("sound: one", Log.Last());
        Tap("Object_2/Object_2");
        Tap("Object_3/Object_3");
        Tap("Object_4/Object_4");
        Assert.Equal("sound: Four", Log.Last());
        Run("wait 2.6"); // past the 3 s reset of a full count, short of the 5 s one of the third tap
        Tap("Object_1/Object_1");
        Assert.Equal("sound: one", Log.Last());
    }

    [Fact]
    public void QuestionsNeverAskForANegativeAnswerAndStayInTheRangeTheCompletionCountAllows()
    {
        int largest = 0;
        // First rounds are played with completion counts 0 and 10, and the callback gets the
        // largest number allowed. Across both runs, some first number must exceed 5.
        foreach (int completed in new[] { 0, 10 })
            EachFirstRound("SubLearning", "SubLearningNumberCompletionCount", completed, 5, most =>
            {
                int a = Number("Number1"), b = Number("Number2");
                Assert.InRange(a, 1, most);
                // The second number lies between 1 and the first, so the answer is never negative.
                // The three options must be distinct, include the answer and lie within 0 to most.
                Assert.InRange(b, 1, a);
                var options = Options.Select(OptionValue).ToList();
                Assert.Equal(3, options.Distinct().Count());
                Assert.Contains(a - b, options);
                Assert.All(options, o => Assert.InRange(o, 0, most));
                Transform objects = Find("ObjectPanel/SubLearningObject_" + a).transform;
                // The panel for a shows a objects, and only a - b of them stay tappable. For
                // example, 5 - 1 leaves four.
                Assert.Equal(a, objects.Cast<Transform>().Count(t => t.gameObject.activeSelf));
                Assert.Equal(a - b, objects.Cast<Transform>().Count(t => t.Find(t.name).GetComponent<Button>().interactable));
                largest = Math.Max(largest, a);
            });
        Assert.True(largest > 5);
    }

    [Fact]
    public void ReplayAsksTheSameQuestionAgainNamesItsObjectAndKeepsTheRetry()
    {
        Run("open SubLearning", "wait 5");
        // The wrong drop gives the round a retry before replay.
        Run("drag " + Piece(false) + " Result", "wait 1");
        int a = Number("Number1"), b = Number("Number2");
        var options = Options.Select(OptionValue).OrderBy(o => o).ToList();
        string[] names = Screen<SubLearning_GamePlay>().ImageName.ImageIndexList[a - 1].ImageName;
        int logged = Log.Count;
        // Replay keeps both numbers and the option values, compared sorted so their places are not
        // checked, and speaks an object name again.
        Run("wait 0.7", "call SubLearning_GamePlay.OnReplay", "wait 5");
        Assert.Equal((a, b), (Number("Number1"), Number("Number2")));
        Assert.Equal(options, Options.Select(OptionValue).OrderBy(o => o));
        Assert.Contains(Log.Skip(logged), l => names.Any(n => l == "sound: " + n.Replace(" ", "")));
        Assert.Equal(2, LionPromptsIn(26));
        Run("drag " + Piece(true) + " Result", "wait 9");
        XElement row = Assert.Single(Rows());
        Assert.Equal(a + " - " + b + " = " + (a - b), (string)row.Attribute("Equation"));
        // The retry from before the replay stays in the saved row.
        Assert.Equal("1", (string)row.Attribute("Retry"));
        Run("call SubLearning_GamePlay.OnReplay", "wait 6");
        ReplayDuringAndAfterTheCelebration("SubLearning_GamePlay", () => "drag " + Piece(true) + " Result", "ResultImage/Text", "Number1/Text");
        // After the further replays, the numbers are still those of the first question.
        Assert.Equal((a, b), (Number("Number1"), Number("Number2")));
    }

    [Fact]
    public void NextBringsGoodJobStickerGiftAndStampScreensOnTheirRoundsThenStartsOver()
    {
        string[] screens = { "GoodJob", "CollectSticker", "GiftBox", "StampCollection" };
        var seen = new List<string>();
        Run("open SubLearning", "wait 5");
        Transform game = Find("SubLearning").transform;
        // Next is tapped 20 times. A round is answered only at the start or after a tap that led
        // to a round, because a reward screen has no question.
        for (int next = 1; next <= 20; next++)
        {
            if (seen.Count == 0 || seen.Last() == "round")
            {
                Assert.InRange(Number("Number2"), 0, Number("Number1"));
                Run("drag " + Piece(true) + " Result", "wait 9");
            }
            Run("tap NextButton", "wait 7");
            seen.Add(screens.FirstOrDefault(s => game.Find(s) != null) ?? "round");
        }
        // Rewards come every third tap from the second, GoodJob alternating with CollectSticker,
        // GiftBox and StampCollection in turn. The 14 answered rounds give the 14 saved rows.
        Assert.Equal(new[] { "round", "GoodJob", "round", "round", "CollectSticker", "round", "round", "GoodJob", "round", "round",
            "GiftBox", "round", "round", "GoodJob", "round", "round", "StampCollection", "round", "round", "GoodJob" }, seen);
        Assert.Equal(14, Rows().Length);
    }
}
