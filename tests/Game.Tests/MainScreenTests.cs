/*
 * Drives the main menu through script commands and checks the results. Turning a mode off in the
 * VisibleMode settings hides its button once the settings close and after a restart. At most seven
 * GamePlayMode toggles can be off. WhyItsFree closes back to MainScreen, and the rabbit greets
 * only while the main screen is on top. Each test reads scene objects and the shared Log after its
 * commands run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The mode settings, the why-it's-free screen and the rabbit of the main screen.
public class MainScreenTests : GameTest
{
    /// <summary>
    /// Finds toggle number n by its GameObject name. The asserts below tie toggle 5 to the
    /// AddExamMode button.
    /// </summary>
    static Toggle Mode(int number) { return Find("GamePlayMode" + number).GetComponent<Toggle>(); }

    /// <summary>
    /// Reads activeSelf of the button under the menu's Modes child, so it reports the button's own
    /// flag whatever its parents' state.
    /// </summary>
    static bool Shown(string modeButton) { return Singleton<MainMenu>.Instance.transform.Find("Modes/" + modeButton).gameObject.activeSelf; }

    [Fact]
    public void AModeTurnedOffIsHiddenWhenTheSettingsCloseAndAfterARestart()
    {
        Run("open VisibleMode", "tap GamePlayMode5", "wait 0.3");
        Assert.True(Shown("AddExamMode"));
        Run("tap CloseButton", "wait 0.5");
        Assert.False(Shown("AddExamMode"));
        Assert.True(Shown("AddLearningMode"));

        // The restart shows the choice is kept. The button stays hidden, toggle 5 reopens off and
        // toggle 4 stays on.
        Restart();
        Run("wait 0.1");
        Assert.False(Shown("AddExamMode"));
        Run("open VisibleMode");
        Assert.False(Mode(5).isOn);
        Assert.True(Mode(4).isOn);
    }

    [Fact]
    public void AtMostSevenModesCanBeOffAndTurningOneOnFreesTheLast()
    {
        Run("open VisibleMode");
        // Turning off toggles 1 to 7 reaches the limit. Toggle 8 must then be non-interactable,
        // and a tap must leave it on.
        for (int mode = 1; mode <= 7; mode++) Run("tap GamePlayMode" + mode, "wait 0.3");
        Assert.False(Mode(8).interactable);
        Run("tap GamePlayMode8", "wait 0.3");
        Assert.True(Mode(8).isOn);

        // Turning 3 back on drops the count to six, which frees toggle 8 to be turned off.
        Run("tap GamePlayMode3", "wait 0.3");
        Assert.True(Mode(8).interactable);
        Run("tap GamePlayMode8", "wait 0.3", "tap CloseButton", "wait 0.5");
        Assert.True(Shown("AddPuzzleMode"));
        Assert.False(Shown("SubExamMode"));
    }

    [Fact]
    public void WhyItsFreeCloses()
    {
        Run("open WhyItsFree", "tap CloseButton", "wait 0.5");
        Assert.Equal("MainScreen", Singleton<StackManager>.Instance.PeekScreen().name);
    }

    [Fact]
    public void TheRabbitSaysHiOnceAndGoesWhenItsAnimationEnds()
    {
        // Both rabbit methods are invoked directly. Over the 2 s wait the greeting must be logged
        // exactly once, and the rabbit object must be gone.
        Run("call MainScreenRabbit.RabbitBehindTree", "call MainScreenRabbit.RebbitBehindHome", "wait 2");
        Assert.Single(Log, "sound: Rabbit_Hi");
        Assert.Null(Singleton<MainMenu>.Instance.transform.Find("MainScreenRabbit"));
    }

    [Fact]
    public void TheRabbitIsSilentWhenAnotherScreenIsOnTop()
    {
        // With WhyItsFree on top, the same call must make no sound.
        Run("open WhyItsFree", "call MainScreenRabbit.RebbitBehindHome", "wait 2");
        Assert.DoesNotContain("sound: Rabbit_Hi", Log);
    }
}
