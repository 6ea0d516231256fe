/*
 * Drives the Adding Quiz (screen AddExam) by dragging one of three option pieces onto MatchPart.
 * It checks the saved report row, the sounds, the Next button, the completion count, replay and
 * the number ranges. Sum adds the two shown parts, and Option picks a piece by comparing its text
 * with that sum. SolveRound wins a round and moves on to the next one.
 */
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class AddingQuizTests : GameTest
{
    static readonly string[] Options = { "Option_1/Option_1", "Option_2/Option_2", "Option_3/Option_3" };

    /// <summary>
    /// Parts showing 3 and 4 give 7; int.Parse throws if either text is not a whole number.
    /// </summary>
    int Sum() { return int.Parse(TextOf("NumberPart_1/Text")) + int.Parse(TextOf("NumberPart_2/Text")); }

    /// <summary>
    /// Returns the first option, in Options order, whose text does or does not equal the sum;
    /// throws when none fits.
    /// </summary>
    string Option(bool right) { return Options.First(o => (TextOf(o + "/Text") == Sum().ToString()) == right); }

    XElement[] Rows() { return XDocument.Load(Path.Combine(DataPath, "ReportCard.xml")).Root.Elements("MathsData").ToArray(); }

    void SolveRound()
    {
        // Ends five seconds into the next round, ready for another drag.
        Run("drag " + Option(true) + " MatchPart", "wait 8", "tap NextButton", "wait 5");
    }

    [Fact]
    public void RightAnswerIsSavedAndTheNextButtonComesIn()
    {
        Run("open AddExam", "wait 5");
        string equation = TextOf("NumberPart_1/Text") + " + " + TextOf("NumberPart_2/Text") + " = " + Sum();
        Run("drag " + Option(true) + " MatchPart", "wait 8");

        XElement row = Assert.Single(Rows());
        Assert.Equal(equation, (string)row.Attribute("Equation"));
        Assert.Equal("Adding Quiz", (string)row.Attribute("ModeName"));
        // No wrong drop came first, so Retry stays "0".
        Assert.Equal("0", (string)row.Attribute("Retry"));
        Assert.Equal("Add", (string)row.Attribute("SubModeName"));
        Assert.Contains("sound: RightMatch", Log);
        // -265 is where Next rests once it has come in; ReplayDuringAndAfterTheCelebration expects
        // -610 while it is down.
        Assert.Equal(-265f, Find("NextButton").transform.localPosition.y);
    }

    [Fact]
    public void WrongAnswerSendsThePieceBackAndTheRetryIsCounted()
    {
        Run("open AddExam", "wait 5");
        string wrong = Option(false);
        Vector3 start = Find(wrong).transform.position;
        Run("drag " + wrong + " MatchPart", "wait 1");

        // A wrong sum on MatchPart plays NoSound and returns the piece, and it is saved as Retry
        // "1" once the right answer is given.
        Assert.Contains("sound: NoSound", Log);
        Assert.Equal(start, Find(wrong).transform.position);
        Run("drag " + Option(true) + " MatchPart", "wait 8");
        Assert.Equal("1", (string)Assert.Single(Rows()).Attribute("Retry"));
    }

    [Fact]
    public void PauseKeepsTheCompletionCountWhileTheGameIsOpen()
    {
        Run("open AddExam", "wait 5");
        SolveRound();
        SolveRound();
        // There is no back here: the count of two rounds must survive the pause and the Restart
        // that follows it.
        Run("pause");
        Restart();
        Assert.Equal(2, PlayerPrefs.GetInt("AddExamNumberCompletionCount"));
    }

    [Fact]
    public void NextGivesANewSumAndTheThirdNextTheGoodJobScreen()
    {
        Run("open AddExam", "wait 5");
        SolveRound();
        SolveRound();
        Assert.Equal(2, Rows().Length);
        Assert.Null(Find("AddExam").transform.Find("GoodJob"));
        // This is the third Next after two won rounds, and one second is enough for GoodJob to
        // appear as a child.
        Run("drag " + Option(true) + " MatchPart", "wait 8", "tap NextButton", "wait 1");
        Assert.NotNull(Find("AddExam").transform.Find("GoodJob"));
    }

    [Fact]
    public void ReplayAsksTheSumAgainAndTheLionStillPromptsEveryThirteenSeconds()
    {
        Run("open AddExam", "wait 5");
        int sum = Sum();
        ReplayDuringAndAfterTheCelebration("AdditionExam_GamePlay", () => "drag " + Option(true) + " MatchPart", "MatchPart/Parent_Text/Text", "NumberPart_1/Text");
        // A further replay after the helper's three must still keep the same sum, and the lion
        // must prompt twice in 26 seconds, once every thirteen.
        Run("call AdditionExam_GamePlay.OnReplay", "wait 5");
        Assert.Equal(sum, Sum());
        Assert.Equal(2, LionPromptsIn(26));
    }

    [Fact]
    public void NumbersStayInTheRangeTheCompletionCountAllowsWithThreeDistinctOptionsHoldingTheSum()
    {
        int largest = 0;
        // Completion counts 0 and 10 give most 5 and 10; the sum must fit as well, from 2 (1 + 1)
        // up to most.
        foreach (int completed in new[] { 0, 10 })
            EachFirstRound("AddExam", "AddExamNumberCompletionCount", completed, 5, most =>
            {
                int a = int.Parse(TextOf("NumberPart_1/Text")), b = int.Parse(TextOf("NumberPart_2/Text"));
                Assert.InRange(a, 1, most);
                Assert.InRange(b, 1, most);
                Assert.InRange(a + b, 2, most);
                var options = Options.Select(o => int.Parse(TextOf(o + "/Text"))).ToList();
                Assert.Equal(3, options.Distinct().Count());
                Assert.Contains(a + b, options);
                Assert.All(options.Where(o => o != a + b), o => Assert.InRange(o, 1, most));
                if (completed == 10) largest = Math.Max(largest, Math.Max(a, b));
            });
        // At count 10, some seed must show a part above 5.
        Assert.True(largest > 5);
    }
}
