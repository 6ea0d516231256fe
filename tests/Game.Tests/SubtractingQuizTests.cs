/*
 * Plays the SubExam game, saved as Subtracting Quiz, through script commands and checks the rows
 * it writes to ReportCard.xml. It also covers where misplaced pieces go, replay, the number range
 * and the reward screens that Next brings. Answer and Question read the two numbers from the
 * NumberPart texts. Option picks the right or a wrong piece by comparing its text with the answer,
 * each read afresh for the question on screen.
 */
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class SubtractingQuizTests : GameTest
{
    static readonly string[] Options = { "Option_1/Option_1", "Option_2/Option_2", "Option_3/Option_3" };

    int Answer() { return int.Parse(TextOf("NumberPart_1/Text")) - int.Parse(TextOf("NumberPart_2/Text")); }

    string Question() { return TextOf("NumberPart_1/Text") + " - " + TextOf("NumberPart_2/Text") + " = " + Answer(); }

    /// <summary>
    /// First throws if no option fits, so asking for the right piece needs the answer among the
    /// options.
    /// </summary>
    string Option(bool right) { return Options.First(o => (TextOf(o + "/Text") == Answer().ToString()) == right); }

    XElement[] Rows() { return XDocument.Load(Path.Combine(DataPath, "ReportCard.xml")).Root.Elements("MathsData").ToArray(); }

    [Fact]
    public void ThreeRoundsWithAWrongAnswerAreSavedAndBackClosesTheGame()
    {
        Run("open SubExam", "wait 5");
        var equations = new List<string> { Question() };
        string wrong = Option(false);
        Vector3 start = Find(wrong).transform.position;
        // The wrong drop sends the piece back and gives the first round a retry of 1.
        Run("drag " + wrong + " MatchPart", "wait 1");
        Assert.Equal(start, Find(wrong).transform.position);
        for (int round = 1; round <= 3; round++)
        {
            Run("drag " + Option(true) + " MatchPart", "wait 8");
            Assert.Equal(-265f, Find("NextButton").transform.localPosition.y);
            Run("tap NextButton", "wait 5");
            // The next question is recorded after the Next of rounds 1 and 2. After the third,
            // GoodJob is shown instead of a question.
            if (round < 3) equations.Add(Question());
        }
        Assert.NotNull(Find("SubExam").transform.Find("GoodJob"));

        XElement[] rows = Rows();
        Assert.Equal(equations, rows.Select(r => (string)r.Attribute("Equation")));
        // Only the first row carries the retry from the wrong drop.
        Assert.Equal(new[] { "1", "0", "0" }, rows.Select(r => (string)r.Attribute("Retry")));
        Assert.All(rows, r => Assert.Equal("Subtracting Quiz", (string)r.Attribute("ModeName")));
        Assert.All(rows, r => Assert.Equal("Sub", (string)r.Attribute("SubModeName")));

        // The parent is taken before back because SubExam itself is removed and can no longer be
        // found afterwards.
        Transform root = Find("SubExam").transform.parent;
        Run("back", "wait 1");
        Assert.Equal(3, PlayerPrefs.GetInt("SubExamNumberCompletionCount"));
        Assert.False(root.Find("GameplayBg").gameObject.activeSelf);
        Assert.False(root.Find("LionSpine_GamePLay").gameObject.activeSelf);
        Assert.Null(root.Find("SubExam"));
        Assert.Equal("MainScreen", Singleton<StackManager>.Instance.PeekScreen().name);
    }

    [Fact]
    public void AFarDropSendsThePieceBackWithoutARetry()
    {
        Run("open SubExam", "wait 5");
        string right = Option(true);
        Vector3 start = Find(right).transform.position;
        // Dropping the right piece on NumberPart_1 instead of MatchPart plays WrongMatch, sends it
        // back and leaves ? in place. The later right drop still saves a retry of 0.
        Run("drag " + right + " NumberPart_1", "wait 1");

        Assert.Contains("sound: WrongMatch", Log);
        Assert.Equal(start, Find(right).transform.position);
        Assert.Equal("?", TextOf("MatchPart/Parent_Text/Text"));
        Run("drag " + right + " MatchPart", "wait 8");
        Assert.Equal("0", (string)Assert.Single(Rows()).Attribute("Retry"));
    }

    [Fact]
    public void ReplayAsksTheSameQuestionAgain()
    {
        Run("open SubExam", "wait 5");
        Assert.False(Find("ReplayButton").activeSelf);
        string question = Question();
        var options = Options.Select(o => TextOf(o + "/Text")).OrderBy(t => t).ToList();
        // Replay after 1.2 s keeps the question and the option values, compared sorted so only the
        // values are checked.
        Run("wait 1.2", "call SubtractionExam_GamePlay.OnReplay", "wait 4");

        Assert.Equal(question, Question());
        Assert.Equal(options, Options.Select(o => TextOf(o + "/Text")).OrderBy(t => t));
        Assert.Equal(2, LionPromptsIn(26));
        ReplayDuringAndAfterTheCelebration("SubtractionExam_GamePlay", () => "drag " + Option(true) + " MatchPart", "MatchPart/Parent_Text/Text", "NumberPart_1/Text");
        Assert.Equal(question, Question());
        // However many rows the replays produce, every one holds the same question.
        Assert.All(Rows(), row => Assert.Equal(question, (string)row.Attribute("Equation")));
    }

    [Fact]
    public void AnswersAreNeverNegativeAndTheCompletionCountReadAtStartWidensTheNumbers()
    {
        int largest = 0;
        foreach (int completed in new[] { 0, 10 })
            EachFirstRound("SubExam", "SubExamNumberCompletionCount", completed, 5, most =>
            {
                int a = int.Parse(TextOf("NumberPart_1/Text")), b = int.Parse(TextOf("NumberPart_2/Text"));
                Assert.InRange(a, 1, most);
                Assert.InRange(b, 1, a);
                var options = Options.Select(o => int.Parse(TextOf(o + "/Text"))).ToList();
                Assert.Equal(3, options.Distinct().Count());
                Assert.Contains(a - b, options);
                Assert.All(options, o => Assert.InRange(o, 0, most));
                // Only the higher completion count is tracked, so a first number above 5 must come
                // from it.
                if (completed == 10) largest = Math.Max(largest, a);
            });
        Assert.True(largest > 5);
    }

    [Fact]
    public void NextBringsTheScreensOnTheRoundsTheCodeNames()
    {
        Run("open SubExam", "wait 5");
        var shown = new List<string>();
        for (int next = 1; next <= 23; next++)
        {
            GameObject game = Find("SubExam");
            // A round is answered only when the main panel is present, since a reward screen has
            // none.
            if (game.transform.Find("SubExam_MainPanel") != null)
            {
                Assert.True(Answer() >= 0);
                Run("drag " + Option(true) + " MatchPart", "wait 8");
            }
            Run("tap NextButton", "wait 6");
            foreach (string screen in new[] { "GoodJob", "CollectSticker", "GiftBox", "StampCollection" })
                if (game.transform.Find(screen) != null) shown.Add(next + " " + screen);
        }
        // Reward screens come on every fourth tap from the third: GoodJob, then the sticker, gift
        // box and stamp screens in turn, with GoodJob between each of them.
        Assert.Equal(new[] { "3 GoodJob", "7 CollectSticker", "11 GoodJob", "15 GiftBox", "19 GoodJob", "23 StampCollection" }, shown);
    }
}
