/*
 * Plays Compare Numbers (screen MinMax). The two group numbers are read from their Text, Sign
 * derives the right symbol from them, and Option picks the piece whose text is or is not that
 * symbol. Tests drag pieces onto MatchPart, tap the objects to count, call MinMaxCheck.OnReplay
 * and tap Next. They then assert on logged sounds, the question text, reward screens found under
 * MinMax and the saved completion count. Several tests set the MinMaxtHelp key and a seed after
 * Restart to fix which numbers come up.
 */
using UnityEngine;
using Xunit;

// Compare Numbers (MinMaxCheck): two groups of objects, the right sign dragged between them.
public class CompareNumbersTests : GameTest
{
    const string LeftNumber = "ObjectPanel_Left/NumberPart_1/Part_1/Number_Text", RightNumber = "ObjectPanel_Right/NumberPart_2/Part_2/Number_Text";
    const string Question = "MatchPart/Parent_Text/Text";

    /// <summary>
    /// Joins the two numbers with "?", e.g. "1?0", so whole questions can be compared.
    /// </summary>
    static string Numbers() { return TextOf(LeftNumber) + "?" + TextOf(RightNumber); }

    static string Sign()
    {
        int a = int.Parse(TextOf(LeftNumber)), b = int.Parse(TextOf(RightNumber));
        // For 3 and 5 this gives "<", for 5 and 3 ">", and for equal numbers "=".
        return a > b ? ">" : a < b ? "<" : "=";
    }

    static string Option(bool right)
    {
        string sign = Sign();
        // Returns the first piece whose text does or does not equal the derived sign; throws when
        // none fits.
        return new[] { "Option_1/Option_1", "Option_2/Option_2", "Option_3/Option_3" }.First(o => (TextOf(o + "/Text") == sign) == right);
    }

    static void SolveRound() { Run("drag " + Option(true) + " MatchPart", "wait 8"); }

    /// <summary>
    /// True while the named screen is a child of MinMax, which is where reward screens appear.
    /// </summary>
    static bool Has(string child) { return Find("MinMax").transform.Find(child) != null; }

    static void Next() { Run("tap NextButton", "wait 6"); }

    [Fact]
    public void ThreeRoundsWithAWrongAnswerAGoodJobAndBack()
    {
        Run("open MinMax", "wait 5");
        // Each round opens with "?" in place of the sign and the CompareTheNumbers prompt.
        Assert.Equal("?", TextOf(Question));
        Assert.Contains("sound: CompareTheNumbers", Log);
        string wrong = Option(false);
        Vector3 start = Find(wrong).transform.position;
        // A wrong sign on MatchPart plays both NoSound and WrongMatch, returns the piece and
        // leaves "?".
        Run("drag " + wrong + " MatchPart", "wait 1");
        Assert.Contains("sound: NoSound", Log);
        Assert.Contains("sound: WrongMatch", Log);
        Assert.Equal(start, Find(wrong).transform.position);
        Assert.Equal("?", TextOf(Question));

        // Captured before the win, e.g. "3 < 5"; the popup must show exactly this text and the
        // question must show the sign.
        string equation = TextOf(LeftNumber) + " " + Sign() + " " + TextOf(RightNumber);
        SolveRound();
        Assert.Equal(equation, TextOf("popup_present/text/Text"));
        Assert.Equal(Sign(), TextOf(Question));
        // Next brings round two with Pots; after that round is won, Next shows GoodJob, and the
        // Next after that brings round three with TeddyBears.
        Next();
        Assert.Contains("sound: Pots", Log);
        SolveRound();
        Next();
        Assert.True(Has("GoodJob"));
        Next();
        Assert.False(Has("GoodJob"));
        Assert.Contains("sound: TeddyBears", Log);
        SolveRound();

        // Back after three won rounds saves a count of 3, hides the lion and the gameplay
        // background, and leaves MainScreen on top.
        Run("back", "wait 2");
        Assert.Equal(3, PlayerPrefs.GetInt("MinMaxNumberCompletionCount"));
        Assert.False(Singleton<LionSpine_GamePlay>.Instance.gameObject.activeSelf);
        Assert.False(Singleton<StackManager>.Instance.transform.Find("GameplayBg").gameObject.activeSelf);
        Assert.Equal("MainScreen", Singleton<StackManager>.Instance.PeekScreen().name);
    }

    [Fact]
    public void TheSignFollowsTheNumbersAndANewPlayersFirstRoundIsGreater()
    {
        var signs = new HashSet<string>();
        // For each of 12 seeds the help key is set before Restart and the seed after it, because
        // Restart seeds 7.
        for (int seed = 0; seed < 12; seed++)
        {
            // MinMaxtHelp 0 marks a first-time player; for seeds 0 to 2 the first round must then
            // be ">".
            bool firstEver = seed < 3;
            PlayerPrefs.SetInt("MinMaxtHelp", firstEver ? 0 : 1);
            Restart();
            UnityEngine.Random.InitState(seed);
            Run("open MinMax", "wait 5");
            if (firstEver) Assert.Equal(">", Sign());
            signs.Add(Sign());
            string sign = Sign();
            // Each round takes a wrong drop, after which the question stays "?", then the right
            // one, which must show the sign.
            Run("drag " + Option(false) + " MatchPart", "wait 1");
            Assert.Equal("?", TextOf(Question));
            SolveRound();
            Assert.Equal(sign, TextOf(Question));
        }
        // All three signs must turn up among the 12 first rounds.
        Assert.Equal(3, signs.Count);
    }

    [Fact]
    public void ADropFarFromTheMatchPartSendsEvenTheRightSignBack()
    {
        Run("open MinMax", "wait 5");
        string right = Option(true);
        Vector3 start = Find(right).transform.position;
        // Even the right sign, dropped on the left number away from MatchPart, goes back with
        // WrongMatch and no RightMatch.
        Run("drag " + right + " " + LeftNumber, "wait 1");
        Assert.Contains("sound: WrongMatch", Log);
        Assert.DoesNotContain("sound: RightMatch", Log);
        Assert.Equal(start, Find(right).transform.position);
        Assert.Equal("?", TextOf(Question));
    }

    [Fact]
    public void TappingCountsEachObjectOnceAndCountingStartsAgainAfterTheWait()
    {
        // Help off and seed 3 give a left number of at least 2, so two distinct objects can be
        // tapped; MinMaxObject_N is the group holding N objects.
        PlayerPrefs.SetInt("MinMaxtHelp", 1);
        Restart();
        UnityEngine.Random.InitState(3);
        Run("open MinMax", "wait 5");
        string left = "ObjectPanel_Left/Objects_Container/MinMaxObject_" + TextOf(LeftNumber) + "/";
        Assert.True(int.Parse(TextOf(LeftNumber)) >= 2);
        Run("tap " + left + "Object_1/Object_1", "wait 1", "tap " + left + "Object_1/Object_1", "wait 1", "tap " + left + "Object_2/Object_2", "wait 1");
        // The repeated tap on object 1 adds nothing: only "one" and then "Two" are said, in that
        // order.
        Assert.Equal(new[] { "sound: one", "sound: Two" }, Log.Where(l => l == "sound: one" || l == "sound: Two"));
        Assert.True(Find(left + "Object_2/Object_2/ParentNumber/Number").activeSelf);

        Run("tap " + left + "Object_1/Object_1", "wait 1");
        // Within the wait, tapping an object already counted still says nothing.
        Assert.Single(Log, "sound: one");
        // After five more seconds counting has started over, so object 2 now says "one".
        Run("wait 5", "tap " + left + "Object_2/Object_2", "wait 1");
        Assert.Equal(2, Log.Count(l => l == "sound: one"));
    }

    [Fact]
    public void ReplayAsksTheSameQuestionAgain()
    {
        Run("open MinMax", "wait 5");
        string question = Numbers(), left = "ObjectPanel_Left/Objects_Container/MinMaxObject_" + TextOf(LeftNumber) + "/Object_";
        // A replay 1.5 seconds in must keep the question; then every left object is counted and
        // the round is won before the next replay.
        Run("wait 1.5", "call MinMaxCheck.OnReplay", "wait 5");
        Assert.Equal(question, Numbers());
        for (int i = 1; i <= int.Parse(TextOf(LeftNumber)); i++) Run("tap " + left + i + "/Object_" + i, "wait 1");
        SolveRound();
        Run("call MinMaxCheck.OnReplay", "wait 5");
        Assert.Equal(question, Numbers());
        // Only sounds logged after this point are checked, so the "one" shows that the replay
        // started counting over.
        int logged = Log.Count;
        Run("tap " + left + "1/Object_1", "wait 1");
        Assert.Contains("sound: one", Log.Skip(logged));
        // A null wave number skips the helper's wave check. After these replays the question is
        // "?", Replay is hidden, Tshirt is said, and the round can still be won.
        ReplayDuringAndAfterTheCelebration("MinMaxCheck", () => "drag " + Option(true) + " MatchPart", Question, null);
        Assert.Equal("?", TextOf(Question));
        Assert.False(Find("ReplayButton").activeSelf);
        Assert.Contains("sound: Tshirt", Log);
        SolveRound();
        Assert.Equal(Sign(), TextOf(Question));
    }

    [Fact]
    public void AfterTheFourthRoundOnlyOneRoundMayHoldAZero()
    {
        Run("open MinMax", "wait 5");
        // Four rounds are won; when a Next brings GoodJob, one more Next is needed to reach the
        // next round.
        for (int round = 1; round <= 4; round++)
        {
            SolveRound();
            Next();
            if (Has("GoodJob")) Next();
        }
        // with these seeds the fifth round is 1 ? 0, and the sixth would draw a 0 on the left if it still could
        UnityEngine.Random.InitState(1);
        Next();
        Assert.Equal("1?0", Numbers());
        SolveRound();
        UnityEngine.Random.InitState(14);
        Next();
        Assert.NotEqual("0", TextOf(LeftNumber));
    }

    [Fact]
    public void NextBringsGoodJobStickerGiftAndStampOnTheRoundsTheCodeNames()
    {
        // Keys are Next-tap counts, and values are the reward screen that tap brings.
        var screens = new Dictionary<int, string> { [2] = "GoodJob", [5] = "CollectSticker", [8] = "GoodJob", [11] = "GiftBox", [14] = "GoodJob", [17] = "StampCollection" };
        Run("open MinMax", "wait 5");
        for (int next = 1; next <= 18; next++)
        {
            // A round is won only when the previous Next brought no reward; for example, tap 3
            // follows GoodJob and just returns to a round.
            if (!screens.ContainsKey(next - 1)) SolveRound();
            Next();
            screens.TryGetValue(next, out string shown);
            // Each distinct reward screen is present exactly on its own tap; on the other taps
            // shown is null and the question must read "?".
            foreach (string screen in screens.Values.Distinct()) Assert.Equal(screen == shown, Has(screen));
            if (shown == null) Assert.Equal("?", TextOf(Question));
        }
    }

    [Fact]
    public void NumbersStayWithinFiveUntilTenRoundsAreDoneThenReachTen()
    {
        int largest = 0;
        // Help is turned off once, before both passes, so the first-player ">" round does not
        // decide the numbers.
        PlayerPrefs.SetInt("MinMaxtHelp", 1);
        foreach (int completed in new[] { 0, 10 })
            EachFirstRound("MinMax", "MinMaxNumberCompletionCount", completed, 5, most =>
            {
                int a = int.Parse(TextOf(LeftNumber)), b = int.Parse(TextOf(RightNumber));
                Assert.InRange(a, 1, most);
                Assert.InRange(b, 1, most);
                // The group MinMaxObject_a must have exactly a active objects, e.g. three for a 3.
                Assert.Equal(a, Find("ObjectPanel_Left/Objects_Container/MinMaxObject_" + a).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
                if (completed == 10) largest = Math.Max(largest, Math.Max(a, b));
            });
        // At count 10, some seed must give a number above 5.
        Assert.True(largest > 5);
    }
}
