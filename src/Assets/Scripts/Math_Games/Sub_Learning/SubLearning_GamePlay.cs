/*
 * Runs one subtraction round after another. Each round picks a first number and a smaller second
 * number, shows that many picture objects with the subtracted ones disabled, and offers three
 * numbers to drag onto the answer slot. A round starts from Start or OnNext and runs through
 * LoadData, OnRandomGeneration, OnDisplayObject, BottomPanelDisplay and OnHideSubtractedObject.
 * Touches then go through Update, OnTouchStart, OnTouchDrag and OnTouchEnd. A correct drop runs
 * OnComplete, the counting and wave animations, and raises the Next button. MainPanel,
 * Sublearning_Panel, both numbers, Result and SelectedTouchPiece are shared by these steps and
 * rebuilt each round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System.Linq;
using DG.Tweening.Plugins;
using DG.Tweening.Core.Enums;

/// <summary>
/// Several coroutines here are started and stopped by their string names, so renaming one of them
/// silently breaks the matching StopCoroutine calls.
/// </summary>
public class SubLearning_GamePlay : Singleton<SubLearning_GamePlay>
{
    /// <summary>
    /// The upper bound is exclusive, because UnityEngine.Random.Range with ints never returns its
    /// max, so 6 allows values up to 5. Both bounds are static and carry over to any later instance
    /// of this class.
    /// </summary>
    private static int RandomNumberEndRange = 1;
    private static int RandomNumberStartRange = 1;
    /// <summary>
    /// Holds the three answer choices. Index 0 is the correct Result until BottomPanelDisplay
    /// shuffles the list, and a replay reuses the list unchanged.
    /// </summary>
    private List<int> RandomNumberOption;
    private GameObject NxtBtn;
    private GameObject ReplayBtn;
    private GameObject closeBtn;
    /// <summary>
    /// Looked up as ImageIndexList[first number - 1].ImageName[image number - 1] to get the name
    /// spoken for the current picture set.
    /// </summary>
    public ImageNameScriptable ImageName;

    /// <summary>
    /// Image number from 1 to 5, drawn from the pool for the current first number; it selects both
    /// the sprite file and the layout variant.
    /// </summary>
    int randomNumberForImage = 1;
    /// <summary>
    /// Name of the current picture set; LoadData speaks it on every load after the first.
    /// </summary>
    string ObjectName = string.Empty;
    /// <summary>
    /// Its GraphicRaycaster is switched off while an option is being dragged and back on when the
    /// drag ends or is cancelled.
    /// </summary>
    public GameObject CloseSlider;
    private GameObject Sublearning_Panel, HelpObject;
    private GameObject GameplayBg, ResultRing, ButterFly, GoodJob, StampCollection, GiftCollect;
    /// <summary>
    /// Both are static. MotivatedScreenCount counts Next presses and picks the reward screens. The
    /// completion count is saved to and read from PlayerPrefs, and it widens the number range as it
    /// grows.
    /// </summary>
    private static int MotivatedScreenCount, SubLearningNumberCompletionCount; // Sub Learning Motivate Screen Count, completion count

    #region VariableDeclarations
    GameObject MainPanel, MatchObject,SelectedTouchPiece, Lion, StickerCollection;
    Transform OptionPanel, ObjectPanel, SideBoardPanel;
    /// <summary>
    /// Finger id that owns the current drag. -1 means no drag, and only then can a new touch start
    /// one.
    /// </summary>
    int targetFingerId = -1;
    /// <summary>
    /// Result is first minus second. numbercount is how many remaining objects have been tapped
    /// since the last reset.
    /// </summary>
    int Result, numbercount;
    /// <summary>
    /// RetryCount counts wrong drops onto the slot and is saved with the round. ZeroCount counts
    /// completed rounds; after more than three, a zero operand becomes possible.
    /// </summary>
    int RetryCount, ZeroCount;
    /// <summary>
    /// IsTouch blocks object taps while an option is held. IsReplay keeps the previous question.
    /// IsObjectMatch stops OnWrongMatch once a correct drop has happened. IsZeroGenerated stays
    /// true after the first zero operand. IsGameLoadFirst chooses the first-load intro audio.
    /// </summary>
    bool IsTouch, IsReplay, IsObjectMatch, IsZeroGenerated, IsGameLoadFirst;
    int First_Random_Number, Second_Random_number;
    /// <summary>
    /// One pool per first number, 20 in all, indexed by first number - 1. Each pool starts as image
    /// numbers 1 to 5, so a picture set does not repeat for a given number until all five have been
    /// used.
    /// </summary>
    List<List<int>> RandomImageGenearation= new List<List<int>>();
    #endregion

    #region Audio
    [Header("GamePlaySound :")]
    public AudioClip ObjectPopSound;
    public AudioClip ObjectPickSound, RightMatchSound, WrongMatchSound, BoardParticleSound, audienceSound;
    #endregion

    #region Particles
    /// <summary>
    /// Toy_Trail follows the dragged option and is destroyed when the drag ends. Confitti is kept
    /// in a field so Next, Replay and Close can destroy it.
    /// </summary>
    private Transform Toy_Trail, Confitti;
    #endregion

    #region Raycast
    /// <summary>
    /// World position of the option when the drag began; wrong or cancelled drops snap back here.
    /// </summary>
    Vector3 oldposition;
    bool ismousepress;
    #endregion
    /// <summary>
    /// Runs once per component. Later rounds re-enter at LoadData through OnNextButtonClick or
    /// OnReplayMode instead.
    /// </summary>
    void Start()
    {
        closeBtn = transform.Find("GamePlayClose/Slider").gameObject;

        RandomNumberOption = new List<int>();
        // Builds the 20 image pools that OnDisplayObject later removes from and refills.
        for (int imageindex = 1; imageindex <= 20; imageindex++)
        {
            var list = new List<int>();
            for (int imagenames = 1; imagenames <= 5; imagenames++)
            {
                list.Add(imagenames);
            }
            RandomImageGenearation.Add(list);
        }
        // A missing key and a stored 0 both end with a count of 0.
        if (PlayerPrefs.GetInt("SubLearningNumberCompletionCount", 0)!=0)
        {
            SubLearningNumberCompletionCount= PlayerPrefs.GetInt("SubLearningNumberCompletionCount");
        }
        else
        {
            SubLearningNumberCompletionCount = 0;
        }
        
        // Initial bounds for each setting, e.g. "0-10" gives 1 to 10. OnRandomGeneration
        // recomputes both bounds before every question, so these only matter until then.
        if (ConstantData.NumberGenerationRange == "0-5")
        {
            RandomNumberStartRange = 1;
            RandomNumberEndRange = 6;
        }
        else if (ConstantData.NumberGenerationRange == "0-10")
        {
            RandomNumberStartRange = 1;
            RandomNumberEndRange = 11;
        }
        else if (ConstantData.NumberGenerationRange == "0-20")
        {
            RandomNumberStartRange = 1;
            RandomNumberEndRange = 21;
        }
        // GameplayBg and the lion are siblings under the parent, not children, so this object must
        // sit beside them in the hierarchy.
        GameplayBg = transform.parent.Find("GameplayBg").gameObject;
        ReplayBtn = transform.Find("GamePlayClose/ReplayButton").gameObject;
        ReplayBtn.SetActive(false);
        NxtBtn = transform.Find("GamePlayClose/NextButton").gameObject;
        Lion = transform.parent.Find("LionSpine_GamePLay").gameObject;
        Lion.SetActive(true);
        // The panel holds the board, side board and slots that every later Find path expects; its
        // scale and position are reset after reparenting.
        MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Sub_Learning/SubLearning_MainPanel", false);
        MainPanel.transform.SetParent(gameObject.transform);
        MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        MainPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
        StartCoroutine("LoadData");
      
    }

    /// <summary>
    /// Called by InvokeRepeating every 13 seconds while the child is idle. Starting a drag,
    /// completing a round, Next, Replay and Close each cancel it.
    /// </summary>
    void ShowAlphabets()
    {
        StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabatsforMotivation(0f));
    }

    /// <summary>
    /// Sets up one round. It slides the side board in, looks up the panels, generates and shows the
    /// question, and enables input only once the spoken intro has had time to play.
    /// </summary>
    IEnumerator LoadData()
    {
        // Every call schedules another repeat, so OnNext and OnReplayMode cancel ShowAlphabets
        // before they lead back here.
        InvokeRepeating("ShowAlphabets", 13f, 13f);

        ResultRing = MainPanel.transform.Find("GameplayBoard/UpperPanel/Result/ResultRing").gameObject;

        // Input stays off until one of the audio branches below finishes, so no drag can start
        // before the options exist.
        Singleton<InputController>.Instance.DisableInput();
        closeBtn.SetActive(true);
        // Slides the side board to x = 375 over one second; OnComplete later moves it out to 1000.
        MainPanel.transform.Find("SideBoardPanel").transform.DOLocalMoveX(375, 1f);
        StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(1f));
        yield return new WaitForSeconds(0.5f);
        ObjectPanel = MainPanel.transform.Find("GameplayBoard/BottomPanel/ObjectPanel");
        SideBoardPanel = MainPanel.transform.Find("SideBoardPanel");
        OptionPanel = SideBoardPanel.Find("BackBg/OptionPanel");
        MatchObject = MainPanel.transform.Find("GameplayBoard/UpperPanel/Result").gameObject;
        // Moving OptionPanel up to be a direct child of SideBoardPanel is what lets OnComplete
        // find it as SideBoardPanel.Find("OptionPanel").
        OptionPanel.SetParent(SideBoardPanel);
        OptionPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        OnRandomGeneration();
        ButterflyAnim();
        yield return new WaitForSeconds(1.7f);
        // The first load waits as many seconds as ModeName returns before enabling input. Later
        // loads wait a fixed 0.2 seconds, start speaking the picture name, and enable input 0.82
        // seconds after that.
        if (!IsGameLoadFirst)
        {
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0f));
            IsGameLoadFirst = true;
            yield return new WaitForSeconds(Singleton<LetterSounds>.Instance.ModeName("SubtractionFun", 0f));
            Singleton<InputController>.Instance.EnableInput();
        }
        else {
            
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs(ObjectName, 0f));

            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0f));
            yield return new WaitForSeconds(0.82f);
            Singleton<InputController>.Instance.EnableInput();
             
        }
        // Pulses the question every 4 seconds until OnComplete or OnReplayMode cancels it.
        InvokeRepeating("QuestionAnimRandom", 4f, 4f);
    }

    void ButterflyAnim()
    {
        // A fresh butterfly is made on every load. It is parented to MainPanel, so it is destroyed
        // along with that panel.
        ButterFly = (GameObject)Instantiate(Resources.Load("Prefabs/butterfly_parent"));
        ButterFly.transform.SetParent(MainPanel.transform);
        ButterFly.name = "Butterfly";
        ButterFly.GetComponent<ButterflyAnim>().GamePlayButterFly();
    }

    /// <summary>
    /// Switching the ring off and on in the same call makes its components run their enable
    /// behaviour again, which restarts its effect each time.
    /// </summary>
    void QuestionAnimRandom()
    {
        if (ResultRing != null)
        {
            ResultRing.SetActive(false);
            ResultRing.SetActive(true);
        }
        MatchObject.transform.Find("ResultImage/Text").GetComponent<Animator>().SetTrigger("Question");
    }


    /// <summary>
    /// Chooses the number range from the setting and the completion count. Unless this is a replay,
    /// it then draws the question and the options. Finally it starts the display and writes both
    /// numbers into the board.
    /// </summary>
    void OnRandomGeneration()
    {
        
        // For "0-20" the upper limit grows every ten completions: numbers go up to 5 below 10
        // completions, then to 8, 12 and 15, and from 40 completions on up to 20.
        if (ConstantData.NumberGenerationRange == "0-20")
        {
            // Zero is allowed as the lower bound only after more than three completed rounds, and
            // only until the first zero operand has appeared.
            if(ZeroCount>3&& !IsZeroGenerated)
            {
                RandomNumberStartRange = 0;
            }
            else
            {
                RandomNumberStartRange = 1;
            }
            if (SubLearningNumberCompletionCount < 10)
            {
                RandomNumberEndRange = 6;
            }
            else if (SubLearningNumberCompletionCount >= 10 && SubLearningNumberCompletionCount < 20)
            {
                RandomNumberEndRange = 9;
            }
            else if (SubLearningNumberCompletionCount >= 20 && SubLearningNumberCompletionCount < 30)
            {
                RandomNumberEndRange = 13;
            }
            else if (SubLearningNumberCompletionCount >= 30 && SubLearningNumberCompletionCount < 40)
            {
                RandomNumberEndRange = 16;
            }
            else if (SubLearningNumberCompletionCount >= 40)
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
            // "0-10" stays at numbers up to 5 for the first ten completions, then allows up to 10.
            if (SubLearningNumberCompletionCount < 10)
            {
                RandomNumberEndRange = 6;
            }
            else if (SubLearningNumberCompletionCount >= 10)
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

        // On replay the previous numbers, Result and options are kept, so the same question is
        // shown again.
        if (!IsReplay)
        {

            // The first number is drawn from 1 up, so it is at least 1 and at most
            // RandomNumberEndRange - 1. Since that bound is never above 21, the number always fits
            // the 20 image pools.
            First_Random_Number = Random.Range(1, RandomNumberEndRange);
            if(First_Random_Number==0)
            {
                First_Random_Number = Random.Range(RandomNumberStartRange=1, RandomNumberEndRange);
            }
            // A draw above the first number is replaced by a draw below it, so the second number
            // never exceeds the first and Result is never negative. Example: first = 3 and draw =
            // 5 gives a redraw below 3, so Result is 1 or 2 (or 3 if zero is allowed). A draw of
            // exactly 3 is kept and gives Result 0.
            int range = Random.Range(RandomNumberStartRange, RandomNumberEndRange);
            Second_Random_number = range > First_Random_Number ? Random.Range(RandomNumberStartRange, First_Random_Number) : range;
            Result = First_Random_Number - Second_Random_number;

            // The options are Result plus distinct values drawn from the current bounds. The
            // bounds always span at least five values, so two more distinct values exist for the
            // loop to find. Result itself may lie outside the bounds, e.g. 0 when the lower bound
            // is 1.
            RandomNumberOption.Clear();
            RandomNumberOption.Add(Result);
            while (RandomNumberOption.Count < 3)
            {
                int rand = Random.Range(RandomNumberStartRange, RandomNumberEndRange);
                if (!RandomNumberOption.Contains(rand))
                {
                    RandomNumberOption.Add(rand);
                }
            }
        }
        
        // Once set, this flag keeps the lower bound at 1 for every later question while this
        // component lives.
        if (First_Random_Number == 0 || Second_Random_number == 0)
        {
            IsZeroGenerated = true;
        }



        // The coroutine's first step waits, so the two texts below are written before any fade
        // begins.
        StartCoroutine(OnDisplayObject());
        MainPanel.transform.Find("GameplayBoard/UpperPanel/Number1/Text").GetComponent<Text>().text = First_Random_Number.ToString();
        MainPanel.transform.Find("GameplayBoard/UpperPanel/Number2/Text").GetComponent<Text>().text = Second_Random_number.ToString();
    }

    /// <summary>
    /// Fades in the equation parts 0.12 seconds apart, spawns the object prefab for the first
    /// number, and picks the picture set. It then reveals the objects one by one with a pop sound
    /// before showing the options.
    /// </summary>
    IEnumerator OnDisplayObject()
    {
        yield return new WaitForSeconds(.2f);
        MatchObject.transform.Find("ResultImage").GetComponent<Image>().DOFade(1, 1);
        yield return new WaitForSeconds(.12f);

        MainPanel.transform.Find("GameplayBoard/UpperPanel/Number1/Text").GetComponent<Text>().DOFade(1, 1);
        yield return new WaitForSeconds(.12f);
        MainPanel.transform.Find("GameplayBoard/UpperPanel/MinusSign/Text").GetComponent<Text>().DOFade(1, 1);
        yield return new WaitForSeconds(.12f);
        MainPanel.transform.Find("GameplayBoard/UpperPanel/Number2/Text").GetComponent<Text>().DOFade(1, 1);
        yield return new WaitForSeconds(.12f);
        MainPanel.transform.Find("GameplayBoard/UpperPanel/EqualSign/Text").GetComponent<Text>().DOFade(1, 1);
        yield return new WaitForSeconds(.12f);
        MatchObject.transform.Find("ResultImage/Text").GetComponent<Text>().DOFade(1, 1);

        // The prefab chosen by the first number is expected to contain children Object_1 to
        // Object_N, each holding an inner object of the same name.
        Sublearning_Panel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("PreFabs/GamePlay/Sub_Learning/SubLearningObject_"+First_Random_Number.ToString(), false);
        Sublearning_Panel.transform.SetParent(ObjectPanel);
        Sublearning_Panel.ResetRectTransform();

        // A replay keeps the previous picture, so the pool is only touched for new questions.
        if (!IsReplay)
        {
            // Draws and removes one image number from this number's pool. When the pool is empty,
            // the branch below first refills it with 1 to 5, so all five sets appear before any
            // repeats.
            if (RandomImageGenearation[First_Random_Number - 1].Count > 0)
            {
                int index = Random.Range(0, RandomImageGenearation[First_Random_Number - 1].Count);
                randomNumberForImage = RandomImageGenearation[First_Random_Number - 1][index];
                RandomImageGenearation[First_Random_Number - 1].RemoveAt(index);
                string TargetObjectName = ImageName.ImageIndexList[First_Random_Number - 1].ImageName[randomNumberForImage - 1];
                ObjectName = TargetObjectName;
            }
            else
            {
                for (int imagenames = 1; imagenames <= 5; imagenames++)
                {
                    RandomImageGenearation[First_Random_Number - 1].Add(imagenames);
                }
                int index = Random.Range(0, RandomImageGenearation[First_Random_Number - 1].Count);
                randomNumberForImage = RandomImageGenearation[First_Random_Number - 1][index];
                RandomImageGenearation[First_Random_Number - 1].RemoveAt(index);
                string TargetObjectName = ImageName.ImageIndexList[First_Random_Number - 1].ImageName[randomNumberForImage - 1];
                ObjectName = TargetObjectName;
            }
        }

        // Example: first = 3 with image 4 loads "Texture/MatchObject/3/4" into Object_1 to
        // Object_3.
        for (int i = 0; i < First_Random_Number; i++)
        {
            GameObject FirstObject = Sublearning_Panel.transform.Find("Object_" + (i + 1) + "/Object_" + (i + 1)).gameObject;
            FirstObject.GetComponent<Image>().sprite = Resources.Load("Texture/MatchObject/" + First_Random_Number + "/" + randomNumberForImage, typeof(Sprite)) as Sprite;
            // Objects for the number 5 keep their prefab size instead of taking the sprite's
            // native size.
            if (First_Random_Number != 5)
            {
                FirstObject.GetComponent<Image>().SetNativeSize();
            }
            // For these counts the slot positions depend on the picture, so SetObjectivePosition
            // is given the image number.
            if (First_Random_Number == 2 || First_Random_Number == 3 || First_Random_Number == 5 || First_Random_Number == 6 || First_Random_Number == 8)
            {
                FirstObject.transform.parent.GetComponent<SetObjectivePosition>().OnSetPosition(randomNumberForImage);
            }
            FirstObject.transform.parent.gameObject.SetActive(true);
            FirstObject.transform.DOPunchScale(new Vector2(0.25f, 0.25f), 0.2f, 1, 1f);
            FirstObject.GetComponent<Animator>().SetTrigger("intro");
            // The inner object ends up named exactly like its parent slot. The reset methods and
            // OnComplete rely on child.Find(child.name) to reach it.
            FirstObject.name= FirstObject.name.Replace("(Clone)", string.Empty);
            FirstObject.name = "Object_" + (i + 1);
            FirstObject.GetComponent<RectTransform>().localScale = Vector3.one;
            // Tap counting: each tap on a remaining object raises numbercount, shows and speaks
            // that number, and disables the button, so an object is counted only once. Taps are
            // ignored while an option is held. The lambda captures this iteration's object.
            FirstObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (InputController.canInput && !IsTouch)
                {
                    Singleton<InputController>.Instance.DisableInputForDelay(.7f);
                    numbercount++;
                    // Reaching Result schedules a reset after 3 seconds. Any other count restarts
                    // a 5-second reset, so a long pause between taps clears the count. Example
                    // with Result 2: the first tap schedules the 5-second reset, and the second
                    // tap reaches 2 and schedules the 3-second one.
                    if (Result == numbercount)
                    {
                        StopCoroutine("CallingResetAllComplete");
                        StartCoroutine("CallingResetAllComplete");
                    }
                    else
                    {
                        StopCoroutine("CallingReset");
                        StartCoroutine("CallingReset");
                    }
                    PlayObjectSound(numbercount.ToString());
                    FirstObject.GetComponent<Button>().enabled = false;
                    OnNumberCountDisplay(FirstObject, numbercount);
                }
                });
            // Each object adds 0.12 seconds, so larger numbers take longer before the options
            // appear.
            StartCoroutine(PlayClip(ObjectPopSound));
            yield return new WaitForSeconds(.12f);
            FirstObject.GetComponent<Animator>().SetTrigger("Idle");
        }
        yield return new WaitForSeconds(.12f);
        StartCoroutine(BottomPanelDisplay());

    }

    /// <summary>
    /// Disables the last Second_Random_number objects, counting down from the highest index, so
    /// only the first Result objects respond to taps. Example: 5 - 2 disables Object_5 and Object_4
    /// and leaves three to count. Clearing the animator controller stops their animations.
    /// </summary>
    void OnHideSubtractedObject()
    {
        GameObject FirstOBj = ObjectPanel.Find("SubLearningObject_" + First_Random_Number).gameObject;
        int FirstRandNumber = First_Random_Number;
        int SecondRandNumber = Second_Random_number;
        for (int i = FirstRandNumber; i > 0; i--)
        {
            if (SecondRandNumber > 0)
            {
                GameObject FirstObject = FirstOBj.transform.Find("Object_" + i + "/Object_" + i).gameObject;
                FirstObject.GetComponent<Button>().interactable = false;
                FirstObject.GetComponent<Animator>().runtimeAnimatorController = null;
                SecondRandNumber--;
            }
        }
    }
    /// <summary>
    /// Shows the running count over the tapped object, using the sprite at "Texture/CountNumber/"
    /// plus the count, and adds a pooled burst particle under it.
    /// </summary>
    void OnNumberCountDisplay(GameObject Parent, int numbercount)
    {
        GameObject NumberObject = Parent;
        NumberObject.transform.Find("ParentNumber/Number").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/CountNumber/" + numbercount.ToString());
        NumberObject.transform.Find("ParentNumber/Number").GetComponent<Image>().SetNativeSize();
        NumberObject.transform.Find("ParentNumber/Number").gameObject.SetActive(true);
        NumberObject.GetComponent<Animator>().SetTrigger("toy_select");
        NumberObject.transform.Find("ParentNumber/Number").GetComponent<Animator>().SetTrigger("NumberFading");
        Transform burst_particle = ParticleSpawner.ParticlePool.Spawn("toy_select");
        burst_particle.SetParent(NumberObject.transform.Find("ParentNumber").transform);
        burst_particle.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        burst_particle.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    /// <summary>
    /// Speaks a board, option or count label through LetterSounds. It covers "0" to "20", "-" and
    /// "="; any other text, such as "?", plays nothing.
    /// </summary>
    void PlayObjectSound(string number)
    {
        switch (number)
        {
            case "0":
                Singleton<LetterSounds>.Instance.LetterIs("Zero", 0f);
                break;
            case "1":
                Singleton<LetterSounds>.Instance.LetterIs("One", 0f);
                break;
            case "2":
                Singleton<LetterSounds>.Instance.LetterIs("Two", 0f);
                break;
            case "3":
                Singleton<LetterSounds>.Instance.LetterIs("Three", 0f);
                break;
            case "4":
                Singleton<LetterSounds>.Instance.LetterIs("Four", 0f);
                break;
            case "5":
                Singleton<LetterSounds>.Instance.LetterIs("Five", 0f);
                break;
            case "6":
                Singleton<LetterSounds>.Instance.LetterIs("Six", 0f);
                break;
            case "7":
                Singleton<LetterSounds>.Instance.LetterIs("Seven", 0f);
                break;
            case "8":
                Singleton<LetterSounds>.Instance.LetterIs("Eight", 0f);
                break;
            case "9":
                Singleton<LetterSounds>.Instance.LetterIs("Nine", 0f);
                break;
            case "10":
                Singleton<LetterSounds>.Instance.LetterIs("Ten", 0f);
                break;
            case "11":
                Singleton<LetterSounds>.Instance.LetterIs("Eleven", 0f);
                break;
            case "12":
                Singleton<LetterSounds>.Instance.LetterIs("Twelve", 0f);
                break;
            case "13":
                Singleton<LetterSounds>.Instance.LetterIs("Thirteen", 0f);
                break;
            case "14":
                Singleton<LetterSounds>.Instance.LetterIs("Fourteen", 0f);
                break;
            case "15":
                Singleton<LetterSounds>.Instance.LetterIs("Fifteen", 0f);
                break;
            case "16":
                Singleton<LetterSounds>.Instance.LetterIs("Sixteen", 0f);
                break;
            case "17":
                Singleton<LetterSounds>.Instance.LetterIs("Seventeen", 0f);
                break;
            case "18":
                Singleton<LetterSounds>.Instance.LetterIs("Eighteen", 0f);
                break;
            case "19":
                Singleton<LetterSounds>.Instance.LetterIs("Nineteen", 0f);
                break;
            case "20":
                Singleton<LetterSounds>.Instance.LetterIs("Twenty", 0f);
                break;
            case "-":
                Singleton<LetterSounds>.Instance.LetterIs("Minus", 0f);
                break;
            case "=":
                Singleton<LetterSounds>.Instance.LetterIs("equal", 0f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fills the three option slots one after another, shows the hand hint until the first correct
    /// answer, and then disables the subtracted objects.
    /// </summary>
    IEnumerator BottomPanelDisplay()
    {

        // The options are shuffled (Fisher–Yates) only once the help flag has been set by a
        // correct answer. Before that, Result always stays in Option_1.
        if (PlayerPrefs.GetInt("SubLearningHelp", 0) != 0)
        {
            for (int i = RandomNumberOption.Count - 1; i > 0; i--)
            {
                int rnd = Random.Range(0, i + 1);
                int temp = RandomNumberOption[i];
                RandomNumberOption[i] = RandomNumberOption[rnd];
                RandomNumberOption[rnd] = temp;
            }
        }
        // Each option lives at Option_k/Option_k. Its text is set before the slot is shown and
        // animated.
        for (int i = 0; i < RandomNumberOption.Count; i++)
        {
            OptionPanel.Find("Option_" + (i + 1) + "/Option_" + (i + 1) + "/Text").GetComponent<Text>().text = RandomNumberOption[i].ToString();
            OptionPanel.Find("Option_" + (i + 1) + "/Option_" + (i + 1)).gameObject.SetActive(true);
            OptionPanel.Find("Option_" + (i + 1) + "/Option_" + (i + 1)).GetComponent<Animator>().SetTrigger("Intro-HighLight");
            StartCoroutine(PlayClip(ObjectPopSound));
            yield return new WaitForSeconds(.12f);

        }

        yield return new WaitForSeconds(.22f);
        // First-time help: a hand prefab under the side board showing Result on a blue button. It
        // is destroyed as soon as an option is picked up.
        if (PlayerPrefs.GetInt("SubLearningHelp", 0) == 0)
        {
            HelpObject = Instantiate(Resources.Load("Prefabs/Hand_ClickParent", typeof(GameObject)) as GameObject);
            HelpObject.transform.SetParent(OptionPanel.transform.parent);
            HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(-400, 2);
            HelpObject.GetComponent<RectTransform>().localScale = Vector3.one;
            HelpObject.transform.Find("hand_click/shape/MinMaxText").gameObject.SetActive(true);
            HelpObject.transform.Find("hand_click/shape/MinMaxText").GetComponent<Text>().text = Result.ToString();
            HelpObject.transform.Find("hand_click/shape").GetComponent<Image>().sprite = Resources.Load("Texture/Help/blue-button", typeof(Sprite)) as Sprite;
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().enabled = true;
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().SetTrigger("AddLearningHelp");
        }

        // Runs last, after the options and hint, so the subtracted objects are disabled only once
        // the board is complete.
        OnHideSubtractedObject();
    }

    // Update is called once per frame
    void Update()
    {
        // Touch-only input. A touch can start a drag only when no finger owns one, movement is
        // followed only for the owning finger, and ended touches are passed on for OnTouchEnd to
        // filter. Every phase is gated by InputController.canInput.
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
                    if (InputController.canInput)
                    {
                        if (touch.fingerId == targetFingerId)
                        {
                            OnTouchDrag(touch.position, touch.fingerId);
                        }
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
    /// <summary>
    /// Converts the screen point to world space and casts a zero-length 2D ray, which hits the
    /// collider lying under that point.
    /// </summary>
    void OnTouchStart(Vector3 position, int fingerid)
    {
        Vector2 p = Camera.main.ScreenToWorldPoint(position);
        RaycastHit2D hit = Physics2D.Raycast(p, Vector2.zero);
        if (hit.collider != null)
        {
            ismousepress = true;
            SelectedTouchPiece = ReturnClickedObjects(hit, position, fingerid);
            if (SelectedTouchPiece != null)
            {
                Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = true;
                IsTouch = true;
                // For a picked option, its own label is read and spoken, and IsTouch blocks object
                // taps until release.
                string NumberName = SelectedTouchPiece.transform.Find(SelectedTouchPiece.name + "/Text").GetComponent<Text>().text;
                PlayObjectSound(NumberName);
                StartCoroutine(PlayClip(ObjectPickSound, .1f));
                oldposition = SelectedTouchPiece.transform.position;
            }
        }
    }


    /// <summary>
    /// Handles three cases independently: tapping an equation text speaks it, tapping a text
    /// showing "?" pulses the objects to count, and touching an option starts a drag. Only the
    /// option case returns a non-null object; every call first clears SelectedTouchPiece.
    /// </summary>
    GameObject ReturnClickedObjects(RaycastHit2D hit, Vector3 _touch, int fingerId)
    {
        GameObject DraggedObject = null;
        SelectedTouchPiece = null;
       
        // A Text collider whose grandparent is UpperPanel is one of the board's numbers or signs;
        // input pauses for half a second while it is spoken.
        if (hit.collider != null && hit.collider.name == "Text" && hit.collider.transform.parent.parent.name.Contains("UpperPanel"))
        {
            Singleton<InputController>.Instance.DisableInputForDelay(.5f);
            PlayObjectSound(hit.collider.GetComponent<Text>().text);
        }
        // Hint: scales the first Result children of the object panel, in hierarchy order, up to
        // 1.1 and back over one second.
        if (hit.collider != null && hit.collider.name == "Text" && hit.collider.GetComponent<Text>().text == "?")
        {
            int i = 0;
            foreach (Transform child in Sublearning_Panel.transform)
            {
                if (i < Result)
                {
                    child.DOScale(new Vector3(1.1f, 1.1f, 0), 0.5f).OnComplete(()=> {
                        child.DOScale(new Vector3(1f, 1f, 0f), 0.5f);
                    });
                    i++;
                }
            }
        }

        //Touch piece can be moved if and only if the collider is Option and currently this game object is null 
        if (hit.collider != null && hit.collider.name.Contains("Option"))
        {
            // Option branch. Any help hand is removed, the idle prompt and close slider are
            // paused, and the finger is recorded. The option is drawn above the rest (sorting
            // order 7, scale 1.2) with a trail attached.
            if (HelpObject != null)
            {
                Destroy(HelpObject);
            }

            CancelInvoke("ShowAlphabets");
            CloseSlider.GetComponent<GraphicRaycaster>().enabled = false;
            IsObjectMatch = false;
            targetFingerId = fingerId;
            DraggedObject = hit.collider.gameObject;
            ismousepress = true;
            DraggedObject.GetComponentInParent<Canvas>().overrideSorting = true;
            DraggedObject.GetComponentInParent<Canvas>().sortingOrder = 7;
            DraggedObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
            oldposition = DraggedObject.transform.position;
            Toy_Trail = ParticleSpawner.ParticlePool.Spawn("toy_trail");
            Toy_Trail.SetParent(DraggedObject.transform);
            Toy_Trail.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            Toy_Trail.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        return DraggedObject;
    }


    /// <summary>
    /// Moves the piece to the finger's world position; only the finger recorded at drag start can
    /// move it.
    /// </summary>
    void OnTouchDrag(Vector3 position, int fingerid)
    {
        if (SelectedTouchPiece != null)
        {
            if (targetFingerId == fingerid)
            {
                Vector2 p = Camera.main.ScreenToWorldPoint(position);
                SelectedTouchPiece.transform.position = p;
            }
        }
    }

    /// <summary>
    /// Ends a drag. It clears the finger, restores the close slider and idle prompt, and then
    /// judges where the option was dropped.
    /// </summary>
    void OnTouchEnd(int fingerid)
    {
        if (InputController.canInput)
        {
            if (targetFingerId == fingerid)
            {
                Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
                CloseSlider.GetComponent<GraphicRaycaster>().enabled = true;
                targetFingerId = -1;
                ismousepress = false;
                if (SelectedTouchPiece != null)
                {
                    // The idle prompt is restarted here even on a correct drop; OnComplete cancels
                    // it again in its first, synchronous step.
                    InvokeRepeating("ShowAlphabets", 13f, 13f);
                    IsTouch = false;
                    if (ButterFly != null)
                    {
                        ButterFly.GetComponent<ButterflyAnim>().StartCoroutine("setVal");
                    }
                    Singleton<InputController>.Instance.DisableInputForDelay(0.5f);
                    if (Toy_Trail.gameObject != null)
                    {
                        Destroy(Toy_Trail.gameObject);
                    }
                    SelectedTouchPiece.GetComponentInParent<Canvas>().sortingOrder = 3;

                    // A drop counts only within 2 world units of the answer slot's centre. Further
                    // away, the option just springs back and no retry is counted.
                    float distance = Vector2.Distance(SelectedTouchPiece.transform.position, MatchObject.transform.position);
                    if (distance < 2f)
                    {
                        // The option's label text is compared with Result as a string, e.g. "3"
                        // against 3.
                        if (Result.ToString() == SelectedTouchPiece.transform.Find(SelectedTouchPiece.name + "/Text").GetComponent<Text>().text)
                        {
                            // Marks the help as done, which turns on option shuffling from the
                            // next question on.
                            PlayerPrefs.SetInt("SubLearningHelp", 1);
                            IsObjectMatch = true;
                            Rabbit_Gameplay.instance.OnRightMatch();
                            StartCoroutine(PlayClip(RightMatchSound));
                            Invoke("ResetAllObjectiveOnComplete", .7f);
                            StartCoroutine("OnComplete");
                            // The board colliders are switched off so the numbers cannot be tapped
                            // during the celebration; the next MainPanel spawned brings fresh
                            // ones.
                            MainPanel.transform.Find("GameplayBoard/UpperPanel/Number1/Text").GetComponent<BoxCollider2D>().enabled = false;
                            MainPanel.transform.Find("GameplayBoard/UpperPanel/Number2/Text").GetComponent<BoxCollider2D>().enabled = false;
                            MainPanel.transform.Find("GameplayBoard/UpperPanel/MinusSign/Text").GetComponent<BoxCollider2D>().enabled = false;
                            MainPanel.transform.Find("GameplayBoard/UpperPanel/EqualSign/Text").GetComponent<BoxCollider2D>().enabled = false;
                        }
                        else
                        {
                            SelectedTouchPiece.transform.parent.GetComponent<Animator>().enabled = true;
                            SelectedTouchPiece.transform.parent.GetComponent<Animator>().SetTrigger("Idle");
                            Singleton<LionSpine_GamePlay>.Instance.WrongAnimationCall();
                            StartCoroutine(PlayClip(WrongMatchSound, .1f));
                            SelectedTouchPiece.transform.position = oldposition;
                            SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
                            SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15);
                            SelectedTouchPiece.GetComponentInChildren<Animator>().SetTrigger("WrongMatch");
                            // Only a wrong value dropped on the slot counts as a retry.
                            RetryCount++;
                            SelectedTouchPiece = null;
                        }
                    }
                    else
                    {
                        // The option returns to its start without the lion's wrong-answer
                        // animation.
                        StartCoroutine(PlayClip(WrongMatchSound));
                        SelectedTouchPiece.transform.parent.GetComponent<Animator>().enabled = true;
                        SelectedTouchPiece.transform.parent.GetComponent<Animator>().SetTrigger("Idle");
                        SelectedTouchPiece.transform.position = oldposition;
                        SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
                        SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15);
                        SelectedTouchPiece.GetComponentInChildren<Animator>().SetTrigger("WrongMatch");
                        SelectedTouchPiece = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs 5 seconds after a tap that did not reach Result. It clears the count, fades every
    /// object back to white, and then re-enables its animator, idle state and button. Subtracted
    /// objects get their button enabled too but stay non-interactable.
    /// </summary>
    public IEnumerator CallingReset()
    {
        yield return new WaitForSeconds(5f);
        numbercount = 0;
        foreach (Transform child in Sublearning_Panel.transform)
        {
            var childObjectName = child.transform.Find(child.name).gameObject;
            Color32 NormalColor = new Color32(255, 255, 255, 255);
            childObjectName.GetComponent<Animator>().enabled = false;
            childObjectName.GetComponent<Image>().DOColor(NormalColor, 0.5f).OnComplete(()=> {
                    childObjectName.GetComponent<Animator>().enabled = true;
                    childObjectName.GetComponent<Animator>().Play("toy_idole");
                    childObjectName.GetComponent<Button>().enabled = true;
            });
        }
    }


    /// <summary>
    /// The same reset as CallingReset, but after 3 seconds; it is scheduled once the tapped count
    /// equals Result.
    /// </summary>
    public IEnumerator CallingResetAllComplete()
    {
        yield return new WaitForSeconds(3f);
        numbercount = 0;
        foreach (Transform child in Sublearning_Panel.transform)
        {
            var childObjectName = child.transform.Find(child.name).gameObject;
            Color32 NormalColor = new Color32(255, 255, 255, 255);
            childObjectName.GetComponent<Animator>().enabled = false;
            childObjectName.GetComponent<Image>().DOColor(NormalColor, 0.5f).OnComplete(() => {
                childObjectName.GetComponent<Animator>().enabled = true;
                childObjectName.GetComponent<Animator>().Play("toy_idole");
                childObjectName.GetComponent<Button>().enabled = true;
            });
        }
    }

    /// <summary>
    /// Colour and animation reset after a correct drop, without re-enabling the buttons, so
    /// counting stays closed.
    /// </summary>
    void ResetAllObjectiveOnComplete()
    {
        foreach (Transform child in Sublearning_Panel.transform)
        {
            var childObjectName = child.transform.Find(child.name).gameObject;
            Color32 NormalColor = new Color32(255, 255, 255, 255);
            childObjectName.GetComponent<Animator>().enabled = false;
            childObjectName.GetComponent<Image>().DOColor(NormalColor, 0.5f).OnComplete(() => {
                childObjectName.GetComponent<Animator>().enabled = true;
                childObjectName.GetComponent<Animator>().Play("toy_idole");
            });
        }
    }
    /// <summary>
    /// Celebrates a correct answer. It records the equation, retires the options, settles the
    /// dropped number into the slot with effects, locks the objects, and starts the count
    /// animation. SelectedTouchPiece must still hold the dropped option.
    /// </summary>
    IEnumerator OnComplete()
    {
        // Counts completed rounds; once the count is above three, OnRandomGeneration may use zero.
        ZeroCount++;
        StopCoroutine("CallingResetAllComplete");
        StopCoroutine("CallingReset");
        CancelInvoke("ShowAlphabets");
        // Example: 5 - 2 is saved as "5 - 2 = 3" together with the retry count, which then starts
        // over at 0.
        string Equation = First_Random_Number + " - " + Second_Random_number + " = " + Result;
        GameDataManager.Instance.SaveDataToXml(Equation, "Subtracting Fun", RetryCount, "Sub");
        RetryCount = 0;
        CancelInvoke("QuestionAnimRandom");
        Singleton<InputController>.Instance.DisableInputForDelay(2f);
        Singleton<LionSpine_GamePlay>.Instance.HappyJump();
        // Reparenting to the slot and then zeroing localPosition below centres the option in the
        // slot.
        SelectedTouchPiece.transform.SetParent(MatchObject.transform);

        if (SideBoardPanel != null)
        {
            // This lookup depends on LoadData having moved OptionPanel directly under
            // SideBoardPanel; each option's inner object shrinks to zero.
            foreach (Transform child in SideBoardPanel.transform.Find("OptionPanel").transform)
            {
                child.Find(child.name).GetComponent<Animator>().enabled = false;
                child.Find(child.name).DOScale(new Vector3(0, 0, 0), 0.2f);
            }
            yield return new WaitForSeconds(.12f);
            MainPanel.transform.Find("SideBoardPanel").transform.DOLocalMoveX(1000, 1f);
        }

        SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
        SelectedTouchPiece.transform.DOPunchScale(new Vector2(0.3f, 0.3f), 0.2f, 3, 0.2f).OnComplete(() =>
        {
            SelectedTouchPiece.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
            SelectedTouchPiece.transform.Find(SelectedTouchPiece.name + "/Text").transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
            SelectedTouchPiece.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.1f), 0.3f).OnComplete(() => {
                SelectedTouchPiece.SetActive(false);
            });
        });

        SelectedTouchPiece.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        SelectedTouchPiece.GetComponent<BoxCollider2D>().enabled = false;
        SelectedTouchPiece.GetComponent<Canvas>().sortingOrder = 2;

        Transform Back_effect = ParticleSpawner.ParticlePool.Spawn("font_back_effect");
        Back_effect.SetParent(SelectedTouchPiece.transform.parent);
        Back_effect.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        Back_effect.GetComponent<RectTransform>().localScale = Vector3.one;

        MatchObject.transform.Find("ResultImage/Text").GetComponent<Text>().text = Result.ToString();
        MatchObject.transform.Find("ResultImage").GetComponent<Image>().enabled = false;
        yield return new WaitForSeconds(.2f);
        // Objects that are still interactable are the counted ones; their buttons are disabled so
        // taps stop after completion.
        foreach (Transform child in Sublearning_Panel.transform)
        {
            var childObjectName = child.transform.Find(child.name).gameObject;
            if (childObjectName.GetComponent<Button>().interactable)
            {
                childObjectName.GetComponent<Button>().enabled = false;
            }
        }
        yield return new WaitForSeconds(.3f);
        StartCoroutine(PlayClip(audienceSound));
        SelectedTouchPiece.SetActive(false);
        yield return new WaitForSeconds(.45f);
        StartCoroutine(PlayClip(BoardParticleSound));
        Transform board_particles = ParticleSpawner.ParticlePool.Spawn("board_particles");
        board_particles.SetParent(MainPanel.transform.Find("GameplayBoard").transform);
        board_particles.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        board_particles.GetComponent<RectTransform>().localScale = new Vector3(0.74f, 1.47f, 1f);
        yield return new WaitForSeconds(.4f);
        StartCoroutine("OnCompleteCountAnim");

        // Incremented only when the coroutine runs to its end. If Close or Replay stops it
        // earlier, the count stays unchanged.
        SubLearningNumberCompletionCount += 1;
    }

    /// <summary>
    /// Shakes and speaks every board element in turn, 0.85 seconds apart, so the whole equation is
    /// read aloud. It then plays confetti and music, starts the wave, and raises the Next button.
    /// </summary>
    IEnumerator OnCompleteCountAnim()
    {
        yield return new WaitForSeconds(.2f);
        foreach (Transform child in MainPanel.transform.Find("GameplayBoard/UpperPanel").transform)
        {
            Transform NumberObject = child.GetChild(0).transform;
            NumberObject.GetComponent<Animator>().enabled = true;
            NumberObject.GetComponent<Animator>().SetTrigger("Intro_Shake_Break");
            // Each board child's first child is either a Text (numbers and signs) or the result
            // image, whose own first child holds the result text.
            if (NumberObject.name.Contains("Text"))
            {
                PlayObjectSound(NumberObject.GetComponent<Text>().text);
            }
            else
            {
                PlayObjectSound(NumberObject.GetChild(0).GetComponent<Text>().text);
            }
            yield return new WaitForSeconds(.85f);
            NumberObject.GetComponent<Animator>().enabled = false;
        }
        Singleton<LionSpine_GamePlay>.Instance.LionWhistle();
        Confitti = ParticleSpawner.ParticlePool.Spawn("confetti_numbers");
        Confitti.SetParent(transform);
        Confitti.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(0, 340);
        Confitti.GetComponent<RectTransform>().localScale = new Vector3(1f, 1.47f, 1f);
        StartCoroutine(Singleton<BgmusicChange>.Instance.TaskComplete23());
        yield return new WaitForSeconds(.2f);
        // Started by name so that OnNext and OnReplayMode can stop it by name.
        StartCoroutine("OncompleteWave");
        yield return new WaitForSeconds(1f);
        // Slides Next up to y = -265; OnNextButtonClick and OnReplayMode move it back to -610.
        NxtBtn.transform.DOLocalMoveY(-265f, .45f, true).OnComplete(()=> {
            NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");
        });
    }

    /// <summary>
    /// Plays the completion animation across the board elements 0.18 seconds apart, waits a second
    /// and starts itself again. It loops until stopped by name.
    /// </summary>
    IEnumerator OncompleteWave()
    {
        foreach (Transform child in MainPanel.transform.Find("GameplayBoard/UpperPanel").transform)
        {
            Transform NumberObject = child.GetChild(0).transform;
            NumberObject.GetComponent<Animator>().enabled = true;
            NumberObject.GetComponent<Animator>().SetTrigger("CompleteAnim");
            yield return new WaitForSeconds(.18f);
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine("OncompleteWave");
    }
    /// <summary>
    /// Ignored while input is disabled. It clears the round state and starts OnNextButtonClick,
    /// which chooses between a reward screen and a new question.
    /// </summary>
    public void OnNext()
    {
        if (InputController.canInput)
        {
            Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
            ObjectName = string.Empty;
            CancelInvoke("ShowAlphabets");
            numbercount = 0;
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
    /// Each press first removes what is on screen, checking in this order: good-job, stamp, gift,
    /// sticker. The game panel is destroyed only if none of those exist. The press count then picks
    /// what to show next.
    /// </summary>
    IEnumerator OnNextButtonClick()
    {
        closeBtn.SetActive(false);
        IsReplay = false;
        // Counted before the checks below. Example: press 1 builds a new question. Press 2
        // destroys the game panel and shows good-job. Press 3 removes good-job and builds a new
        // question.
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
            // This resets the count after this press's increment, so the press after the stamp
            // screen builds a question and the 2, 5, 8, 11, 14, 17 cycle starts again.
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
        else
        {
            if (MainPanel != null)
            {
                Destroy(MainPanel);
            }

        }
        NxtBtn.transform.DOLocalMoveY(-610f, .2f, true).SetEase(Ease.Linear);
        // Counts 2, 8 and 14 show the good-job screen without a new game panel; the next press
        // removes it.
        if (MotivatedScreenCount == 2 || MotivatedScreenCount == 8 || MotivatedScreenCount == 14)
        {
            Singleton<InputController>.Instance.DisableInputForDelay(3.5f);
            GoodJob = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GoodJob", false);
            GoodJob.transform.SetParent(transform.transform);
            GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92, 0, 0);
            GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;
            ReplayBtn.SetActive(false);
        }

        else if (MotivatedScreenCount == 17)
        {

            // Count 17: the stamp screen slides in from x = 1873 over 2.5 seconds, after which the
            // rabbit and lion re-enter. Counts 11 and 5 below slide in the gift box and stickers
            // the same way.
            Singleton<InputController>.Instance.DisableInputForDelay(4.0f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            yield return new WaitForSeconds(.25f);
            StampCollection = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/StampCollect/StampCollection", false);
            StampCollection.transform.SetParent(transform.transform);
            StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
            StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873, 0, -5);
            yield return new WaitForSeconds(.5f);
            StampCollection.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() => {
                StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(0)); StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0));
            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            ReplayBtn.SetActive(false);
        }
        else if (MotivatedScreenCount == 11)
        {
            Singleton<InputController>.Instance.DisableInputForDelay(3.9f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            yield return new WaitForSeconds(.25f);
            ConstantData.isGiftBoxPressed = false;
            GiftCollect = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GiftBox", false);
            GiftCollect.transform.SetParent(transform.transform);
            GiftCollect.GetComponent<RectTransform>().localScale = Vector3.one;
            GiftCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873, 0, -5);
            yield return new WaitForSeconds(.5f);
            GiftCollect.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() => {
            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
        }
        else if (MotivatedScreenCount == 5)
        {
            Singleton<InputController>.Instance.DisableInputForDelay(4.2f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            yield return new WaitForSeconds(.25f);
            StickerCollection = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/CollectSticker", false);
            StickerCollection.transform.SetParent(transform.transform);
            StickerCollection.GetComponent<RectTransform>().localScale = Vector3.one;
            StickerCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873, 0, -5);
            ReplayBtn.SetActive(false);
            yield return new WaitForSeconds(.5f);
            StickerCollection.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() => {
            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
        }

        else
        {
            // Any other count builds a fresh MainPanel off-screen at x = 1873 and slides it in
            // over 2.5 seconds. LoadData is called after 0.25 + 0.5 + 2.45 = 3.2 seconds, as the
            // slide is ending.
            Singleton<InputController>.Instance.DisableInputForDelay(4.5f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            StartCoroutine(Singleton<BgmusicChange>.Instance.StartPlayAgain());
            yield return new WaitForSeconds(.25f);
            MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Sub_Learning/SubLearning_MainPanel", false);
            MainPanel.transform.SetParent(gameObject.transform);
            MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
            MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873, 0, -5);
            yield return new WaitForSeconds(.5f);
            MainPanel.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear);
            GameplayBg.GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            yield return new WaitForSeconds(2.45f);
            StartCoroutine("LoadData");
        }
    }

    /// <summary>
    /// Stops the running flow and saves the completion count to PlayerPrefs, then zeroes it in
    /// memory. It removes the stamp screen, hides the background and lion, and clears
    /// IsGameLoadFirst so the next load plays the intro audio again.
    /// </summary>
    public IEnumerator OnClose()
    {
        CancelInvoke("ShowAlphabets");
        StopCoroutine("OnNextButtonClick");
        // Start reads this key back, so zeroing the in-memory count only lasts until the next
        // Start.
        PlayerPrefs.SetInt("SubLearningNumberCompletionCount", SubLearningNumberCompletionCount);
        SubLearningNumberCompletionCount = 0;
        StopCoroutine("OnComplete");
        yield return new WaitForSeconds(.4f);
        Singleton<LionSpine_GamePlay>.Instance.Idle();

        Singleton<InputController>.Instance.DisableInputForDelay(2.2f);
        if (StampCollection != null)
        {
            Destroy(StampCollection);
            MotivatedScreenCount = 0;
        }
        yield return new WaitForSeconds(.3f);
        GameplayBg.SetActive(false);
        Lion.SetActive(false);
        if (Confitti != null)
        {
            Destroy(Confitti.gameObject);
        }
        IsGameLoadFirst = false;
    }
    /// <summary>
    /// Plays only when sound is enabled, and a non-zero delay is waited out first. It needs an
    /// AudioSource on this object.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0f)
    {
        if (Singleton<AudioManager>.Instance.isSoundEnabled)
        {
            if (Delay != 0)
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

    /// <summary>
    /// Cancels a drag in progress. The held option returns to its start with the wrong-match
    /// effects, the finger is released, and the idle prompt resumes. It does nothing after a
    /// correct drop or when nothing is held, and counts no retry.
    /// </summary>
    public void OnWrongMatch()
    {
        if (!IsObjectMatch)
        {
            if (SelectedTouchPiece != null)
            {
                Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
                Singleton<LionSpine_GamePlay>.Instance.WrongAnimationCall();
                StartCoroutine(PlayClip(WrongMatchSound, .1f));
                SelectedTouchPiece.transform.position = oldposition;
                SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
                SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15);
                SelectedTouchPiece.GetComponentInChildren<Animator>().SetTrigger("WrongMatch");
                if (Toy_Trail.gameObject != null)
                {
                    Destroy(Toy_Trail.gameObject);
                }
                targetFingerId = -1;
                SelectedTouchPiece = null;
                CloseSlider.GetComponent<GraphicRaycaster>().enabled = true;
                InvokeRepeating("ShowAlphabets", 13f, 13f);
            }
        }
    }

    /// <summary>
    /// Regaining focus drops any held option, so a touch lost while unfocused cannot leave an
    /// option stuck mid-drag.
    /// </summary>
    void OnApplicationFocus(bool IsFocus)
    {
        if (IsFocus == true)
        {
            OnWrongMatch();
            IsTouch = false;
        }
    }

    /// <summary>
    /// Saves the completion count before cancelling any drag, so progress is kept if the app is
    /// closed while paused.
    /// </summary>
    void OnApplicationPause(bool IsPaused)
    {
        if (IsPaused)
        {
            PlayerPrefs.SetInt("SubLearningNumberCompletionCount", SubLearningNumberCompletionCount);
            OnWrongMatch();
            IsTouch = false;
        }


    }

    /// <summary>
    /// Shows the same question again. The confetti is removed at once, while the coroutine rebuilds
    /// the panel.
    /// </summary>
    public void OnReplay()
    {

        StartCoroutine(OnReplayMode());
        if (Confitti != null)
        {
            Destroy(Confitti.gameObject);
        }
    }

    IEnumerator OnReplayMode()
    {
        Singleton<AudioManager>.Instance.PlayButtonClickSound();
        // IsReplay stays true until OnNextButtonClick clears it, so OnRandomGeneration and
        // OnDisplayObject keep the numbers, options and picture.
        IsReplay = true;
        CancelInvoke("ShowAlphabets");
        CancelInvoke("QuestionAnimRandom");
        // Stopping OnComplete before its end also skips its completion-count increment.
        StopCoroutine("OnComplete");
        StopCoroutine("OnCompleteCountAnim");
        StopCoroutine("OncompleteWave");
        ReplayBtn.SetActive(false);
        if (MainPanel != null)
        {
            Destroy(MainPanel.gameObject);

        }
        Singleton<LionSpine_GamePlay>.Instance.Idle();
        NxtBtn.transform.DOLocalMoveY(-610f, .2f, true).SetEase(Ease.Linear);
        StartCoroutine(Singleton<BgmusicChange>.Instance.StartPlayAgain());
        // Unlike the Next path, the new panel is placed at its final position directly, and
        // LoadData follows after only 0.2 seconds.
        MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Sub_Learning/SubLearning_MainPanel", true);
        MainPanel.transform.SetParent(gameObject.transform);
        MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        MainPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
        yield return new WaitForSeconds(.2f);
        StartCoroutine("LoadData");
    }
}
