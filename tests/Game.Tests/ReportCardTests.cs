/*
 * Checks the report card screen against rows saved through GameDataManager.SaveDataToXml and
 * against ReportCard.xml in DataPath. Rows are read off the content children as text, newest
 * first. The Add and Sub tabs each list only rows of their sub mode, and the chosen tab is kept in
 * the ReportcardSelectionType preference. Tests cover the listing after a played quiz and a
 * restart, switching tabs, which tab opens first, deleting with No and Yes, and the empty state.
 */
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ReportCardTests : GameTest
{
    /// <summary>
    /// Saves count rows numbered from 1, each with a retry one less than its number. For example,
    /// Save("Add", 2) writes "Add sum 1" with retry 0 and "Add sum 2" with retry 1 as Adding Quiz,
    /// so the screen lists sum 2 first.
    /// </summary>
    static void Save(string subMode, int count)
    {
        for (int i = 1; i <= count; i++)
            Singleton<GameDataManager>.Instance.SaveDataToXml(subMode + " sum " + i, subMode == "Add" ? "Adding Quiz" : "Subtracting Quiz", i - 1, subMode);
    }

    // The rows on the screen, top first, as "No Equation Mode Retry".
    static string[] Rows()
    {
        // Every content child must have all four named text children, or Find returns null and the
        // GetComponent call throws.
        return Screen<ReportCard>().ReportcardContent.transform.Cast<Transform>()
            .Select(r => string.Join(" ", new[] { "No", "Equation", "Mode", "Retry" }.Select(c => r.Find(c).GetComponent<Text>().text)))
            .ToArray();
    }

    string[] SavedSubModes()
    {
        // Reads the SubModeName of each saved MathsData element from disk, so deletes are checked
        // in the file and not only on screen.
        return XDocument.Load(Path.Combine(DataPath, "ReportCard.xml")).Root.Elements("MathsData").Select(e => (string)e.Attribute("SubModeName")).ToArray();
    }

    /// <summary>
    /// The empty message is always the opposite of the delete button and title bar. Passing true
    /// expects only the message shown.
    /// </summary>
    static void AssertEmptyState(bool empty)
    {
        ReportCard card = Screen<ReportCard>();
        Assert.Equal(empty, card.NoReportCard.activeSelf);
        Assert.Equal(!empty, card.DeleteButton.activeSelf);
        Assert.Equal(!empty, card.Titlebar.activeSelf);
    }

    [Fact]
    public void QuizSumsOfAnEarlierRunAreListedNewestFirstAndCloseTakesTheCardOff()
    {
        Run("open AddExam", "wait 5");
        string first = TextOf("NumberPart_1/Text") + " + " + TextOf("NumberPart_2/Text");
        int sum = int.Parse(TextOf("NumberPart_1/Text")) + int.Parse(TextOf("NumberPart_2/Text"));
        string[] options = { "Option_1/Option_1", "Option_2/Option_2", "Option_3/Option_3" };
        // One wrong drop before the right one gives the played sum a retry of 1. The right and
        // wrong pieces are picked by comparing option texts with the sum.
        Run("drag " + options.First(o => TextOf(o + "/Text") != sum.ToString()) + " MatchPart", "wait 1");
        Run("drag " + options.First(o => TextOf(o + "/Text") == sum.ToString()) + " MatchPart", "wait 8");
        // The saved row comes after the played one, so after the restart it is row 1 and the
        // played sum is row 2.
        Save("Add", 1);
        Restart();

        Run("open ReportCard");
        Assert.Equal(new[] { "1 Add sum 1 Adding Quiz 0", "2 " + first + " = " + sum + " Adding Quiz 1" }, Rows());
        string dateTime = Screen<ReportCard>().ReportcardContent.transform.GetChild(0).Find("DateTime").GetComponent<Text>().text;
        // Expects a date of two, two and four digits, then on a new line a 12-hour time with AM or
        // PM.
        Assert.Matches(@"^\d\d/\d\d/\d{4}\n\d\d:\d\d [AP]M$", dateTime);
        AssertEmptyState(false);

        // Both the close button and back must return to the main menu.
        Run("tap CloseButton", "wait 1");
        Assert.NotNull(Screen<MainMenu>());
        Run("open ReportCard", "back", "wait 1");
        Assert.NotNull(Screen<MainMenu>());
    }

    [Fact]
    public void TabsSwitchTheListAndTheChoiceIsKept()
    {
        Save("Add", 2);
        Save("Sub", 1);
        Run("open ReportCard");
        ReportCard card = Screen<ReportCard>();
        Assert.Equal(new[] { "1 Add sum 2 Adding Quiz 1", "2 Add sum 1 Adding Quiz 0" }, Rows());

        Run("tap SubButton");
        Assert.Equal(new[] { "1 Sub sum 1 Subtracting Quiz 0" }, Rows());
        Assert.True(card.SubObject.activeSelf);
        Assert.False(card.AddObject.activeSelf);
        Assert.Equal("Sub", PlayerPrefs.GetString("ReportcardSelectionType"));

        Run("tap AddButton");
        Assert.Equal(2, Rows().Length);
        Assert.True(card.AddObject.activeSelf);
        Assert.False(card.SubObject.activeSelf);
        Assert.Equal("Add", PlayerPrefs.GetString("ReportcardSelectionType"));
    }

    [Fact]
    public void StartOpensTheSubTabWhenNoAddRowsExistOrItWasChosenLast()
    {
        // Only Sub rows exist, so the Sub tab opens even though Add was the last choice.
        Save("Sub", 2);
        PlayerPrefs.SetString("ReportcardSelectionType", "Add");
        Run("open ReportCard");
        Assert.True(Screen<ReportCard>().SubObject.activeSelf);
        Assert.False(Screen<ReportCard>().AddObject.activeSelf);
        Assert.Equal(new[] { "1 Sub sum 2 Subtracting Quiz 1", "2 Sub sum 1 Subtracting Quiz 0" }, Rows());
        Run("back", "wait 1");

        // With both kinds the tab chosen last opens.
        Save("Add", 1);
        PlayerPrefs.SetString("ReportcardSelectionType", "Sub");
        Run("open ReportCard");
        Assert.True(Screen<ReportCard>().SubObject.activeSelf);
        // The two rows here are the two Sub rows, not the single Add row.
        Assert.Equal(2, Rows().Length);
    }

    [Fact]
    public void DeleteAnsweredNoKeepsTheRowsAndYesRemovesOnlyTheShownTab()
    {
        Save("Add", 2);
        Save("Sub", 1);
        Run("open ReportCard", "tap DeleteButton");
        Assert.NotNull(Screen<DeleteReportCard>());
        // No keeps both Add rows on screen and all three rows in the file.
        Run("wait 1", "tap NoButton", "wait 1");
        Assert.NotNull(Screen<ReportCard>());
        Assert.Equal(2, Rows().Length);
        Assert.Equal(3, SavedSubModes().Length);

        // Yes on the Add tab removes the two Add rows from the file, leaves the Sub row, and turns
        // the tab to its empty state.
        Run("tap DeleteButton", "wait 1", "tap YesButton", "wait 1");
        Assert.NotNull(Screen<ReportCard>());
        Assert.Empty(Rows());
        AssertEmptyState(true);
        Assert.Equal(new[] { "Sub" }, SavedSubModes());

        // Switching to Sub shows its row and brings back the delete button and title bar.
        Run("tap SubButton");
        Assert.Equal(new[] { "1 Sub sum 1 Subtracting Quiz 0" }, Rows());
        AssertEmptyState(false);
    }

    [Fact]
    public void WithNoRowsTheCardSaysSoAndHidesDeleteAndTheTitlebar()
    {
        Run("open ReportCard");
        Assert.Empty(Rows());
        AssertEmptyState(true);
        Run("back", "wait 1");

        Save("Add", 1);
        // Add rows alone still leave the Sub tab empty.
        Run("open ReportCard", "tap SubButton");
        Assert.Empty(Rows());
        AssertEmptyState(true);
    }
}
