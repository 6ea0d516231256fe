// Stand-in for the Unity player (the host's part, not the game's): it builds the game's scene, opens the
// main screen and plays commands from standard input, one a line, printing the log as it happens.
//   seed N | open <screen> | tap <path> | drag <path> <path> | wait <seconds> | show | back | pause | call <Type>.<Method>
// A path is relative to the top screen and may be shortened to its unique last parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    const string SceneText = @"
Main Camera: Camera tag=MainCamera
Canvas: Canvas StackManager RectTransform(localScale=0.01,0.01,1)
  GameplayBg: Image Animator
  LionSpine_GamePLay: SkeletonAnimation MeshRenderer AudioSource LionSpine_GamePlay(LionShadow=@LionSpine_GamePLay/LionShadow; ClapSound=$Sounds/Clap; JumpSound=$Sounds/Jump; WhistleSound=$Sounds/Whistle; SkateBoardSound=$Sounds/SkateBoard; SkidSound=$Sounds/Skid; LionRun1=$Sounds/LionRun1; LionRun2=$Sounds/LionRun2; FanInOutSound=$Sounds/FanInOut; VoiceWhileHelicopter=$Sounds/VoiceWhileHelicopter; FanSound=$Sounds/Fan; ThinkingSound=$Sounds/Thinking) RectTransform(anchoredPosition=-700,-250) inactive
    LionShadow: Image Animator RectTransform(anchoredPosition=-49.72,0.2; localScale=0.035,0.035,1)
  Rabbit_Gameplay: SkeletonAnimation Rabbit_Gameplay RectTransform(anchoredPosition=700,-250)
  RabbitRunning: SkeletonAnimation RabbitRunning RectTransform(anchoredPosition=500,-250)
AudioManager: AudioSource AudioManager(ButtonClickSound=$Sounds/ButtonClick)
InputController: InputController
GameDataManager: GameDataManager
BgmusicChange: AudioSource BgmusicChange(GamePlayMusic=$Sounds/GamePlayMusic; GoodJobMusic=$Sounds/GoodJobMusic; TaskCompleteMusic=$Sounds/TaskCompleteMusic)
LetterSounds: AudioSource LetterSounds(SoundObject=$ScriptableObjects/Sounds)
ParticleSpawn: SpawnPool(poolName=ParticleSpawn; prefabs=$Prefabs/Particles/toy_trail|$Prefabs/Particles/toy_select|$Prefabs/Particles/font_back_effect|$Prefabs/Particles/board_particles|$Prefabs/Particles/confetti_numbers|$Prefabs/Particles/blast_color_fireworks|$Prefabs/Particles/sket_smoke) ParticleSpawner
";

    // A fresh start of the game with its data in dataPath: the scene and the main screen on top.
    public static void Start(string dataPath)
    {
        Application.persistentDataPath = dataPath;
        PlayerLoop.Reset();
        PlayerLoop.LoadScene(SceneText);
        Singleton<StackManager>.Instance.SpawnUIScreen("MainScreen", false, true);
        PlayerLoop.Frame();
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MathsGame"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try { Run(line); }
            catch (Exception e) when (e is ArgumentException || e is FormatException) { Console.WriteLine("? " + e.Message); }
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "seed": UnityEngine.Random.InitState(int.Parse(argument)); break;
            case "open": Singleton<StackManager>.Instance.SpawnUIScreen(argument, false, true); PlayerLoop.Frame(); break;
            case "wait": PlayerLoop.Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "show": Console.WriteLine(string.Join("\n", Texts(Top()))); break;
            case "back": Singleton<StackManager>.Instance.OnBackButtonPressed(true); PlayerLoop.Frame(); break;
            case "pause": Pause(true); Pause(false); PlayerLoop.Frame(); break;
            case "tap": Tap(Find(argument)); break;
            case "drag": if (words.Length < 3) throw new ArgumentException("drag <path> <path>"); Drag(Find(argument), Find(words[2])); break;
            case "call": Call(argument); break;
            default: throw new ArgumentException("unknown command " + words[0]);
        }
    }

    // The app goes to the background, or comes back from it, as Unity tells the active scripts.
    static void Pause(bool paused)
    {
        PlayerLoop.SendToScripts("OnApplicationPause", paused);
        PlayerLoop.SendToScripts("OnApplicationFocus", !paused);
    }

    static Transform Top() { return Singleton<StackManager>.Instance.PeekScreen().transform; }

    static string PathOf(Transform t, Transform top) { return t == top ? t.name : PathOf(t.parent, top) + "/" + t.name; }

    static IEnumerable<Transform> All(Transform t) { return new[] { t }.Concat(t.Cast<Transform>().SelectMany(All)); }

    static bool OnScreen(GameObject go)
    {
        Vector2 p = ScreenPoint(go);
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    // What can be seen: the active texts, toggles and tappable objects with no text on the screen.
    public static IEnumerable<string> Texts(Transform top)
    {
        return All(top).Where(t => t.gameObject.activeInHierarchy && OnScreen(t.gameObject)).Select(t => Shown(t, top)).Where(s => s != null);
    }

    static string Shown(Transform t, Transform top)
    {
        Text text = t.GetComponent<Text>();
        Toggle toggle = t.GetComponent<Toggle>();
        if (toggle != null) return PathOf(t, top) + ": " + (toggle.isOn ? "on" : "off") + (toggle.interactable ? "" : ", can't be switched");
        if (text != null && text.enabled && text.text != "") return PathOf(t, top) + ": " + text.text.Replace("\n", " ");
        if (t.GetComponent<Button>() != null && t.GetComponentInChildren<Text>() == null) return PathOf(t, top) + ": (tap)";
        return null;
    }

    // The object of the top screen whose path ends with these parts; an active one is preferred.
    public static GameObject Find(string path)
    {
        Transform top = Top();
        var matches = All(top).Where(t => ("/" + PathOf(t, top)).EndsWith("/" + path)).ToList();
        if (matches.Count(t => t.gameObject.activeInHierarchy) == 1) return matches.First(t => t.gameObject.activeInHierarchy).gameObject;
        if (matches.Count == 1) return matches[0].gameObject;
        throw new ArgumentException(matches.Count == 0 ? "no " + path : path + " is one of " + string.Join(", ", matches.Select(t => PathOf(t, top))));
    }

    static Vector2 ScreenPoint(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

    static void Touch(Vector2 position, TouchPhase phase)
    {
        Input.touches = new[] { new UnityEngine.Touch { fingerId = 0, position = position, phase = phase } };
        PlayerLoop.Frame();
        Input.touches = new UnityEngine.Touch[0];
    }

    // A button or toggle is tapped as the UI taps it; anything else gets a touch where it is.
    public static void Tap(GameObject target)
    {
        if (!OnScreen(target)) throw new ArgumentException(target.name + " is off the screen");
        Selectable control = target.GetComponent<Selectable>();
        if (control != null)
        {
            control.Tap();
            PlayerLoop.Frame();
            return;
        }
        Touch(ScreenPoint(target), TouchPhase.Began);
        Touch(ScreenPoint(target), TouchPhase.Ended);
    }

    public static void Drag(GameObject piece, GameObject target)
    {
        if (!OnScreen(piece)) throw new ArgumentException(piece.name + " is off the screen");
        Vector2 from = ScreenPoint(piece), to = ScreenPoint(target);
        Touch(from, TouchPhase.Began);
        for (int step = 1; step <= 5; step++)
            Touch(new Vector2(from.x + (to.x - from.x) * step / 5, from.y + (to.y - from.y) * step / 5), TouchPhase.Moved);
        Touch(to, TouchPhase.Ended);
    }

    // A public call from a caller outside the game's scripts; a coroutine is started on its script.
    public static void Call(string typeAndMethod)
    {
        int dot = typeAndMethod.LastIndexOf('.');
        Type type = dot < 0 ? null : typeof(StackManager).Assembly.GetType(typeAndMethod.Substring(0, dot));
        var script = type == null ? null : UnityEngine.Object.FindObjectOfType(type, true) as MonoBehaviour;
        if (script == null) throw new ArgumentException("no " + typeAndMethod);
        var method = type.GetMethod(typeAndMethod.Substring(dot + 1), Type.EmptyTypes);
        if (method == null) throw new ArgumentException("no " + typeAndMethod);
        try
        {
            if (method.Invoke(script, null) is IEnumerator routine) script.StartCoroutine(routine);
        }
        catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
        PlayerLoop.Frame();
    }
}
