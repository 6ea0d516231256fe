/*
 * Plays Learn to Count (screen MatchObject). Count reads the number of objects from the name of
 * the ObjectPanel's first child, and Option picks the piece whose text is or is not that count.
 * Tests tap objects and read back which number words were logged, drag pieces onto MatchPart,
 * pause during a touch, replay, and walk through the reward screens. Along the way they check the
 * Next button's height, the popup text and the saved completion count.
 */
using UnityEngine;
using Xunit;

public class LearnToCountTests : GameTest
{
    static readonly string[] Options = { "Option_1/Option_1", "Option_2/Option_2", "Option_3/Option_3" };
    /// <summary>
    /// Reward screens that appear as children of MatchObject after Next.
    /// </summary>
    static readonly string[] Rewards = { "GoodJob", "CollectSticker", "GiftBox", "StampCollection" };
    /// <summary>
    /// Indexed by number, so Words[3] is "Three"; the empty entry at 0 keeps that indexing and is
    /// skipped when matching.
    /// </summary>
    static readonly string[] Words = { "", "one", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten" };

    // The objects of the question: MatchObject_N under the ObjectPanel.
    static int Count() { return int.Parse(Find("ObjectPanel").transform.GetChild(0).name.Substring("MatchObject_".Length)); }

    /// <summary>
    /// A first child named MatchObject_4 gives a count of 4, and Option(true) is then the first
    /// piece whose text is "4"; First throws when none fits.
    /// </summary>
    static string Option(bool right) { return Options.First(o => (TextOf(o + "/Text") == Count().ToString()) == right); }

    /// <summary>
    /// Item(2) is Object_2/Object_2.
    /// </summary>
    static string Item(int j) { return "Object_" + j + "/Object_" + j; }

    /// <summary>
    /// Number words logged from index from on, in the order they were said; all other sounds are
    /// dropped.
    /// </summary>
    List<string> NumbersSaid(int from) { return Log.Skip(from).Where(l => Words.Skip(1).Any(w => l == "sound: " + w)).ToList(); }

    static bool NumberShows(int j) { return Find(Item(j) + "/Number1").activeSelf; }

    /// <summary>
    /// -610 while Next is down, and -265 once it has come in after a win.
    /// </summary>
    static float NextButtonY() { return Find("NextButton").transform.localPosition.y; }

    static void Solve() { Run("drag " + Option(true) + " MatchPart", "wait 8"); }

    [Fact]
    public void ThreeRoundsWithAWrongAnswerThenBackClosesTheGame()
    {
        Run("open MatchObject", "wait 5");
        Assert.Equal("?", TextOf("MatchPart/Parent_Text/Text"));
        // The hint hand shows the count before any answer is given.
        Assert.Equal(Count().ToString(), TextOf("hand_click/shape/Text"));
        Run("tap " + Item(1), "wait 1");
        Assert.Contains("sound: one", Log);
        Assert.True(NumberShows(1));

        string wrong = Option(false);
        Vector3 start = Find(wrong).transform.position;
        Run("drag " + wrong + " MatchPart", "wait 1");
        Assert.Contains("sound: WrongMatch", Log);
        Assert.Equal(start, Find(wrong).transform.position);
        // A wrong drop leaves Next down.
        Assert.Equal(-610f, NextButtonY());

        int count = Count();
        Solve();
        Assert.Equal(count.ToString(), TextOf("MatchPart/Parent_Text/Text"));
        // The popup reads the count, a space, then a name; were it "3 Teddy Bears", this would
        // give "Teddy Bears", whose sound is the name without spaces.
        string name = TextOf("popup_present/text/Text").Substring(count.ToString().Length + 1);
        Assert.Contains("sound: " + name.Replace(" ", ""), Log);
        Assert.Equal(-265f, NextButtonY());

        Run("tap NextButton", "wait 6");
        Assert.Equal("?", TextOf("MatchPart/Parent_Text/Text"));
        Solve();
        // After two won rounds this Next brings GoodJob, and the Next after it brings round three.
        Run("tap NextButton", "wait 5");
        Assert.Equal("Good Job!", TextOf("good_job/Text"));
        Run("tap NextButton", "wait 6");
        Solve();
        Run("back", "wait 2");

        // Back after three won rounds saves a count of 3, hides the background and the lion, and
        // leaves MainMenu on top.
        Assert.Equal(3, PlayerPrefs.GetInt("MatchNumberCompletionCount"));
        Transform canvas = Singleton<StackManager>.Instance.transform;
        Assert.False(canvas.Find("GameplayBg").gameObject.activeSelf);
        Assert.False(canvas.Find("LionSpine_GamePLay").gameObject.activeSelf);
        Assert.NotNull(Screen<MainMenu>());
    }

    [Fact]
    public void EachTapCountsAnObjectOnceAndCountingStartsAgainAfterTheWait()
    {
        Run("open MatchObject", "wait 5");
        int count = Count();
        // At least two objects are needed for the order of the words to show.
        Assert.True(count > 1);
        int before = Log.Count;
        for (int j = 1; j <= count; j++) Run("tap " + Item(j), "wait 1");
        // The extra tap on object 1 after all objects are counted says nothing.
        Run("tap " + Item(1), "wait 1");
        Assert.Equal(Words.Skip(1).Take(count).Select(w => "sound: " + w), NumbersSaid(before));
        Assert.All(Enumerable.Range(1, count), j => Assert.True(NumberShows(j)));

        // Five seconds with no tap hides every number; the next tap, even on the last object,
        // starts again at "one".
        Run("wait 5");
        Assert.All(Enumerable.Range(1, count), j => Assert.False(NumberShows(j)));
        before = Log.Count;
        Run("tap " + Item(count), "wait 1");
        Assert.Equal(new[] { "sound: one" }, NumbersSaid(before));
        Assert.True(NumberShows(count));
    }

    [Fact]
    public void TheRightPieceDroppedFarFromTheMatchPartGoesBack()
    {
        Run("open MatchObject", "wait 5");
        string right = Option(true);
        Vector3 start = Find(right).transform.position;
        // EqualsImage is away from MatchPart, so the right piece goes back with WrongMatch and no
        // RightMatch, and "?" stays.
        Run("drag " + right + " EqualsImage/Text", "wait 1");
        Assert.Equal(start, Find(right).transform.position);
        Assert.Contains("sound: WrongMatch", Log);
        Assert.DoesNotContain("sound: RightMatch", Log);
        Assert.Equal("?", TextOf("MatchPart/Parent_Text/Text"));
        Solve();
        Assert.Equal(-265f, NextButtonY());
    }

    [Fact]
    public void PauseDuringADragSendsThePieceBackAndLeavesTheCloseSliderWorking()
    {
        Run("open MatchObject", "wait 5");
        GameObject piece = Find(Option(false));
        Vector3 start = piece.transform.position;
        // A touch begins on the piece for one frame, which starts a drag; the touches are then
        // cleared so later frames do not move it.
        Input.touches = new[] { new Touch { fingerId = 0, position = Camera.main.WorldToScreenPoint(start), phase = TouchPhase.Began } };
        PlayerLoop.Frame();
        Input.touches = new Touch[0];
        // While the drag is held, the close slider's raycaster is off; a pause must turn it on
        // again and return the piece to its start.
        Assert.False(Find("GamePlayClose/Slider").GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled);
        Run("pause", "wait 1");
        Assert.True(Find("GamePlayClose/Slider").GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled);
        Assert.Equal(start, piece.transform.position);
    }

    [Fact]
    public void ReplayAsksTheSameQuestionAgain()
    {
        Run("open MatchObject", "wait 5");
        // Replay is hidden at the start, and a replay 3.5 seconds in keeps the same count.
        Assert.False(Find("ReplayButton").activeSelf);
        int count = Count();
        var options = Options.Select(o => TextOf(o + "/Text")).OrderBy(t => t).ToList();
        Run("wait 3.5", "call MatchObject_GamePlay.OnReplay", "wait 5");
        Assert.Equal(count, Count());
        for (int j = 1; j <= count; j++) Run("tap " + Item(j), "wait 1");
        Solve();
        // The popup of the won round, read before that round is replayed.
        string popup = TextOf("popup_present/text/Text");
        int before = Log.Count;
        Run("call MatchObject_GamePlay.OnReplay", "wait 5");

        Assert.Equal(count, Count());
        Assert.Equal(options, Options.Select(o => TextOf(o + "/Text")).OrderBy(t => t));
        Assert.Equal("?", TextOf("MatchPart/Parent_Text/Text"));
        Assert.Equal(-610f, NextButtonY());
        // After the replay the name is spoken again, and the first tap counts from "one" with no
        // other number word said since.
        Assert.Contains("sound: " + popup.Substring(count.ToString().Length + 1).Replace(" ", ""), Log.Skip(before));
        Run("tap " + Item(1), "wait 1");
        Assert.Equal(new[] { "sound: one" }, NumbersSaid(before));
        // A null wave number skips the helper's wave check; the final win must show the same popup
        // as before.
        ReplayDuringAndAfterTheCelebration("MatchObject_GamePlay", () => "drag " + Option(true) + " MatchPart", "MatchPart/Parent_Text/Text", null);
        Solve();
        Assert.Equal(popup, TextOf("popup_present/text/Text"));
    }

    [Fact]
    public void NextBringsTheRewardScreensOnTheRoundsTheCodeNamesAndStartsOverAfterTheStamps()
    {
        Run("open MatchObject", "wait 5");
        var seen = new List<string>();
        for (int next = 1; next <= 20; next++)
        {
            // Solves only when no reward is showing; each tap records the reward it brings or,
            // failing that, the new round's count.
            string reward = Rewards.FirstOrDefault(r => Find("MatchObject").transform.Find(r) != null);
            if (reward == null) Solve();
            Run("tap NextButton", "wait 6");
            seen.Add(Rewards.FirstOrDefault(r => Find("MatchObject").transform.Find(r) != null) ?? Count().ToString());
        }
        // These are the 1-based tap numbers whose entry is a reward: every third tap from 2, with
        // 20 following StampCollection at 17.
        Assert.Equal(new[] { 2, 5, 8, 11, 14, 17, 20 }, Enumerable.Range(1, 20).Where(n => Rewards.Contains(seen[n - 1])));
        // The rewards in the order shown, ending with GoodJob again after StampCollection.
        Assert.Equal(new[] { "GoodJob", "CollectSticker", "GoodJob", "GiftBox", "GoodJob", "StampCollection", "GoodJob" }, seen.Where(Rewards.Contains));
    }

    [Fact]
    public void TheCompletionCountReadAtTheStartWidensTheNumbersFromTenOn()
    {
        int largest = 0;
        // Counts 9 and 10 lie on either side of the change: EachFirstRound passes 5 below ten and
        // 10 from ten on, and the round is read one second after opening.
        foreach (int completed in new[] { 9, 10 })
            EachFirstRound("MatchObject", "MatchNumberCompletionCount", completed, 1, most =>
            {
                int count = Count();
                var options = Options.Select(o => int.Parse(TextOf(o + "/Text"))).ToList();
                Assert.InRange(count, 1, most);
                Assert.Equal(3, options.Distinct().Count());
                Assert.Contains(count, options);
                // Here every option, the right one included, lies in 1..most.
                Assert.All(options, o => Assert.InRange(o, 1, most));
                if (completed == 10) largest = Math.Max(largest, count);
            });
        // At count 10, some of the 15 seeds must show more than 5 objects.
        Assert.True(largest > 5);
    }
}
