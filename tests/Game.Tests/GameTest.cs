using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh through the player's own scene, with its data in a new folder,
// and fails when anything logs an error.
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    readonly List<string> errors = new List<string>();
    /// <summary>
    /// A fresh folder for each test instance, so saved data never carries over between tests.
    /// </summary>
    protected readonly string DataPath = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        // Subscribed before the first start, so the start's own log lines are caught too.
        Application.logMessageReceived += OnLog;
        Restart();
    }

    // A new start of the player on the same data, as when the app is opened again.
    protected void Restart()
    {
        Player.Start(DataPath);
        // A fixed seed after every start keeps rounds repeatable; tests wanting other numbers
        // reseed after calling this.
        UnityEngine.Random.InitState(7);
    }

    void OnLog(string message, string stackTrace, LogType type)
    {
        Log.Add(message);
        // Errors, exceptions and failed asserts fail the test; other messages are only kept in
        // Log.
        if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert) errors.Add(message + "\n" + stackTrace);
    }

    public void Dispose()
    {
        // Unsubscribed before asserting, so the handler never outlives the test even when the
        // assert throws.
        Application.logMessageReceived -= OnLog;
        Assert.True(errors.Count == 0, string.Join("\n", errors));
    }

    // Opens the screen on a fresh start for each of 15 seeds, with this completion count kept, and hands
    // each first round to check with the most that a number may be at that count.
    protected void EachFirstRound(string screen, string countKey, int completed, float wait, Action<int> check)
    {
        for (int seed = 0; seed < 15; seed++)
        {
            // Set before Restart so the start reads it.
            PlayerPrefs.SetInt(countKey, completed);
            Restart();
            UnityEngine.Random.InitState(seed);
            Run("open " + screen, "wait " + wait);
            // Below 10 completions numbers go up to 5; from 10 on they go up to 10.
            check(completed < 10 ? 5 : 10);
        }
    }

    // Wins the round and replays it as its celebration starts, while the sum is spoken and once it is over: each time
    // the question comes back unanswered, with the Next button down and no wave on the given number.
    protected static void ReplayDuringAndAfterTheCelebration(string game, Func<string> rightDrag, string question, string waveNumber)
    {
        // 0.5 as the celebration starts, 2.5 while the sum is spoken, 8 once it is over.
        foreach (string wait in new[] { "0.5", "2.5", "8" })
        {
            Run(rightDrag(), "wait " + wait, "call " + game + ".OnReplay", "wait 6");
            Assert.Equal("?", TextOf(question));
            Assert.Equal(-610f, Find("NextButton").transform.localPosition.y);
            // The wait is the failure message, naming the moment that failed.
            if (waveNumber != null) Assert.False(Find(waveNumber).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CompleteAnim"), wait);
        }
    }

    // How often the lion says its prompt ("I believe in you", "You can do it") while the game runs that long.
    protected int LionPromptsIn(float seconds)
    {
        int logged = Log.Count;
        Run("wait " + seconds);
        // Only prompts logged during this wait are counted.
        return Log.Skip(logged).Count(l => l == "sound: Ibelieveinyou" || l == "sound: YouCanDoIt");
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Player.Run(command);
    }

    protected static GameObject Find(string path) { return Player.Find(path); }

    protected static string TextOf(string path) { return Find(path).GetComponent<Text>().text; }

    protected static T Screen<T>() where T : MonoBehaviour { return Singleton<StackManager>.Instance.PeekScreen().GetComponent<T>(); }
}
