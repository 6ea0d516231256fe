/*
 * Runs a drag-and-drop subtraction quiz: it shows a question "a - b = ?", offers three numbered
 * pieces and checks the piece the player drops on the answer slot. Start and LoadData build the
 * board and call RandomSeedGenration, which picks the numbers from a range that widens as the
 * saved completion count grows. BottomPanelDisplay then reveals the equation and the options.
 * Update routes touches to OnTouchStart, OnTouchDrag and OnTouchEnd, which track one finger at a
 * time; a correct drop chains OnComplete, OnCompleteCountAnim and the looping OncompleteWave.
 * OnNext then loads a new board or shows a reward screen chosen by the static
 * MotivatedScreenCount, and OnReplay rebuilds the same question. Repeating invokes and several
 * coroutines are started and stopped by their string names, so renaming any of those methods
 * silently breaks the calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SubtractionExam_GamePlay : Singleton<SubtractionExam_GamePlay>
{

    /// <summary>
    /// A new butterfly is instantiated by every LoadData; after each release, OnTouchEnd starts its
    /// setVal coroutine.
    /// </summary>
    GameObject ButterFly;
    GameObject HelpObject;

    /// <summary>
    /// First_Random_Number and Second_Random_number are the two numbers shown on the board. Result
    /// is their difference and is the only option text accepted on a drop.
    /// </summary>
    private int First_Random_Number;
    private int Second_Random_number;
    /// <summary>
    /// Raw draw for the second number. RandomSeedGenration keeps it only when it does not exceed
    /// the first number, and otherwise replaces it with a smaller draw.
    /// </summary>
    private int SecondNumberCandidate;
    private int Result;
    /// <summary>
    /// Wrong drops onto the answer slot for the current question. OnComplete saves it with the
    /// equation and then resets it to 0. Drops far from the slot are not counted.
    /// </summary>
    private int RetryCount;
    private bool ismousepress = false;
    /// <summary>
    /// Set by OnReplayMode so the next RandomSeedGenration keeps the current numbers and options;
    /// cleared by OnNextButtonClick.
    /// </summary>
    private bool IsReplay = false;
    /// <summary>
    /// True once the current drop is correct. OnWrongMatch checks it so a focus or pause event
    /// cannot snap a matched piece back.
    /// </summary>
    private bool IsObjectMatch = false;
    /// <summary>
    /// Becomes true once either number is 0 and is never cleared here, so after that the lower
    /// bound stays 1 for the rest of this instance's life.
    /// </summary>
    private bool IsZeroGenerated = false;
    /// <summary>
    /// Guards the one-time spoken intro in LoadData; OnClose also sets it.
    /// </summary>
    private bool IsGameLoadFirst = false;
    /// <summary>
    /// Static, so its value survives between instances. It counts Next presses, and
    /// OnNextButtonClick uses it to pick reward screens.
    /// </summary>
    private static int MotivatedScreenCount;
    /// <summary>
    /// Bounds for UnityEngine.Random.Range on ints, where the end is exclusive: a start of 1 and an
    /// end of 6 give values 1 to 5.
    /// </summary>
    private static int RandomNumberEndRange = 1;
    private static int RandomNumberStartRange = 1;
    /// <summary>
    /// Total correct answers, static and written to PlayerPrefs on close and on pause.
    /// RandomSeedGenration uses it to widen the number range.
    /// </summary>
    private static int SubExamNumberCompletionCount = 0;
    /// <summary>
    /// Finger id that owns the current drag, or -1 when no drag is active. Only a Began touch can
    /// start a drag, and only while this is -1.
    /// </summary>
    int targetFingerId = -1;
    /// <summary>
    /// World position of the picked piece at touch start, used to put the piece back after a wrong
    /// or missed drop.
    /// </summary>
    Vector3 oldposition;
    /// <summary>
    /// Correct answers in this instance. A value above 3 allows zero as the lower bound for the
    /// second number.
    /// </summary>
    int ZeroCount = 0;

    #region GameQuestionCreatByMe
    /// <summary>
    /// Holds Result at index 0 followed by two distinct distractors. BottomPanelDisplay relies on
    /// that order while the help hand is shown.
    /// </summary>
    List<int> RandomNumberOption = new List<int>(3);
    #endregion
    #region GameObjects
    GameObject MainPanel;
    /// <summary>
    /// The option piece under the tracked finger, or null. It is cleared after every wrong drop and
    /// in OnWrongMatch, but kept after a correct drop because OnComplete's tweens act on it.
    /// </summary>
    GameObject SelectedTouchPiece = null;
    GameObject MatchObject;
    GameObject GameplayBg;
    GameObject ResultRing;
    GameObject GoodJob;
    GameObject StampCollection;
    GameObject GiftCollect;
    GameObject Lion;
    GameObject StickerCollection;
    GameObject closeBtn;
    GameObject NxtBtn;
    GameObject ReplayBtn;
    /// <summary>
    /// Its GraphicRaycaster is switched off during a drag so the close control cannot be hit while
    /// a piece is held.
    /// </summary>
    public GameObject CloseSlider;
    Transform ObjectPanel;
    /// <summary>
    /// Trail particle attached to the dragged piece; destroyed on release or in OnWrongMatch.
    /// </summary>
    Transform Toy_Trail;
    Transform Confitti;
    #endregion

    [Header("GamePlaySound :")]
    public AudioClip ObjectPopSound;
    public AudioClip ObjectPickSound;
    public AudioClip RightMatchSound;
    public AudioClip WrongMatchSound;
    public AudioClip BoardParticleSound;
    public AudioClip audienceSound;

    #region GameFuntionOnLoad & nextButtonClick
    // Use this for initialization
    void Start()
    {
        // A missing key reads as 0, so either branch leaves the stored count or 0.
        if (PlayerPrefs.GetInt("SubExamNumberCompletionCount", 0) != 0)
        {
            SubExamNumberCompletionCount = PlayerPrefs.GetInt("SubExamNumberCompletionCount");
        }
        else
        {
            SubExamNumberCompletionCount = 0;
        }
        // Initial bounds for each range setting. RandomSeedGenration overwrites both bounds for
        // all three settings before the first question is drawn.
        if (ConstantData.NumberGenerationRange == "0-5")
        {
            RandomNumberStartRange = 0;
            RandomNumberEndRange = 6;
        }
        else if (ConstantData.NumberGenerationRange == "0-10")
        {
            RandomNumberStartRange = 0;
            RandomNumberEndRange = 11;
        }
        else if (ConstantData.NumberGenerationRange == "0-20")
        {
            RandomNumberStartRange = 0;
            RandomNumberEndRange = 21;
        }
        // GameplayBg and Lion are found under the parent, not under this object; OnClose hides
        // both of them.
        GameplayBg = transform.parent.Find("GameplayBg").gameObject;
        gameObject.SetActive(true);
        ReplayBtn = transform.Find("GamePlayClose/ReplayButton").gameObject;
        ReplayBtn.SetActive(false);
        NxtBtn = transform.Find("GamePlayClose/NextButton").gameObject;
        closeBtn = transform.Find("GamePlayClose/Slider").gameObject;
        Lion = transform.parent.Find("LionSpine_GamePLay").gameObject;
        Lion.SetActive(true);
        // MainPanel holds the board and the option pieces. It is destroyed and respawned for every
        // new question and for each replay, so LoadData repeats its lookups every time.
        MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Sub_Exam/SubExam_MainPanel", false);
        MainPanel.transform.SetParent(gameObject.transform);
        MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        MainPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
        // LoadData must run after MainPanel is parented, because every Find in it starts from
        // MainPanel.
        StartCoroutine("LoadData");
    }
    /// <summary>
    /// Sets up one question: it caches panel parts, draws the numbers and then unlocks input. On
    /// the first load, input stays locked until the spoken mode prompt's wait has passed. On later
    /// loads, input unlocks after 1.5 seconds.
    /// </summary>
    IEnumerator LoadData()
    {
        // Idle prompt every 13 seconds. Picking a piece cancels it and releasing restarts it, so
        // it only fires while nothing is held.
        InvokeRepeating("ShowAlphabets", 13.0f, 13.0f);
        ResultRing = MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/MatchPart/ResultRing").gameObject;
        Singleton<InputController>.Instance.DisableInput();
        StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(1f));
        closeBtn.SetActive(true);
        ObjectPanel = MainPanel.transform.Find("MainBoard/ObjectPanel");
        MatchObject = MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/MatchPart").gameObject;
        // Must come after the MatchObject and ObjectPanel lookups above, because
        // BottomPanelDisplay writes into both.
        RandomSeedGenration();
        ButterflyAnim();
        yield return new WaitForSeconds(1.5f);
        if (!IsGameLoadFirst)
        {
            IsGameLoadFirst = true;
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0.0f));
            // The float returned by ModeName becomes the wait, so input is enabled only after it
            // has elapsed.
            yield return new WaitForSeconds(Singleton<LetterSounds>.Instance.ModeName("FindTheAnswer", 0.0f));
            Singleton<InputController>.Instance.EnableInput();
        }
        else
        {
            Singleton<InputController>.Instance.EnableInput();
        }
        // Pulses the answer slot every 4 seconds until OnComplete or OnReplayMode cancels it.
        InvokeRepeating("QuestionAnimRandom", 4f, 4f);
    }
    void ButterflyAnim()
    {
        ButterFly = (GameObject)Instantiate(Resources.Load("Prefabs/butterfly_parent"));
        ButterFly.transform.SetParent(MainPanel.transform.Find("MainBoard").transform);
        ButterFly.name = "Butterfly";
        ButterFly.GetComponent<ButterflyAnim>().GamePlayButterFly();
    }
    /// <summary>
    /// Turning the ring off and on restarts whatever it plays on enable; the slot text's animator
    /// then gets the Question trigger.
    /// </summary>
    void QuestionAnimRandom()
    {
        if (ResultRing != null)
        {
            ResultRing.SetActive(false);
            ResultRing.SetActive(true);
        }
        MatchObject.transform.Find("Parent_Text/Text").GetComponent<Animator>().SetTrigger("Question");
    }
    /// <summary>
    /// Draws the question and its options, then starts BottomPanelDisplay. The upper bound grows
    /// with SubExamNumberCompletionCount in steps of 10. For example, under "0-20" a count of 25
    /// gives an end of 13, so the first number is 1 to 12. Zero becomes a possible lower bound only
    /// after more than three correct answers, and only until a zero has appeared.
    /// </summary>
    void RandomSeedGenration()
    {
        if (ConstantData.NumberGenerationRange == "0-20")
        {
            if (ZeroCount > 3 && !IsZeroGenerated)
            {
                RandomNumberStartRange = 0;
            }
            else
            {
                RandomNumberStartRange = 1;
            }
            // Tiers for "0-20": with fewer than 10 correct answers the numbers go up to 5, then up
            // to 8, 12 and 15, and up to 20 from 40 correct answers onward.
            if (SubExamNumberCompletionCount < 10)
            {
                RandomNumberEndRange = 6;
            }
            else if (SubExamNumberCompletionCount >= 10 && SubExamNumberCompletionCount < 20)
            {
                RandomNumberEndRange = 9;
            }
            else if (SubExamNumberCompletionCount >= 20 && SubExamNumberCompletionCount < 30)
            {
                RandomNumberEndRange = 13;
            }
            else if (SubExamNumberCompletionCount >= 30 && SubExamNumberCompletionCount < 40)
            {
                RandomNumberEndRange = 16;
            }
            else if (SubExamNumberCompletionCount >= 40)
            {
                RandomNumberEndRange = 21;
            }
        }
        else if (ConstantData.NumberGenerationRange == "0-10")
        {
            if (ZeroCount > 3 && !IsZeroGenerated)
            {
                RandomNumberStartRange = 0;
            }
            else
            {
                RandomNumberStartRange = 1;
            }
            // "0-10" has two tiers: numbers up to 5, then up to 10 from 10 correct answers.
            if (SubExamNumberCompletionCount < 10)
            {
                RandomNumberEndRange = 6;
            }
            else if (SubExamNumberCompletionCount >= 10)
            {
                RandomNumberEndRange = 11;
            }
        }
        else if (ConstantData.NumberGenerationRange == "0-5")
        {
            if (ZeroCount > 3 && !IsZeroGenerated)
            {
                RandomNumberStartRange = 0;
            }
            else
            {
                RandomNumberStartRange = 1;
            }
            RandomNumberEndRange = 6;
        }
        // On replay the previous numbers and options are kept and only the panel is redrawn.
        if (!IsReplay)
        {
            // The first draw starts at 1 whatever the lower bound is, so zero can only come up as
            // the second number.
            First_Random_Number = UnityEngine.Random.Range(1, RandomNumberEndRange);
            if (First_Random_Number == 0)
            {
                RandomNumberStartRange = 1;
                First_Random_Number = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange);
            }
            SecondNumberCandidate = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange);
            // When the candidate exceeds the first number, it is replaced by a draw below
            // First_Random_Number - 1, which keeps the difference non-negative. For example, a
            // first number of 4, a candidate of 5 and a start of 1 give Range(1, 3), so 1 or 2,
            // and Result is 3 or 2.
            Second_Random_number = (SecondNumberCandidate > First_Random_Number) ? UnityEngine.Random.Range(RandomNumberStartRange, First_Random_Number - 1) : SecondNumberCandidate;
            Result = First_Random_Number - Second_Random_number;
            RandomNumberOption.Clear();
            RandomNumberOption.Add(Result);
            // Adds distinct distractors until there are three values. The loop ends because every
            // range set above holds at least five values, so at least two values other than Result
            // always exist.
            while (RandomNumberOption.Count < 3)
            {
                var r = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange);
                if (!(RandomNumberOption.Contains(r)))
                {
                    RandomNumberOption.Add(r);
                }
            }
        }
        // Also reached on replay, where the kept numbers are checked again.
        if (First_Random_Number == 0 || Second_Random_number == 0)
        {
            IsZeroGenerated = true;
        }
        StartCoroutine(BottomPanelDisplay());
    }
    /// <summary>
    /// Reveals the equation piece by piece with short fades, writes the options, and pops each
    /// option in 0.2 seconds apart. Until the player has answered correctly once (the
    /// SubtractionExamHelp key), the options keep a fixed order and a hand hint shows the answer.
    /// </summary>
    IEnumerator BottomPanelDisplay()
    {
        yield return new WaitForSeconds(0.2f);
        MatchObject.transform.Find("Parent_Text").GetComponent<Image>().DOFade(1.0f, 1f);
        yield return new WaitForSeconds(0.12f);
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/NumberPart_1/Text").GetComponent<Text>().text = First_Random_Number.ToString();
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/NumberPart_2/Text").GetComponent<Text>().text = Second_Random_number.ToString();
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/NumberPart_1/Text").GetComponent<Text>().DOFade(1.0f, 1f);
        yield return new WaitForSeconds(0.12f);
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/MinusImage/Text").GetComponent<Text>().DOFade(1.0f, 1f);
        yield return new WaitForSeconds(0.12f);
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/NumberPart_2/Text").GetComponent<Text>().DOFade(1.0f, 1f);
        yield return new WaitForSeconds(0.12f);
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/EqualsImage/Text").GetComponent<Text>().DOFade(1.0f, 1f);
        yield return new WaitForSeconds(0.2f);
        MatchObject.transform.Find("Parent_Text/Text").GetComponent<Text>().DOFade(1.0f, 1f);
        yield return new WaitForSeconds(0.2f);
        if (PlayerPrefs.GetInt("SubtractionExamHelp", 0) != 0)
        {
            // Fisher-Yates shuffle of the three options, so the answer's position varies once help
            // mode is off.
            for (int i = RandomNumberOption.Count - 1; i > 0; i--)
            {
                var j = UnityEngine.Random.Range(0, i + 1);
                var key = RandomNumberOption[i];
                RandomNumberOption[i] = RandomNumberOption[j];
                RandomNumberOption[j] = key;
            }
            for (int i = 0; i < RandomNumberOption.Count; i++)
            {
                ObjectPanel.Find("Option_" + (i + 1) + "/Option_" + (i + 1) + "/Text").GetComponent<Text>().text = RandomNumberOption[i].ToString();
            }
        }
        else
        {
            // Fixed layout for help mode: index 0 is Result, so the answer always sits on
            // Option_2, and the hand hint below shows that same value.
            ObjectPanel.Find("Option_1/Option_1/Text").GetComponent<Text>().text = RandomNumberOption[1].ToString();
            ObjectPanel.Find("Option_2/Option_2/Text").GetComponent<Text>().text = RandomNumberOption[0].ToString();
            ObjectPanel.Find("Option_3/Option_3/Text").GetComponent<Text>().text = RandomNumberOption[2].ToString();
        }
        // Each option's first child is the visible piece; it is activated here before the option
        // gets its intro trigger.
        foreach (Transform child in ObjectPanel)
        {
            child.GetChild(0).gameObject.SetActive(true);
            child.GetComponent<Animator>().SetTrigger("Intro-HighLight");
            StartCoroutine(PlayClip(ObjectPopSound));
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.12f);
        if (PlayerPrefs.GetInt("SubtractionExamHelp", 0) == 0)
        {
            HelpObject = Instantiate(Resources.Load("Prefabs/Hand_ClickParent", typeof(GameObject)) as GameObject);
            HelpObject.transform.SetParent(ObjectPanel.transform.parent);
            HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(23, -133);
            HelpObject.GetComponent<RectTransform>().localScale = Vector3.one;
            HelpObject.transform.Find("hand_click/shape/Text").gameObject.SetActive(true);
            // RandomNumberOption[0] is Result, so the hint always shows the correct answer.
            HelpObject.transform.Find("hand_click/shape/Text").GetComponent<Text>().text = RandomNumberOption[0].ToString();
            HelpObject.transform.Find("hand_click/shape").GetComponent<Image>().sprite = Resources.Load("Texture/Help/orange-button", typeof(Sprite)) as Sprite;
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().enabled = true;
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().SetTrigger("AddExamHelp");
        }
    }
    #endregion
    #region GameFunction
    // Update is called once per frame
    void Update()
    {
        // Handles touch input only. A drag starts on Began only when no finger is tracked, and
        // Moved is forwarded only for the tracked finger. Ended and Canceled are forwarded for
        // every finger, and OnTouchEnd ignores fingers it does not track. Nothing is forwarded
        // while InputController.canInput is false.
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began && targetFingerId == -1)
                {
                    if (InputController.canInput)
                    {
                        OnTouchStart(touch.position, touch.fingerId);
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if (InputController.canInput && touch.fingerId == targetFingerId)
                    {
                        OnTouchDrag(touch.position, touch.fingerId);
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    if (InputController.canInput)
                    {
                        OnTouchEnd(touch.fingerId);
                    }
                }
            }
        }
    }
    void OnTouchStart(Vector3 position, int fingerid)
    {
        // Converts the touch to world space; a ray with a zero direction then works as a point hit
        // test on 2D colliders.
        Vector2 touchPos = Camera.main.ScreenToWorldPoint(position);
        RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
        if (hit.collider != null)
        {
            ismousepress = true;
            // ReturnClickedObjects returns a piece only for Option colliders. Tapping the equation
            // speaks that part and returns null, so no drag starts.
            SelectedTouchPiece = ReturnClickedObjects(hit, position, fingerid);
            if (SelectedTouchPiece != null)
            {
                Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = true;
                string Number = SelectedTouchPiece.transform.Find("Text").GetComponent<Text>().text;
                PlayObjectSound(Number);
                StartCoroutine(PlayClip(ObjectPickSound, 0.1f));
                // Saved before any drag so a wrong drop can put the piece back exactly.
                oldposition = SelectedTouchPiece.transform.position;
            }
        }
    }
    /// <summary>
    /// Maps a displayed text to the name of its spoken clip for 0 to 20 and for the minus and
    /// equals signs; any other text plays nothing.
    /// </summary>
    void PlayObjectSound(string number)
    {
        switch (number)
        {
            case "0":
                Singleton<LetterSounds>.Instance.LetterIs("Zero", 0.0f);
                break;
            case "1":
                Singleton<LetterSounds>.Instance.LetterIs("One", 0.0f);
                break;
            case "2":
                Singleton<LetterSounds>.Instance.LetterIs("Two", 0.0f);
                break;
            case "3":
                Singleton<LetterSounds>.Instance.LetterIs("Three", 0.0f);
                break;
            case "4":
                Singleton<LetterSounds>.Instance.LetterIs("Four", 0.0f);
                break;
            case "5":
                Singleton<LetterSounds>.Instance.LetterIs("Five", 0.0f);
                break;
            case "6":
                Singleton<LetterSounds>.Instance.LetterIs("Six", 0.0f);
                break;
            case "7":
                Singleton<LetterSounds>.Instance.LetterIs("Seven", 0.0f);
                break;
            case "8":
                Singleton<LetterSounds>.Instance.LetterIs("Eight", 0.0f);
                break;
            case "9":
                Singleton<LetterSounds>.Instance.LetterIs("Nine", 0.0f);
                break;
            case "10":
                Singleton<LetterSounds>.Instance.LetterIs("Ten", 0.0f);
                break;
            case "11":
                Singleton<LetterSounds>.Instance.LetterIs("Eleven", 0.0f);
                break;
            case "12":
                Singleton<LetterSounds>.Instance.LetterIs("Twelve", 0.0f);
                break;
            case "13":
                Singleton<LetterSounds>.Instance.LetterIs("Thirteen", 0.0f);
                break;
            case "14":
                Singleton<LetterSounds>.Instance.LetterIs("Fourteen", 0.0f);
                break;
            case "15":
                Singleton<LetterSounds>.Instance.LetterIs("Fifteen", 0.0f);
                break;
            case "16":
                Singleton<LetterSounds>.Instance.LetterIs("Sixteen", 0.0f);
                break;
            case "17":
                Singleton<LetterSounds>.Instance.LetterIs("Seventeen", 0.0f);
                break;
            case "18":
                Singleton<LetterSounds>.Instance.LetterIs("Eighteen", 0.0f);
                break;
            case "19":
                Singleton<LetterSounds>.Instance.LetterIs("Nineteen", 0.0f);
                break;
            case "20":
                Singleton<LetterSounds>.Instance.LetterIs("Twenty", 0.0f);
                break;
            case "-":
                Singleton<LetterSounds>.Instance.LetterIs("Minus", 0.0f);
                break;
            case "=":
                Singleton<LetterSounds>.Instance.LetterIs("equal", 0.0f);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Decides what a touch hit. Equation text under NumbersSubtraction_Panel is spoken and input
    /// pauses for 0.5 seconds. An Option collider becomes the dragged piece and claims the finger.
    /// Any other hit returns null.
    /// </summary>
    GameObject ReturnClickedObjects(RaycastHit2D hit, Vector3 _touch, int fingerId)
    {
        GameObject target = null;
        SelectedTouchPiece = null;
        if (hit.collider != null && hit.collider.name == "Text" && hit.collider.transform.parent.parent.name.Contains("NumbersSubtraction_Panel"))
        {
            Singleton<InputController>.Instance.DisableInputForDelay(0.5f);
            PlayObjectSound(hit.collider.GetComponent<Text>().text);
        }
        if (hit.collider != null && hit.collider.name.Contains("Option"))
        {
            if (HelpObject != null)
            {
                Destroy(HelpObject);
            }
            // Stops the idle prompt while a piece is held; OnTouchEnd or OnWrongMatch restarts it.
            CancelInvoke("ShowAlphabets");
            CloseSlider.GetComponent<GraphicRaycaster>().enabled = false;
            IsObjectMatch = false;
            // Claiming the finger here blocks further Began touches in Update until this finger is
            // released.
            targetFingerId = fingerId;
            target = hit.collider.gameObject;
            ismousepress = true;
            // Raises the piece's canvas to order 7 so it draws above the board while dragged;
            // OnTouchEnd sets it back to 3.
            target.GetComponentInParent<Canvas>().overrideSorting = true;
            target.GetComponentInParent<Canvas>().sortingOrder = 7;
            Toy_Trail = ParticleSpawner.ParticlePool.Spawn("toy_trail");
            Toy_Trail.SetParent(target.transform);
            Toy_Trail.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            Toy_Trail.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        return target;
    }
    /// <summary>
    /// Keeps the piece under the tracked finger. Assigning a Vector2 sets z to 0.
    /// </summary>
    void OnTouchDrag(Vector3 position, int fingerid)
    {
        Vector2 touchPos;
        if (SelectedTouchPiece != null && targetFingerId == fingerid)
        {
            touchPos = Camera.main.ScreenToWorldPoint(position);
            SelectedTouchPiece.transform.position = new Vector2(touchPos.x, touchPos.y);
        }
    }
    /// <summary>
    /// Releases the drag and judges the drop. A piece within 2 world units of the answer slot is
    /// checked against Result by its text. A match starts OnComplete; a mismatch counts a retry and
    /// snaps the piece back. A drop farther away also snaps back, but without a retry or the lion's
    /// wrong animation.
    /// </summary>
    void OnTouchEnd(int fingerid)
    {
        if (InputController.canInput && targetFingerId == fingerid)
        {
            Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
            targetFingerId = -1;
            ismousepress = false;
            CloseSlider.GetComponent<GraphicRaycaster>().enabled = true;
            if (SelectedTouchPiece != null)
            {
                // Restarted before the outcome is known; on a correct drop, OnComplete's first
                // step cancels it again.
                InvokeRepeating("ShowAlphabets", 13.0f, 13.0f);
                if (Toy_Trail.gameObject != null)
                {
                    Destroy(Toy_Trail.gameObject);
                }
                if (ButterFly != null)
                {
                    ButterFly.GetComponent<ButterflyAnim>().StartCoroutine("setVal");
                }
                // Locks input for as long as the 0.5 second punch that follows a wrong drop lasts.
                Singleton<InputController>.Instance.DisableInputForDelay(0.5f);
                SelectedTouchPiece.GetComponentInParent<Canvas>().overrideSorting = false;
                SelectedTouchPiece.GetComponentInParent<Canvas>().sortingOrder = 3;
                float dist = Vector2.Distance(SelectedTouchPiece.transform.position, MatchObject.transform.position);
                if (dist < 2)
                {
                    // Compared as text, so a Result of 5 matches a piece showing "5".
                    if (Result.ToString() == SelectedTouchPiece.transform.Find("Text").GetComponent<Text>().text)
                    {
                        // Ends help mode for all later questions: options are shuffled and no hand
                        // hint is spawned.
                        PlayerPrefs.SetInt("SubtractionExamHelp", 1);
                        StartCoroutine(PlayClip(RightMatchSound));
                        StartCoroutine("OnComplete");
                        IsObjectMatch = true;
                        // Disables the equation colliders so tapping the board no longer speaks
                        // during the completion sequence.
                        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/NumberPart_1/Text").GetComponent<BoxCollider2D>().enabled = false;
                        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/MinusImage/Text").GetComponent<BoxCollider2D>().enabled = false;
                        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/NumberPart_2/Text").GetComponent<BoxCollider2D>().enabled = false;
                        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel/EqualsImage/Text").GetComponent<BoxCollider2D>().enabled = false;
                    }
                    else
                    {
                        Singleton<LionSpine_GamePlay>.Instance.WrongAnimationCall();
                        StartCoroutine(PlayClip(WrongMatchSound, 0.1f));
                        SelectedTouchPiece.transform.position = oldposition;
                        SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1f);
                        SelectedTouchPiece.GetComponentInParent<Animator>().enabled = true;
                        SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");
                        RetryCount++;
                        // Clearing the selection ends this drag and makes a later OnWrongMatch do
                        // nothing.
                        SelectedTouchPiece = null;
                    }
                }
                else
                {
                    StartCoroutine(PlayClip(WrongMatchSound));
                    SelectedTouchPiece.transform.position = oldposition;
                    SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1f);
                    SelectedTouchPiece.GetComponentInParent<Animator>().enabled = true;
                    SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");
                    SelectedTouchPiece = null;
                }
            }
        }
    }
    #endregion
    #region OnComplete SelectedPieceAnimation Randomfunctioncall.
    /// <summary>
    /// Runs the correct-answer sequence. It records the equation with its retry count, moves the
    /// piece into the answer slot and fades it, replaces the slot text with Result, and shrinks the
    /// options. It then plays sounds and particles and starts OnCompleteCountAnim.
    /// </summary>
    IEnumerator OnComplete()
    {
        CancelInvoke("ShowAlphabets");
        // Feeds the zero rule in RandomSeedGenration: from the fifth question after four correct
        // answers, zero may be drawn.
        ZeroCount++;
        // For 7 and 3 this builds "7 - 3 = 4", which is saved under "Subtracting Quiz" with the
        // retry count before the count is reset.
        string Equation = First_Random_Number + " - " + Second_Random_number + " = " + Result;
        Singleton<GameDataManager>.Instance.SaveDataToXml(Equation, "Subtracting Quiz", RetryCount, "Sub");
        RetryCount = 0;
        CancelInvoke("QuestionAnimRandom");
        Rabbit_Gameplay.instance.OnRightMatch();
        Singleton<LionSpine_GamePlay>.Instance.HappyJump();
        // Reparenting to MatchObject, and then zeroing the anchored position, centres the piece in
        // the slot before it fades to 0.1 alpha and is hidden.
        SelectedTouchPiece.transform.SetParent(MatchObject.transform);
        SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
        SelectedTouchPiece.transform.DOPunchScale(new Vector2(0.3f, 0.3f), 0.2f, 3, 0.2f).OnComplete(() =>
        {
            SelectedTouchPiece.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
            SelectedTouchPiece.transform.Find("Text").transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
            SelectedTouchPiece.GetComponent<Image>().DOColor(new Color(1.0f, 1.0f, 1.0f, 0.1f), 0.3f).OnComplete(() =>
            {
                SelectedTouchPiece.SetActive(false);
            });
        });
        SelectedTouchPiece.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        SelectedTouchPiece.GetComponent<BoxCollider2D>().enabled = false;
        // The static completion count grows here; it is written to PlayerPrefs on close or pause.
        SubExamNumberCompletionCount++;
        SelectedTouchPiece.GetComponent<Canvas>().sortingOrder = 2;
        Transform Back_effect = ParticleSpawner.ParticlePool.Spawn("font_back_effect");
        Back_effect.SetParent(SelectedTouchPiece.transform.parent);
        Back_effect.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        Back_effect.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return new WaitForSeconds(0.3f);
        // The slot text now shows Result itself, so the fading piece is no longer needed there.
        MatchObject.transform.Find("Parent_Text/Text").GetComponent<Text>().text = Result.ToString();
        if (ObjectPanel != null)
        {
            foreach (Transform child in ObjectPanel.transform)
            {
                // Each option holds a child with the option's own name, and shrinking that child
                // to zero hides the piece.
                child.Find(child.name).DOScale(new Vector3(0.0f, 0.0f, 0.0f), 0.2f);
            }
        }
        MatchObject.transform.Find("Parent_Text").GetComponent<Image>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(PlayClip(audienceSound));
        yield return new WaitForSeconds(0.45f);
        StartCoroutine(PlayClip(BoardParticleSound));
        Transform board_particles = ParticleSpawner.ParticlePool.Spawn("board_particles");
        board_particles.SetParent(MainPanel.transform.Find("MainBoard").transform);
        board_particles.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        board_particles.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.47f, 1.0f);
        // Moves the board content down to y -72 while the board particles play.
        MainPanel.transform.Find("MainBoard/MainBoardContent").GetComponent<RectTransform>().DOAnchorPos(new Vector2(0, -72), 0.4f, false);
        yield return new WaitForSeconds(0.45f);
        StartCoroutine("OnCompleteCountAnim");
    }
    /// <summary>
    /// Shakes each equation part in turn and speaks it, 0.85 seconds apart, so the solved equation
    /// is read aloud. It then plays the lion's whistle, confetti and music, starts the looping
    /// wave, and raises the Next button.
    /// </summary>
    IEnumerator OnCompleteCountAnim()
    {
        yield return new WaitForSeconds(0.2f);
        foreach (Transform child in MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel").transform)
        {
            Transform NumberObject = child.GetChild(0).transform;
            NumberObject.GetComponent<Animator>().enabled = true;
            NumberObject.GetComponent<Animator>().SetTrigger("Intro_Shake_Break");
            // Some parts keep their text one level deeper. Either way the text goes through
            // PlayObjectSound, which also covers "-" and "=".
            if (NumberObject.name == "Text")
            {
                PlayObjectSound(NumberObject.GetComponent<Text>().text);
            }
            else
            {
                PlayObjectSound(NumberObject.GetChild(0).GetComponent<Text>().text);
            }
            yield return new WaitForSeconds(0.850f);
            NumberObject.GetComponent<Animator>().enabled = false;
        }
        Singleton<LionSpine_GamePlay>.Instance.LionWhistle();
        Confitti = ParticleSpawner.ParticlePool.Spawn("confetti_numbers");
        Confitti.SetParent(transform);
        Confitti.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(0.0f, 340.0f);
        Confitti.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.47f, 1.0f);
        StartCoroutine(Singleton<BgmusicChange>.Instance.TaskComplete23());
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("OncompleteWave");
        yield return new WaitForSeconds(1.0f);
        // Raises the Next button to local y -265; OnNextButtonClick and OnReplayMode send it back
        // to -610.
        NxtBtn.transform.DOLocalMoveY(-305 + 40, 0.45f, true).OnComplete(() =>
        {
            NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");
        });
    }
    /// <summary>
    /// Plays CompleteAnim across the equation parts 0.18 seconds apart, then restarts itself by
    /// name after a second. It loops until OnNext or OnReplayMode stops it by the same name.
    /// </summary>
    IEnumerator OncompleteWave()
    {
        foreach (Transform child in MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersSubtraction_Panel").transform)
        {
            Transform NumberObject = child.GetChild(0).transform;
            NumberObject.GetComponent<Animator>().enabled = true;
            NumberObject.GetComponent<Animator>().SetTrigger("CompleteAnim");
            yield return new WaitForSeconds(0.18f);
        }
        yield return new WaitForSeconds(1.0f);
        StartCoroutine("OncompleteWave");
    }
    /// <summary>
    /// Entry point for the Next button, ignored while input is locked. It stops the celebration and
    /// hands off to OnNextButtonClick.
    /// </summary>
    public void OnNext()
    {
        if (InputController.canInput)
        {
            Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
            CancelInvoke("ShowAlphabets");
            if (Confitti != null)
            {
                Destroy(Confitti.gameObject);
            }
            Singleton<LionSpine_GamePlay>.Instance.Idle();
            StartCoroutine("OnNextButtonClick");
            StopCoroutine("OncompleteWave");
        }
    }
    /// <summary>
    /// Advances after a question or a reward screen. It increments MotivatedScreenCount and
    /// destroys the first reward screen found in the else-if chain, as well as the board. It then
    /// shows GoodJob at counts 3, 11 and 19, stickers at 7, a gift box at 15 and stamps at 23. Any
    /// other count brings in a new board from x 1873 and calls LoadData once the board has slid in.
    /// </summary>
    IEnumerator OnNextButtonClick()
    {
        closeBtn.SetActive(false);
        IsReplay = false;
        MotivatedScreenCount++;
        Singleton<AudioManager>.Instance.PlayButtonClickSound();
        if (GoodJob != null)
        {
            StartCoroutine(RabbitRunning.instance.RabbitMoveAfterGoodJOb());
            Destroy(GoodJob);
        }
        else if (StampCollection != null)
        {
            Destroy(StampCollection);
            // The press after the stamp screen raises the count to 24, and it is reset to 0 here,
            // so that press falls through to the new-question branch and the cycle restarts.
            MotivatedScreenCount = 0;
        }
        else if (GiftCollect != null)
        {
            Destroy(GiftCollect);
        }
        else if (StickerCollection != null)
        {
            RabbitRunning.instance.HideRabbit();
            Destroy(StickerCollection);
        }
        if (MainPanel != null)
        {
            Destroy(MainPanel);
        }
        NxtBtn.transform.DOLocalMoveY(-610, 0.2f, true).SetEase(Ease.Linear);
        // GoodJob gets no board of its own; the next OnNext destroys GoodJob and loads a question.
        if (MotivatedScreenCount == 3 || MotivatedScreenCount == 11 || MotivatedScreenCount == 19)
        {
            Singleton<InputController>.Instance.DisableInputForDelay(3.5f);
            GoodJob = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GoodJob", false);
            GoodJob.transform.SetParent(transform);
            GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92f, 0, 0);
            GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;
            ReplayBtn.SetActive(false);
        }
        else if (MotivatedScreenCount == 23)
        {
            Singleton<InputController>.Instance.DisableInputForDelay(4.0f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            yield return new WaitForSeconds(0.25f);
            StampCollection = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/StampCollect/StampCollection", false);
            StampCollection.transform.SetParent(transform);
            StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
            StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            // Only the stamp screen brings the rabbit and the lion's prompt back when its slide
            // ends.
            StampCollection.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() =>
            {
                StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(0.0f));
                StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0.0f));
            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            ReplayBtn.SetActive(false);
        }
        else if (MotivatedScreenCount == 15)
        {
            Singleton<InputController>.Instance.DisableInputForDelay(3.9f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            yield return new WaitForSeconds(0.25f);
            ConstantData.isGiftBoxPressed = false;
            GiftCollect = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GiftBox", false);
            GiftCollect.transform.SetParent(transform);
            GiftCollect.GetComponent<RectTransform>().localScale = Vector3.one;
            GiftCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            GiftCollect.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() =>
            {
            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
        }
        else if (MotivatedScreenCount == 7)
        {
            Singleton<InputController>.Instance.DisableInputForDelay(4.2f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            yield return new WaitForSeconds(0.25f);
            StickerCollection = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/CollectSticker", false);
            StickerCollection.transform.SetParent(transform);
            StickerCollection.GetComponent<RectTransform>().localScale = Vector3.one;
            StickerCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            ReplayBtn.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            StickerCollection.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() =>
            {
            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
        }
        else
        {
            Singleton<InputController>.Instance.DisableInputForDelay(4f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            StartCoroutine(Singleton<BgmusicChange>.Instance.StartPlayAgain());
            yield return new WaitForSeconds(0.25f);
            // Spawned off-screen at x 1873, then slid to 0 over 2.5 seconds.
            MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Sub_Exam/SubExam_MainPanel", false);
            MainPanel.transform.SetParent(gameObject.transform);
            MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
            MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            MainPanel.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear);
            GameplayBg.GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            // LoadData starts just before the 2.5 second slide ends, so its lookups find the new
            // panel.
            yield return new WaitForSeconds(2.45f);
            StartCoroutine("LoadData");
        }
    }
    #endregion
    #region onClose & OnReplay & OnWrongMatch
    /// <summary>
    /// Public coroutine, so callers must start it with StartCoroutine. It saves the completion
    /// count to PlayerPrefs and resets the static count to 0 so the next Start reloads it. It stops
    /// the running sequences and hides the background and lion after 0.7 seconds.
    /// MotivatedScreenCount is reset only if a stamp screen is open.
    /// </summary>
    public IEnumerator OnClose()
    {
        CancelInvoke("ShowAlphabets");
        StopCoroutine("OnNextButtonClick");
        PlayerPrefs.SetInt("SubExamNumberCompletionCount", SubExamNumberCompletionCount);
        SubExamNumberCompletionCount = 0;
        StopCoroutine("OnComplete");
        yield return new WaitForSeconds(0.4f);
        if (StampCollection != null)
        {
            Destroy(StampCollection);
            MotivatedScreenCount = 0;
        }
        Singleton<LionSpine_GamePlay>.Instance.Idle();
        Singleton<InputController>.Instance.DisableInputForDelay(2.2f);
        yield return new WaitForSeconds(0.3f);
        GameplayBg.SetActive(false);
        Lion.SetActive(false);
        if (Confitti != null)
        {
            Destroy(Confitti.gameObject);
        }
        // Marks the intro as played so a later LoadData on this instance skips the spoken prompt.
        IsGameLoadFirst = true;
    }
    /// <summary>
    /// Clears the confetti and rebuilds the current question through OnReplayMode.
    /// </summary>
    public void OnReplay()
    {
        if (Confitti != null)
        {
            Destroy(Confitti.gameObject);
        }
        StartCoroutine(OnReplayMode());
    }
    /// <summary>
    /// Cancels both repeating calls and the celebration coroutines by name. It sets IsReplay so
    /// RandomSeedGenration keeps the same numbers, then spawns a fresh MainPanel at the centre and
    /// runs LoadData half a second later.
    /// </summary>
    IEnumerator OnReplayMode()
    {
        Singleton<AudioManager>.Instance.PlayButtonClickSound();
        IsReplay = true;
        CancelInvoke("ShowAlphabets");
        CancelInvoke("QuestionAnimRandom");
        StopCoroutine("OnComplete");
        StopCoroutine("OnCompleteCountAnim");
        StopCoroutine("OncompleteWave");
        ReplayBtn.SetActive(false);
        if (MainPanel != null)
        {
            Destroy(MainPanel);
        }
        NxtBtn.transform.DOLocalMoveY(-610, 0.2f, true).SetEase(Ease.Linear);
        StartCoroutine(Singleton<BgmusicChange>.Instance.StartPlayAgain());
        Singleton<LionSpine_GamePlay>.Instance.Idle();
        // Unlike the Next path, the board is placed at the centre at once instead of sliding in.
        MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Sub_Exam/SubExam_MainPanel", true);
        MainPanel.transform.SetParent(gameObject.transform);
        MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        MainPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("LoadData");
    }
    /// <summary>
    /// Target of the 13 second InvokeRepeating calls; starts the lion's motivation prompt.
    /// </summary>
    void ShowAlphabets()
    {
        StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabatsforMotivation(0.0f));
    }
    /// <summary>
    /// Aborts a drag in progress as a wrong match. It puts the piece back, clears the tracked
    /// finger, and restores the close control and the idle prompt. It does nothing when no piece is
    /// held or when the held piece is already matched.
    /// </summary>
    public void OnWrongMatch()
    {
        if (!IsObjectMatch && SelectedTouchPiece != null)
        {
            Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
            Singleton<LionSpine_GamePlay>.Instance.WrongAnimationCall();
            StartCoroutine(PlayClip(WrongMatchSound, 0.1f));
            SelectedTouchPiece.transform.position = oldposition;
            SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1f);
            SelectedTouchPiece.GetComponentInParent<Animator>().enabled = true;
            SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");
            if (Toy_Trail.gameObject != null)
            {
                Destroy(Toy_Trail.gameObject);
            }
            targetFingerId = -1;
            SelectedTouchPiece = null;
            CloseSlider.GetComponent<GraphicRaycaster>().enabled = true;
            InvokeRepeating("ShowAlphabets", 13.0f, 13.0f);
        }
    }
    void OnApplicationFocus(bool IsFocus)
    {
        // On regaining focus, any drag still open is cancelled through OnWrongMatch.
        if (IsFocus)
        {
            OnWrongMatch();
        }
    }
    void OnApplicationPause(bool IsPaused)
    {
        if (IsPaused)
        {
            // Stores the completion count before the app is paused, then cancels any open drag.
            PlayerPrefs.SetInt("SubExamNumberCompletionCount", SubExamNumberCompletionCount);
            OnWrongMatch();
        }
    }
    #endregion
    #region Gameplaysound Functions
    /// <summary>
    /// Plays a clip once on this object's AudioSource if sound is enabled, after the optional
    /// delay. A delay of 0 plays the clip in the same frame the coroutine starts.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0.0f)
    {
        if (Singleton<AudioManager>.Instance.isSoundEnabled)
        {
            if (Delay != 0.0f)
            {
                yield return new WaitForSeconds(Delay);
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
        }
    }
    #endregion
}
