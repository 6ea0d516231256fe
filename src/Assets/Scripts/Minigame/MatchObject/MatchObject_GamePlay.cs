/*
 * Runs one counting round at a time. A target count is picked, that many identical objects are
 * spawned on a board, and three numbered option tiles are shown; the player drags the tile with
 * the right count onto the answer slot. Start reads the saved progress and range settings, then
 * LoadData plays the intro and calls RandomSeedGenration, which picks the numbers and starts
 * OnDisplayObject and BottomPanelDisplay. Update sends touches to OnTouchStart, OnTouchDrag and
 * OnTouchEnd; a drop near the slot with the right number starts OnComplete. OnNext moves on
 * through OnNextButtonClick, which shows a reward screen or a new panel that calls LoadData again,
 * while OnReplay rebuilds the panel and keeps the current round. Result, RandomNumberOption,
 * numbercount, SelectedTouchPiece, targetFingerId and the static counters are shared by all of
 * these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Derives from Singleton&lt;MatchObject_GamePlay&gt;. Its public entry points are OnNext,
/// OnReplay, OnClose, OnWrongMatch and PlayObjectSound; everything else runs from Unity callbacks,
/// coroutines and Invoke calls made inside this class.
/// </summary>
public class MatchObject_GamePlay : Singleton<MatchObject_GamePlay>
{
    #region Public_GameObject
    [Header("GamePlaySound :")]
    //for Match Object Sound
    public AudioClip ObjectPopSound;
    public AudioClip ObjectPickSound;
    public AudioClip RightMatchSound;
    public AudioClip WrongMatchSound;
    public AudioClip BoardParticleSound;
    public AudioClip audienceSound;
    /// <summary>
    /// Indexed as ImageIndexList[Result - 1].ImageName[variant - 1], so it needs an entry for every
    /// count that can be drawn, and each entry needs at least five names, because variants run from
    /// 1 to 5.
    /// </summary>
    public ImageNameScriptable ImageName;
    /// <summary>
    /// Set by PlayObjectSound from the value LetterIs returns. OnComplete waits this long after
    /// voicing the count and before voicing the object name. For a number outside 1 to 20 it keeps
    /// its previous value.
    /// </summary>
    private float SoundDelay;
    /// <summary>
    /// While an option tile is held, its GraphicRaycaster is turned off, so the close control
    /// cannot be pressed in the middle of a drag. It is turned back on when the tile is released
    /// and in OnWrongMatch.
    /// </summary>
    public GameObject CloseSlider;
    public GameObject GameplayBg;
    #endregion

    #region PrivatePublicVariable
    /// <summary>
    /// Holds three distinct candidate answers. Index 0 is always Result until BottomPanelDisplay
    /// shuffles the list.
    /// </summary>
    private List<int> RandomNumberOption = null;
    /// <summary>
    /// The target count for the current round. It also picks the prefab MatchObject_&lt;Result&gt;
    /// and the texture folder Texture/MatchObject/&lt;Result&gt;.
    /// </summary>
    private int Result = 0;
    /// <summary>
    /// Both range bounds are static and are passed to the integer UnityEngine.Random.Range, whose
    /// upper bound is exclusive. An end value of 6 therefore gives numbers from 1 to 5.
    /// </summary>
    private static int RandomNumberEndRange = 1;
    private static int RandomNumberStartRange = 1;
    private int randomNumberForImage = 1;
    private string ImageNameToDisplay = string.Empty;
    private string ObjectName = string.Empty;
    /// <summary>
    /// Static count of Next presses. OnNextButtonClick uses it to choose reward screens, and it
    /// goes back to 0 after the stamp screen.
    /// </summary>
    private static int MotivatedScreenCount = 0;
    /// <summary>
    /// Static count of rounds solved. It is stored under the PlayerPrefs key of the same name, and
    /// RandomSeedGenration uses it to widen the number range as the player progresses.
    /// </summary>
    private static int MatchNumberCompletionCount = 0;

    /// <summary>
    /// Number of board objects tapped in this round. When it reaches Result, the reset countdown in
    /// CallingResetAllComplete starts.
    /// </summary>
    private int numbercount = 0;
    private bool ismousepress = false;
    /// <summary>
    /// When true, RandomSeedGenration and OnDisplayObject keep the previous Result, options and
    /// image instead of drawing new ones.
    /// </summary>
    private bool IsReplay = false;
    /// <summary>
    /// Set to true on a correct drop, so a later OnWrongMatch from a pause or focus event cannot
    /// undo the match. It is cleared each time a new option tile is picked up.
    /// </summary>
    private bool IsObjectMatch = false;
    /// <summary>
    /// The first LoadData plays the mode intro; later loads voice the object name instead. OnClose
    /// clears this flag.
    /// </summary>
    private bool IsGameLoadFirst = false;
    /// <summary>
    /// A value of -1 means no drag is active. Any other value is the fingerId that owns the drag,
    /// and new touches are only accepted while it is -1.
    /// </summary>
    private int targetFingerId = -1;
    /// <summary>
    /// True while an option tile is held. The object button listeners check it, so objects cannot
    /// be counted during a drag.
    /// </summary>
    private bool IsTouch = false;
    /// <summary>
    /// World position of the tile when it was picked up. A missed or cancelled drop puts the tile
    /// back here.
    /// </summary>
    private Vector3 oldposition = new Vector3();

    #endregion

    #region GameObject

    private GameObject ButterFly = null;
    private GameObject HelpObject = null;
    private GameObject ResultRing = null;
    private GameObject MainPanel = null;
    private GameObject SelectedTouchPiece = null;
    private GameObject MatchObject = null;
    private GameObject GoodJob = null;
    private GameObject StampCollection;
    private GameObject GiftCollect = null;
    private GameObject Lion = null;
    private GameObject StickerCollection = null;
    private GameObject closeBtn = null;
    private GameObject NxtBtn = null;
    private GameObject ReplayBtn = null;
    private GameObject MainPanel1 = null;
    /// <summary>
    /// The spawned group of countable objects. Each child Object_n contains a child with the same
    /// name that carries the Image, Animator and Button used for counting.
    /// </summary>
    private GameObject MatchObjectPrefab = null;

    private Transform ObjectPanel = null;
    private Transform OptionPanel = null;
    private Transform Toy_Trail = null;
    private Transform Confitti = null;

    /// <summary>
    /// One pool per count from 1 to 20, each holding the image variants 1 to 5 that have not been
    /// used yet. Variants are drawn without replacement and the pool is refilled when empty, so all
    /// five images for a count appear before any one repeats.
    /// </summary>
    private List<List<int>> RandomImageGenearation = new List<List<int>>();

    #endregion

    #region GameController

    /// <summary>
    /// Runs as a coroutine. It finds the scene objects, waits 0.3 s, starts LoadData, and schedules
    /// the lion's prompt.
    /// </summary>
    private IEnumerator Start()
    {
        GameplayBg = transform.parent.Find("GameplayBg").gameObject;

        // Fills every pool with variants 1 to 5 for counts 1 to 20.
        for (int i = 1; i <= 20; i++)
        {
            var RandomImage = new List<int>();

            for (int j = 1; j <= 5; j++)
            {
                RandomImage.Add(j);
            }

            RandomImageGenearation.Add(RandomImage);
        }

        RandomNumberOption = new List<int>();

        // Loads the saved number of completed rounds; if the key is missing or holds 0, the count
        // starts at 0.
        if (PlayerPrefs.GetInt("MatchNumberCompletionCount", 0) != 0)
        {
            MatchNumberCompletionCount = PlayerPrefs.GetInt("MatchNumberCompletionCount");
        }
        else
        {
            MatchNumberCompletionCount = 0;
        }

        // Sets the first number range from the configured range string. RandomSeedGenration later
        // replaces the end value for these same three settings based on progress.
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

        gameObject.SetActive(true);
        ReplayBtn = transform.Find("GamePlayClose/ReplayButton").gameObject;
        ReplayBtn.SetActive(false);
        NxtBtn = transform.Find("GamePlayClose/NextButton").gameObject;
        closeBtn = transform.Find("GamePlayClose/Slider").gameObject;
        Lion = transform.parent.Find("LionSpine_GamePLay").gameObject;
        Lion.SetActive(true);
        MainPanel = transform.Find("MatchObject_MainPanel").gameObject;
        ResultRing = MainPanel.transform.Find("MainBoard/MainBoardContent/MatchPart/ResultRing").gameObject;

        // Short wait before the first round is built.
        yield return new WaitForSeconds(0.3f);
        StartCoroutine("LoadData");

        // The first prompt comes after 13 s and then every 13 s. It is cancelled while a tile is
        // dragged and when a round is solved, and started again when a tile is released.
        InvokeRepeating("ShowAlphabets", 13, 13);
    }

    void ShowAlphabets()
    {
        StartCoroutine(LionSpine_GamePlay.Instance.ShowingAlphabatsforMotivation());
    }
    /// <summary>
    /// Builds a round on the current MainPanel. It is called from Start, after OnNextButtonClick
    /// spawns a new panel, and after a replay. ResultRing is looked up again because the panel may
    /// be a new instance.
    /// </summary>
    private IEnumerator LoadData()
    {

        ResultRing = MainPanel.transform.Find("MainBoard/MainBoardContent/MatchPart/ResultRing").gameObject;
       
        // Input stays off until the intro voice or the object name has been started below.
        InputController.Instance.DisableInput();

        StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(1f));

        closeBtn.SetActive(true);
       
        // These references are looked up on each call, because OnNextButtonClick and OnReplayMode
        // destroy MainPanel and spawn a new one, which would leave the old references pointing at
        // a destroyed panel.
        OptionPanel = MainPanel.transform.Find("MainBoard/OptionPanel");
        ObjectPanel = MainPanel.transform.Find("MainBoard/MainBoardContent/ObjectPanel");
        MatchObject = MainPanel.transform.Find("MainBoard/MainBoardContent/MatchPart").gameObject;
       
        yield return new WaitForSeconds(0.1f);
      
        MatchObject.GetComponent<Image>().DOFade(1, 1);

        // Chooses the numbers and starts spawning the objects. OnDisplayObject sets ObjectName
        // after its own 0.2 s wait, so the name is ready before the voice-over further down.
        RandomSeedGenration();
        yield return new WaitForSeconds(.25f);
        MainPanel.transform.Find("MainBoard/MainBoardContent/EqualsImage/Text").GetComponent<Text>().DOFade(1, 1);
       
        // Replays the question-mark animation every 4 s after a 4 s delay. OnComplete and
        // OnReplayMode cancel it.
        InvokeRepeating("QuestionAnimRandom", 4f, 4f);
        ButterflyAnim();
        yield return new WaitForSeconds(1.5f);

        // On the first load, the wait lasts as long as the value ModeName returns, so input opens
        // only after the intro. Later loads voice the current object's name after a short pause.
        if (!IsGameLoadFirst)
        {
            IsGameLoadFirst = true;
            StartCoroutine(LionSpine_GamePlay.Instance.ShowingAlphabats());
            yield return new WaitForSeconds(LetterSounds.Instance.ModeName("LearnToCount"));
            InputController.Instance.EnableInput();
        }
        else
        {
            yield return new WaitForSeconds(.2f);
            StartCoroutine(LetterSounds.Instance.ObjectIs(ObjectName));
            StartCoroutine(LionSpine_GamePlay.Instance.ShowingAlphabats());
            yield return new WaitForSeconds(.2f);

            InputController.Instance.EnableInput();
        }
    }

    /// <summary>
    /// After 5 s, clears the tap count and returns every object to white, back to the toy_idole
    /// animation, with its Button enabled again. The Animator is disabled during the colour tween
    /// so it does not overwrite the colour.
    /// </summary>
    private IEnumerator CallingReset()
    {
        yield return new WaitForSeconds(5f);
        numbercount = 0;
        foreach (Transform child in MatchObjectPrefab.transform)
        {
            var childObjectName = child.transform.Find(child.name).gameObject;

            Color32 color = new Color32(255, 255, 255, 255);
            childObjectName.GetComponent<Animator>().enabled = false;

            childObjectName.GetComponent<Image>().DOColor(color, .5f).OnComplete(() =>
            {
                childObjectName.GetComponent<Animator>().enabled = true;
                childObjectName.GetComponent<Animator>().Play("toy_idole");
                childObjectName.GetComponent<Button>().enabled = true;
            });
        }
    }

    /// <summary>
    /// Spawns a new butterfly under MainBoard on each LoadData. Because it belongs to MainPanel, it
    /// is destroyed together with the panel.
    /// </summary>
    private void ButterflyAnim()
    {
      
        ButterFly = (GameObject)Instantiate(Resources.Load("Prefabs/butterfly_parent"));
        ButterFly.transform.SetParent(MainPanel.transform.Find("MainBoard").transform);
        ButterFly.name = "Butterfly";
        ButterFly.GetComponent<ButterflyAnim>().GamePlayButterFly();
    }
    /// <summary>
    /// Started by name once every object has been tapped, so that
    /// StopCoroutine("CallingResetAllComplete") in OnComplete, OnNext and the tap listener can stop
    /// it. After 6 s it clears the count, hides each Number1 overlay, resets its alpha to 0 so the
    /// next fade-in starts from transparent, and turns the buttons back on.
    /// </summary>
    private IEnumerator CallingResetAllComplete()
    {
        yield return new WaitForSeconds(6f);
        numbercount = 0;
        foreach (Transform child in MatchObjectPrefab.transform)
        {
            var childObjectName = child.transform.Find(child.name).gameObject;

            Color32 color = new Color32(255, 255, 255, 255);
            childObjectName.GetComponent<Animator>().enabled = false;
            childObjectName.transform.Find("Number1").gameObject.SetActive(false);
            Color colorTo1 = new Color(1f, 1f, 1f, 0f);
            childObjectName.transform.Find("Number1").GetComponent<Image>().color = colorTo1;

            childObjectName.GetComponent<Image>().DOColor(color, .5f).OnComplete(() =>
            {
                childObjectName.GetComponent<Animator>().enabled = true;
                childObjectName.GetComponent<Animator>().Play("toy_idole");
                childObjectName.GetComponent<Button>().enabled = true;
            });
        }
    }
    /// <summary>
    /// Invoked 0.7 s after a correct drop. It hides the Number1 overlays and returns the objects to
    /// idle. It leaves the buttons as they are, because OnComplete disables them soon after.
    /// </summary>
    private void ResetAllObjectiveOnComplete()
    {
        foreach (Transform child in MatchObjectPrefab.transform)
        {
            var childObjectName = child.transform.Find(child.name).gameObject;

            Color32 color = new Color32(255, 255, 255, 255);
            childObjectName.GetComponent<Animator>().enabled = false;
            childObjectName.transform.Find("Number1").gameObject.SetActive(false);

            childObjectName.GetComponent<Image>().DOColor(color, .5f).OnComplete(() =>
            {
                childObjectName.GetComponent<Animator>().enabled = true;
                childObjectName.GetComponent<Animator>().Play("toy_idole");
            });
        }
    }

    /// <summary>
    /// Triggers the Question animation on the answer slot text, then turns ResultRing off and on in
    /// the same call so it becomes active again and anything it starts when enabled begins again.
    /// </summary>
    private void QuestionAnimRandom()
    {
        MatchObject.transform.Find("Parent_Text/Text").GetComponent<Animator>().SetTrigger("Question");
        if (ResultRing != null)
        {
            ResultRing.SetActive(false);
            ResultRing.SetActive(true);
        }
    }
    /// <summary>
    /// The end of the range grows with the number of rounds solved. For example, with "0-20" and a
    /// completion count of 25, the end is 13, so Result is drawn from 1 to 12; with "0-10", the end
    /// stays at 6 until 10 rounds have been solved.
    /// </summary>
    private void RandomSeedGenration()
    {
        if (ConstantData.NumberGenerationRange == "0-20")
        {
            if (MatchNumberCompletionCount < 10)
            {
                RandomNumberEndRange = 6;
            }
            else if (MatchNumberCompletionCount >= 10 && MatchNumberCompletionCount < 20)
            {
                RandomNumberEndRange = 9;
            }
            else if (MatchNumberCompletionCount >= 20 && MatchNumberCompletionCount < 30)
            {
                RandomNumberEndRange = 13;
            }
            else if (MatchNumberCompletionCount >= 30 && MatchNumberCompletionCount < 40)
            {
                RandomNumberEndRange = 16;
            }
            else if (MatchNumberCompletionCount >= 40)
            {
                RandomNumberEndRange = 21;
            }
        }
        else if (ConstantData.NumberGenerationRange == "0-5")
        {
            RandomNumberEndRange = 6;
        }
        else if (ConstantData.NumberGenerationRange == "0-10")
        {
            if (MatchNumberCompletionCount < 10)
            {
                RandomNumberEndRange = 6;
            }
            else
            {
                RandomNumberEndRange = 11;
            }
        }

        // On a replay, the previous Result and options are kept.
        if (!IsReplay)
        {
            Result = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange);
            RandomNumberOption.Clear();

            RandomNumberOption.Add(Result);


            // Keeps drawing until two more distinct values are found, so the three options are
            // Result plus two different numbers from the same range.
            while (RandomNumberOption.Count < 3)
            {
                int random = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange);

                if (!RandomNumberOption.Contains(random))
                {
                    RandomNumberOption.Add(random);
                }
            }
        }

        // OnDisplayObject starts with a 0.2 s wait, but BottomPanelDisplay writes the option
        // labels at once.
        StartCoroutine(OnDisplayObject());
        BottomPanelDisplay();
    }

    /// <summary>
    /// Once the help has been completed (MatchObjectHelp is set on the first correct match), the
    /// options are shuffled. Before that, the order is fixed and Result, at index 0, goes into the
    /// middle tile Option_2, which matches the value the hint hand shows.
    /// </summary>
    private void BottomPanelDisplay()
    {
        if (PlayerPrefs.GetInt("MatchObjectHelp", 0) != 0)
        {
            // A Fisher–Yates shuffle. With three items, index 2 is swapped with a random index
            // from 0 to 2, then index 1 with a random index from 0 to 1. A replay shuffles the
            // kept values again.
            for (int i = RandomNumberOption.Count - 1; i > 0; i--)
            {
                int randomNumber = UnityEngine.Random.Range(0, i + 1);
                int temp = RandomNumberOption[i];
                RandomNumberOption[i] = RandomNumberOption[randomNumber];
                RandomNumberOption[randomNumber] = temp;
            }

            for (int i = 0; i < RandomNumberOption.Count; i++)
            {
                OptionPanel.Find("Option_" + (i + 1) + "/Option_" + (i + 1) + "/Text").GetComponent<Text>().text = RandomNumberOption[i].ToString();
            }
        }
        else
        {
            OptionPanel.Find("Option_1/Option_1/Text").GetComponent<Text>().text = RandomNumberOption[1].ToString();
            OptionPanel.Find("Option_2/Option_2/Text").GetComponent<Text>().text = RandomNumberOption[0].ToString();
            OptionPanel.Find("Option_3/Option_3/Text").GetComponent<Text>().text = RandomNumberOption[2].ToString();
        }
    }

    /// <summary>
    /// Spawns the object group for Result; for example, Result 4 loads MatchObject_4, which must
    /// contain Object_1 to Object_4. It then sets the image, animations and tap handling on each
    /// object and reveals the option tiles.
    /// </summary>
    private IEnumerator OnDisplayObject()
    {
        yield return new WaitForSeconds(.2f);
        //Instantiate the number of prefab according to question
        MatchObjectPrefab = StackManager.Instance.SpawnPrefabFromResources("PreFabs/GamePlay/Match_Object/MatchObject_" + Result, false);
        MatchObjectPrefab.transform.SetParent(ObjectPanel);
        MatchObjectPrefab.ResetRectTransform();


        //TO Randomize the image from the list
        if (!IsReplay)
        {
            // Takes a random unused image variant for this count and removes it from the pool, so
            // it is not picked again until the pool is refilled.
            if (RandomImageGenearation[Result - 1].Count > 0)
            {
                int index = UnityEngine.Random.Range(0, RandomImageGenearation[Result - 1].Count);
                randomNumberForImage = RandomImageGenearation[Result - 1][index];
                RandomImageGenearation[Result - 1].RemoveAt(index);
                var TargetObjectName = ImageName.ImageIndexList[Result - 1].ImageName[randomNumberForImage - 1];
                ImageNameToDisplay = string.Empty;
                // Builds the caption for the present popup; for example, count 4 gives "4 "
                // followed by the object's name.
                ImageNameToDisplay = Result + " " + TargetObjectName;
                ObjectName = TargetObjectName;
            }
            else
            {
                // The pool for this count is empty, so it is refilled with 1 to 5 before drawing.
                for (int j = 1; j <= 5; j++)
                {
                    RandomImageGenearation[Result - 1].Add(j);
                }
                int index = UnityEngine.Random.Range(0, RandomImageGenearation[Result - 1].Count);
                randomNumberForImage = RandomImageGenearation[Result - 1][index];
                RandomImageGenearation[Result - 1].RemoveAt(index);
                var TargetObjectName = ImageName.ImageIndexList[Result - 1].ImageName[randomNumberForImage - 1];
                ImageNameToDisplay = string.Empty;
                ImageNameToDisplay = Result + " " + TargetObjectName;
                ObjectName = TargetObjectName;
            }
          
        }


        // Sets up each of the Result objects in turn, with a 0.12 s gap between them so they pop
        // in one after another.
        for (int j = 0; j < Result; j++)
        {
            GameObject FirstObject = MatchObjectPrefab.transform.Find("Object_" + (j + 1) + "/Object_" + (j + 1)).gameObject;
            // Every object in a round uses the same sprite,
            // Texture/MatchObject/<Result>/<variant>.
            FirstObject.GetComponent<Image>().sprite = Resources.Load("Texture/MatchObject/" + Result + "/" + randomNumberForImage, typeof(Sprite)) as Sprite;
            // SetObjectivePosition is only called for counts from 2 to 10, and it receives the
            // image variant number.
            if (Result >= 2 && Result <= 10)
            {
                FirstObject.transform.parent.GetComponent<SetObjectivePosition>().OnSetPosition(randomNumberForImage);
            }

            FirstObject.GetComponent<Image>().SetNativeSize();

            FirstObject.transform.parent.gameObject.SetActive(true);
            FirstObject.transform.DOPunchScale(new Vector2(0.25f, 0.25f), 0.2f, 1, 1f);
            FirstObject.GetComponent<Animator>().SetTrigger("intro");
            // Counts a tap on this object. Taps are ignored while input is off, while a tile is
            // held, or while the object is in the Obj_CompleteWave state. When the count reaches
            // Result, the reset countdown is stopped and started again, so only one countdown is
            // running.
            FirstObject.GetComponent<Button>().onClick.AddListener(() => {

                if (InputController.canInput && !IsTouch)
                {
                    if (!FirstObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Obj_CompleteWave"))
                    {
                        numbercount++;
                        if (numbercount == Result)
                        {
                            StopCoroutine("CallingResetAllComplete");
                            StartCoroutine("CallingResetAllComplete");
                        }

                        // CountNumberDisplay turns this object's Button off, so each object is
                        // counted only once until a reset turns it back on.
                        CountNumberDisplay(FirstObject, numbercount);
                    }
                }
            });

            StartCoroutine(PlayClip(ObjectPopSound));

            yield return new WaitForSeconds(.12f);
            FirstObject.GetComponent<Animator>().SetTrigger("Idle");
        }

        yield return new WaitForSeconds(.12f);
        //To Diaplay the option at Bottom
        foreach (Transform child in OptionPanel)
        {
            child.GetChild(0).gameObject.SetActive(true);
            child.GetComponent<Animator>().SetTrigger("Intro-HighLight");
            StartCoroutine(PlayClip(ObjectPopSound));
            yield return new WaitForSeconds(.2f);
        }
        //Display Text
        MatchObject.transform.Find("Parent_Text/Text").GetComponent<Text>().DOFade(1, 1);
        //Help
        yield return new WaitForSeconds(.5f);
        // The hint hand appears only until the first correct match has been saved. It shows
        // RandomNumberOption[0], which is still Result here because the unshuffled order is used.
        if (PlayerPrefs.GetInt("MatchObjectHelp", 0) == 0)
        {
            HelpObject = GameObject.Instantiate(Resources.Load("Prefabs/Hand_ClickParent", typeof(GameObject))) as GameObject;
            HelpObject.transform.SetParent(OptionPanel.transform.parent);
            HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(23f, -205f);
            HelpObject.GetComponent<RectTransform>().transform.localScale = Vector3.one;
            HelpObject.transform.Find("hand_click/shape/Text").gameObject.SetActive(true);
            HelpObject.transform.Find("hand_click/shape/Text").GetComponent<Text>().text = RandomNumberOption[0].ToString();
            HelpObject.transform.Find("hand_click/shape").GetComponent<Image>().sprite = Resources.Load("Texture/Help/Green-button", typeof(Sprite)) as Sprite;
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().enabled = true;
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().SetTrigger("MatchHint");
        }
    }

    /// <summary>
    /// Marks a tapped object with its running count; for example, the third tap shows the sprite
    /// for "3". It also voices the number and plays the lion's encouragement.
    /// </summary>
    private void CountNumberDisplay(GameObject Object, int count)
    {
        Object.GetComponent<Button>().enabled = false;
        // A short input block, so a quick double tap cannot count two objects at once.
        InputController.Instance.DisableInputForDelay(.5f);

        //play object Sound
        PlayObjectSound(count);

        //lion animation
        LionSpine_GamePlay.Instance.MotivateAnimation(count);

        Sprite CurrentSprite = Resources.Load("Texture/CountNumber/" + count, typeof(Sprite)) as Sprite;
        Object.transform.Find("ParentNumber/Number").GetComponent<Image>().sprite = CurrentSprite;
        Object.transform.Find("ParentNumber/Number").GetComponent<Image>().SetNativeSize();
        Object.transform.Find("ParentNumber/Number").gameObject.SetActive(true);

        Object.GetComponent<Animator>().SetTrigger("toy_select");
        Object.transform.Find("ParentNumber/Number").GetComponent<Animator>().SetTrigger("NumberFading");

        // Number1 is a lasting copy of the count sprite. After a 1 s delay it fades to full alpha
        // over 1.5 s, and it stays visible until CallingResetAllComplete or
        // ResetAllObjectiveOnComplete hides it.
        GameObject object1 = Object.transform.Find("Number1").gameObject;
        object1.gameObject.SetActive(true);
        object1.GetComponent<Image>().sprite = CurrentSprite;
        object1.GetComponent<Image>().SetNativeSize();
        Color colorTo = new Color(1f, 1f, 1f, 1f);
        object1.GetComponent<Image>().DOColor(colorTo, 1.5f).SetDelay(1f);

        // Takes a selection burst from the particle pool and centres it on the number.
        Transform Toy_Select = ParticleSpawner.ParticlePool.Spawn("toy_select");
        Toy_Select.SetParent(Object.transform.Find("ParentNumber").transform);
        Toy_Select.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        Toy_Select.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    /// <summary>
    /// Turns numbers 1 to 20 into the word keys given to LetterIs and stores the returned delay in
    /// SoundDelay. Any other number plays nothing and leaves SoundDelay as it was.
    /// </summary>
    public void PlayObjectSound(int number)
    {
        switch (number)
        {
            case 1:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("One");
            break;
            case 2:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Two");
            break;
            case 3:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Three");
            break;
            case 4:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Four");
            break;
            case 5:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Five");
            break;
            case 6:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Six");
            break;
            case 7:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Seven");
            break;
            case 8:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Eight");
            break;
            case 9:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Nine");
            break;
            case 10:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Ten");
            break;
            case 11:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Eleven");
            break;
            case 12:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Twelve");
            break;
            case 13:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Thirteen");
            break;
            case 14:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Fourteen");
            break;
            case 15:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Fifteen");
            break;
            case 16:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Sixteen");
            break;
            case 17:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Seventeen");
            break;
            case 18:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Eighteen");
            break;
            case 19:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Nineteen");
            break;
            case 20:
            SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Twenty");
            break;

            default:
                break;
        }
    }


    #endregion
    #region TouchController
    /// <summary>
    /// Handles touch input only. A single drag is tracked through targetFingerId, so extra fingers
    /// cannot start a second drag.
    /// </summary>
    private void Update()
    {

        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                // A new drag can begin only when no finger already owns one.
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
                    // Any finger that ends or is cancelled is passed on; OnTouchEnd ignores
                    // fingers other than the one that owns the drag.
                    if (InputController.canInput)
                    {
                        OnTouchEnd(touch.fingerId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts the screen point to world space and casts a zero-length 2D ray there, which returns
    /// the collider under the finger.
    /// </summary>
    private void OnTouchStart(Vector3 position, int fingerid)
    {
        Vector2 _touch = Camera.main.ScreenToWorldPoint(position);
        RaycastHit2D hit = Physics2D.Raycast(_touch, Vector2.zero);
        if (hit.collider != null)
        {
            ismousepress = true;
            SelectedTouchPiece = ReturnClickedObjects(hit, position, fingerid);
            if (SelectedTouchPiece != null)
            {
                IsTouch = true;
                LionSpine_GamePlay.Instance.isObjectiveMove = true;
                // The number to voice is read from the tile's child Text, so the label must hold
                // only the number.
                var TextNumber = SelectedTouchPiece.transform.Find("Text").GetComponent<Text>().text;
                PlayObjectSound(int.Parse(TextNumber));
                // The pick-up sound plays 0.1 s after the number is voiced.
                StartCoroutine(PlayClip(ObjectPickSound, .1f));
                oldposition = SelectedTouchPiece.transform.position;
            }

        }
    }

    /// <summary>
    /// Objects that are already selected, or whose Button is disabled, get the DumyIdle trigger so
    /// they keep their counted state; all others get Idle.
    /// </summary>
    private void SetToIdle()
    {
        foreach (Transform child in MatchObjectPrefab.transform)
        {
            if (child.transform.Find(child.name).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("toy_select") || !child.transform.Find(child.name).GetComponent<Button>().isActiveAndEnabled)
            {
                child.transform.Find(child.name).GetComponent<Animator>().SetTrigger("DumyIdle");
            }
            else
            {
                child.transform.Find(child.name).GetComponent<Animator>().SetTrigger("Idle");
            }
        }
    }

    /// <summary>
    /// Handles two kinds of hit. Tapping the "?" text pulses all the objects as a hint and returns
    /// null. A hit on a collider whose name contains "Option" starts a drag and returns that tile.
    /// Anything else returns null.
    /// </summary>
    private GameObject ReturnClickedObjects(RaycastHit2D hit, Vector3 _touch, int fingerId)
    {
        GameObject result = null;
        SelectedTouchPiece = null;

        if (hit.collider != null && hit.collider.name == "Text" && hit.collider.GetComponent<Text>().text == "?")
        {
            if (InputController.canInput)
            {
                // Blocks input for 0.8 s, which covers the 0.5 s grow and most of the 0.5 s shrink
                // of each pulse.
                InputController.Instance.DisableInputForDelay(0.8f);
                foreach (Transform child in MatchObjectPrefab.transform)
                {
                    child.DOScale(new Vector3(1.1f, 1.1f, 0), .5f).OnComplete(() => {
                        child.DOScale(new Vector3(1f, 1f, 0), .5f);
                    });
                }
            }
        }



        if (hit.collider != null && hit.collider.name.Contains("Option"))
        {
            if (HelpObject != null)
            {
                Destroy(HelpObject);
            }
            // The lion's prompt, the help hand and the close control are stopped for the length of
            // the drag.
            CancelInvoke("ShowAlphabets");
            CloseSlider.GetComponent<GraphicRaycaster>().enabled = false;

            IsObjectMatch = false;
            targetFingerId = fingerId;
            result = hit.collider.gameObject;
            ismousepress = true;
            // Raises the tile's canvas to sorting order 7 so it draws above the board while
            // dragged. OnTouchEnd sets it back to 3.
            result.GetComponentInParent<Canvas>().overrideSorting = true;
            result.GetComponentInParent<Canvas>().sortingOrder = 7;
            result.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Toy_Trail = ParticleSpawner.ParticlePool.Spawn("toy_trail");
            Toy_Trail.SetParent(result.transform);
            Toy_Trail.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            Toy_Trail.GetComponent<RectTransform>().localScale = Vector3.one;
            // The parent Animator is turned off so it cannot override the tile's position during
            // the drag. A miss turns it back on.
            result.transform.parent.GetComponent<Animator>().enabled = false;
        }

        return result;
    }

    /// <summary>
    /// Moves the held tile to the finger's world position. Only x and y are set, so the tile's z is
    /// not kept.
    /// </summary>
    private void OnTouchDrag(Vector3 position, int fingerid)
    {

        if (SelectedTouchPiece != null && targetFingerId == fingerid)
        {
            Vector2 _touch = Camera.main.ScreenToWorldPoint(position);
            SelectedTouchPiece.transform.position = new Vector2(_touch.x, _touch.y);
        }
    }

    /// <summary>
    /// Ends the drag for the owning finger and decides between a match and a miss.
    /// </summary>
    private void OnTouchEnd(int fingerid)
    {
        if (InputController.canInput)
        {

            if (targetFingerId == fingerid)
            {
                LionSpine_GamePlay.Instance.isObjectiveMove = false;
                targetFingerId = -1;
                ismousepress = false;
                CloseSlider.GetComponent<GraphicRaycaster>().enabled = true;
                if (SelectedTouchPiece != null)
                {
                    InvokeRepeating("ShowAlphabets", 13, 13);
                    IsTouch = false;
                    if (ButterFly != null)
                    {
                        ButterFly.GetComponent<ButterflyAnim>().StartCoroutine("setVal");
                    }
                    if (Toy_Trail.gameObject != null)
                    {
                        Destroy(Toy_Trail.gameObject);
                    }
                    InputController.Instance.DisableInputForDelay(.5f);

                    SelectedTouchPiece.GetComponentInParent<Canvas>().sortingOrder = 3;
                    // Distance in world units between the tile and the answer slot. A value under
                    // 2 counts as a drop on the slot.
                    float distance = Vector2.Distance(SelectedTouchPiece.transform.position, MatchObject.transform.position);


                    if (distance < 2)
                    {
                        // Compares the numbers as text; for example, Result 7 matches only a tile
                        // labelled "7".
                        if (Result.ToString() == SelectedTouchPiece.transform.Find("Text").GetComponent<Text>().text)
                        {
                            // Records that the help is done, so later rounds shuffle the options
                            // and skip the hint hand.
                            PlayerPrefs.SetInt("MatchObjectHelp", 1);

                            StartCoroutine(PlayClip(RightMatchSound));
                            // ResetAllObjectiveOnComplete runs 0.7 s later, while OnComplete
                            // carries on. SelectedTouchPiece is not cleared here because
                            // OnComplete still uses it.
                            Invoke("ResetAllObjectiveOnComplete", 0.7f);
                            StartCoroutine("OnComplete");
                            IsObjectMatch = true;                            
                        }
                        else
                        {
                            SelectedTouchPiece.transform.parent.GetComponent<Animator>().enabled = true;
                            SelectedTouchPiece.transform.parent.GetComponent<Animator>().SetTrigger("Idle");

                            LionSpine_GamePlay.Instance.WrongAnimationCall();
                            // The wrong-match sound plays only if the tile has moved more than 100
                            // units from its parent's origin. The distance is measured before the
                            // tile is put back.
                            float dist = Vector2.Distance(new Vector2(0, 0), SelectedTouchPiece.transform.localPosition);

                            if (dist > 100f)
                            {
                                StartCoroutine(PlayClip(WrongMatchSound));
                            }

                            SelectedTouchPiece.transform.position = oldposition;
                            SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
                            SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1).OnComplete(() =>
                            {
                            });
                            SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");
                            // Clearing the selection means a later OnWrongMatch does nothing for
                            // this tile.
                            SelectedTouchPiece = null;
                        }
                    }
                    else
                    {
                        // Dropped away from the slot: the same return to the starting place as a
                        // wrong number, but without the lion's wrong-answer animation.
                        float dist = Vector2.Distance(new Vector2(0, 0), SelectedTouchPiece.transform.localPosition);

                        if (dist > 100f)
                        {
                            StartCoroutine(PlayClip(WrongMatchSound));
                        }
                        SelectedTouchPiece.transform.parent.GetComponent<Animator>().enabled = true;
                        SelectedTouchPiece.transform.parent.GetComponent<Animator>().SetTrigger("Idle");
                        SelectedTouchPiece.transform.position = oldposition;
                        SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
                        SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1).OnComplete(() =>
                        {
                        });
                        SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");
                        SelectedTouchPiece = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays the celebration for a correct drop: the tile settles into the slot and fades, confetti
    /// and the present popup appear, the count and object name are voiced, and the Next button
    /// slides in. It relies on SelectedTouchPiece still being set.
    /// </summary>
    private IEnumerator OnComplete()
    {
        StopCoroutine("CallingResetAllComplete");
        CancelInvoke("ShowAlphabets");
        InputController.Instance.DisableInputForDelay(2f);
        CancelInvoke("QuestionAnimRandom");

        Rabbit_Gameplay.instance.OnRightMatch();
        LionSpine_GamePlay.Instance.HappyJump();

        yield return new WaitForSeconds(0f);
        // Moves the tile into the answer slot, centres it and turns off its collider so it cannot
        // be picked up again.
        SelectedTouchPiece.transform.SetParent(MatchObject.transform);
        
        SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;

        SelectedTouchPiece.transform.DOPunchScale(new Vector2(0.3f, 0.3f), 0.2f, 3, .2f).OnComplete(() =>
        {
            SelectedTouchPiece.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), .3f);
            SelectedTouchPiece.transform.Find("Text").transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), .3f);
            SelectedTouchPiece.GetComponent<Image>().DOColor(new UnityEngine.Color(1f, 1f, 1f, 0.1f), .3f).OnComplete(() =>
            {
                SelectedTouchPiece.SetActive(false);
            });
        });
        SelectedTouchPiece.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
        SelectedTouchPiece.GetComponent<BoxCollider2D>().enabled = false;
        SelectedTouchPiece.GetComponent<Canvas>().sortingOrder = 2;
        Transform Back_effect = ParticleSpawner.ParticlePool.Spawn("font_back_effect");
        Back_effect.SetParent(SelectedTouchPiece.transform.parent);
        Back_effect.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        Back_effect.GetComponent<RectTransform>().localScale = Vector3.one;

        // Replaces "?" with the answer, so tapping the slot text no longer matches the hint check
        // in ReturnClickedObjects.
        MatchObject.transform.Find("Parent_Text/Text").GetComponent<Text>().text = Result.ToString();

        MatchObject.GetComponent<Image>().enabled = false;
        yield return new WaitForSeconds(.3f);
        StartCoroutine(PlayClip(audienceSound));
        if (OptionPanel != null)
        {
            foreach (Transform child in OptionPanel.transform)
            {
                child.Find(child.name).DOScale(new Vector3(0f, 0f, 0f), .2f);
            }
        }

        yield return new WaitForSeconds(.45f);

        StartCoroutine(PlayClip(BoardParticleSound));
        Transform board_particles = ParticleSpawner.ParticlePool.Spawn("board_particles");
        board_particles.SetParent(MainPanel.transform.Find("MainBoard").transform);
        board_particles.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        board_particles.GetComponent<RectTransform>().localScale = new Vector3(1f, 1.47f, 1f);
        // Moves the board content down 72 units to make room for the popup.
        MainPanel.transform.Find("MainBoard/MainBoardContent").GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, -72f), 0.4f);



        yield return new WaitForSeconds(1f);
        MainPanel1 = StackManager.Instance.SpawnPrefabFromResources("Prefabs/popup_present", false);
        MainPanel1.transform.SetParent(MainPanel.transform);
        MainPanel1.transform.GetComponent<RectTransform>().localScale = Vector3.one;
        MainPanel1.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);

        MainPanel1.transform.Find("object").GetComponent<Image>().sprite = Resources.Load("Texture/MatchObject/" + Result + "/" + randomNumberForImage, typeof(Sprite)) as Sprite;
        MainPanel1.transform.Find("text/Text").GetComponent<Text>().text = ImageNameToDisplay;
        MainPanel1.transform.Find("object").GetComponent<Image>().SetNativeSize();

        float Height = MainPanel1.transform.Find("object").GetComponent<RectTransform>().sizeDelta.y;
        float Width = MainPanel1.transform.Find("object").GetComponent<RectTransform>().sizeDelta.x;

        // Scales the popup image by count: 1 gives 60%, 2 gives 80%, 3 and 4 stay native, 5 to 10
        // give 150%, and 11 or more give 200%. For example, a 200×100 native size at Result 6
        // becomes 300×150.
        if (Result == 1)
        {
            MainPanel1.transform.Find("object").GetComponent<RectTransform>().sizeDelta = new Vector2((Width * 0.6f), (Height * 0.6f));
        }
        else if (Result == 2)
        {
            MainPanel1.transform.Find("object").GetComponent<RectTransform>().sizeDelta = new Vector2((Width * 0.8f), (Height * 0.8f));
        }
        else if (Result >= 5 && Result <= 10)
        {
            MainPanel1.transform.Find("object").GetComponent<RectTransform>().sizeDelta = new Vector2(Width + Width / 2, Height + Height / 2);
        }
        else if (Result >= 11)
        {
            MainPanel1.transform.Find("object").GetComponent<RectTransform>().sizeDelta = new Vector2(Width + (Width), Height + (Height));
        }
        //voice over
        PlayObjectSound(Result);
        yield return new WaitForSeconds(SoundDelay);
        StartCoroutine(LetterSounds.Instance.ObjectIs(ObjectName));
       
        yield return new WaitForSeconds(0.8f);
        LionSpine_GamePlay.Instance.LionWhistle();
        yield return new WaitForSeconds(.7f);

        Confitti = ParticleSpawner.ParticlePool.Spawn("confetti_numbers");
        Confitti.SetParent(transform);
        Confitti.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(0f, 340f);
        Confitti.GetComponent<RectTransform>().localScale = new Vector3(1f, 1.47f, 1f);

        StartCoroutine(BgmusicChange.Instance.TaskComplete23());
       
        // Turns off every object's Button so counting stops once the round is solved.
        foreach (Transform child in MatchObjectPrefab.transform)
        {
            GameObject childObjectName = child.transform.Find(child.name).gameObject;

            childObjectName.GetComponent<Button>().enabled = false;
        }
        // Raises progress for the next RandomSeedGenration. It is written to PlayerPrefs only in
        // OnClose or on pause.
        MatchNumberCompletionCount++;
        // Slides the Next button into view, then highlights it.
        NxtBtn.transform.DOLocalMoveY(-265f, 0.45f, true).OnComplete(() => {
            NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");
        });
    }


    /// <summary>
    /// Ignored while input is blocked. It stops the pending reset and the lion's prompts, then runs
    /// the transition to the next round.
    /// </summary>
    public void OnNext()
    {
        if (InputController.canInput)
        {
            ObjectName = string.Empty;
            StopCoroutine("CallingResetAllComplete");
            LionSpine_GamePlay.Instance.isObjectiveMove = false;
            CancelInvoke("ShowAlphabets");
            LionSpine_GamePlay.Instance.Idle();
            StartCoroutine("OnNextButtonClick");
        }
    }

    /// <summary>
    /// Clears the popup, the confetti and the current panel, then counts this press. Presses 2, 8
    /// and 14 show GoodJob, 5 shows the sticker screen, 11 the gift box and 17 the stamp screen;
    /// any other press spawns a new panel and starts LoadData. A reward screen takes the place of a
    /// round, and the following press removes it.
    /// </summary>
    private IEnumerator OnNextButtonClick()
    {
        closeBtn.SetActive(false);
        numbercount = 0;
        if (Confitti != null)
        {
            Destroy(Confitti.gameObject);
        }
        if (MainPanel1 != null)
        {
            Destroy(MainPanel1);
        }
        IsReplay = false;
        MotivatedScreenCount++;
        AudioManager.Instance.PlayButtonClickSound();
        // Checked in this order; the first reward screen found is removed. The rabbit moves after
        // GoodJob and hides after the sticker screen.
        if (GoodJob != null)
        {
            StartCoroutine(RabbitRunning.instance.RabbitMoveAfterGoodJOb());
            Destroy(GoodJob);
        }
        else if (StampCollection != null)
        {
            Destroy(StampCollection);
            // Reset after the count was already raised above. For example, the press after the
            // stamp screen takes the count to 18, and this sets it back to 0, so that press spawns
            // a panel and the cycle starts over.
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
        NxtBtn.transform.DOLocalMoveY(-610f, 0.2f, true).SetEase(Ease.Linear);
        if (MotivatedScreenCount == 2 || MotivatedScreenCount == 8 || MotivatedScreenCount == 14)
        {
            // Input is blocked for each screen's own timing, so presses during the transition are
            // ignored.
            InputController.Instance.DisableInputForDelay(3.5f);          
            GoodJob = StackManager.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GoodJob", false);
            GoodJob.transform.SetParent(transform);
            GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92f, 0f, 0);
            GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;
            ReplayBtn.SetActive(false);
        }
        else if (MotivatedScreenCount == 17)
        {
            InputController.Instance.DisableInputForDelay(4f);
            StartCoroutine(LionSpine_GamePlay.Instance.LionTransation());
            yield return new WaitForSeconds(0.25f);

            StampCollection = StackManager.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/StampCollect/StampCollection", false);
            StampCollection.transform.SetParent(transform);
            StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
            StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            StampCollection.transform.DOLocalMoveX(0f, 2.5f, true).SetEase(Ease.Linear).OnComplete(() =>
            {

                StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(0f));
                StartCoroutine(LionSpine_GamePlay.Instance.ShowingAlphabats());
            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");

            ReplayBtn.SetActive(false);
        }
        else if (MotivatedScreenCount == 11)
        {
            InputController.Instance.DisableInputForDelay(4.2f);
            StartCoroutine(LionSpine_GamePlay.Instance.LionTransation());
            yield return new WaitForSeconds(0.25f);

            ConstantData.isGiftBoxPressed = false;
            GiftCollect = StackManager.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GiftBox", false);
            GiftCollect.transform.SetParent(transform);
            GiftCollect.GetComponent<RectTransform>().localScale = Vector3.one;
            GiftCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            GiftCollect.transform.DOLocalMoveX(0f, 2.5f, true).SetEase(Ease.Linear).OnComplete(() =>
            {

            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            yield return new WaitForSeconds(2.5f);
            LionSpine_GamePlay.Instance.Idle();

        }
        else if (MotivatedScreenCount == 5)
        {
            InputController.Instance.DisableInputForDelay(4.2f);
            StartCoroutine(LionSpine_GamePlay.Instance.LionTransation());
            StickerCollection = StackManager.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/CollectSticker", false);
            StickerCollection.transform.SetParent(transform);
            StickerCollection.GetComponent<RectTransform>().localScale = Vector3.one;
            StickerCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            ReplayBtn.SetActive(false);
            yield return new WaitForSeconds(0.25f);
            yield return new WaitForSeconds(0.5f);
            StickerCollection.transform.DOLocalMoveX(0f, 2.5f, true).SetEase(Ease.Linear).OnComplete(() =>
            {

            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
        }
        else
        {
            InputController.Instance.DisableInputForDelay(4f);
            StartCoroutine(LionSpine_GamePlay.Instance.LionTransation());
            StartCoroutine(BgmusicChange.Instance.StartPlayAgain());
            yield return new WaitForSeconds(0.25f);

            // The new panel starts off to the right at x 1873 and slides to 0 over 2.5 s.
            MainPanel = StackManager.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Match_Object/MatchObject_MainPanel", false);
            MainPanel.transform.SetParent(this.gameObject.transform);
            MainPanel.transform.GetComponent<RectTransform>().localScale = Vector3.one;
            MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            MainPanel.transform.DOLocalMoveX(0f, 2.5f, true).SetEase(Ease.Linear);
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            // LoadData starts at 2.45 s, just before the 2.5 s slide finishes.
            yield return new WaitForSeconds(2.45f);
            StartCoroutine("LoadData");
        }
    }

    /// <summary>
    /// Public coroutine that stores the completion count and then zeroes it in memory; the next
    /// Start reads it back from PlayerPrefs. It stops running sequences, clears the stamp screen,
    /// and hides the background and the lion in steps.
    /// </summary>
    public IEnumerator OnClose()
    {
        PlayerPrefs.SetInt("MatchNumberCompletionCount", MatchNumberCompletionCount);
        MatchNumberCompletionCount = 0;
        StopCoroutine("OnComplete");
        CancelInvoke("ShowAlphabets");
        StopCoroutine("OnNextButtonClick");
        yield return new WaitForSeconds(.4f);
        if (StampCollection != null)
        {
            Destroy(StampCollection);
            MotivatedScreenCount = 0;
        }
        LionSpine_GamePlay.Instance.Idle();
        InputController.Instance.DisableInputForDelay(2.2f);
        yield return new WaitForSeconds(.2f);
        GameplayBg.SetActive(false);
        yield return new WaitForSeconds(.1f);
        Lion.SetActive(false);
        if (Confitti != null)
        {
            Destroy(Confitti.gameObject);
        }
        IsGameLoadFirst = false;
    }

    /// <summary>
    /// Plays a clip once on this object's AudioSource, only when sound is enabled. A Delay of 0
    /// plays it at once; any other value waits that many seconds first.
    /// </summary>
    private IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0)
    {
        if (AudioManager.Instance.isSoundEnabled)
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
    /// Cancels a drag in progress and returns the tile, in the same way as a miss. It does nothing
    /// after a correct match or when no tile is held, and it restarts the lion's prompts.
    /// </summary>
    public void OnWrongMatch()
    {
        if (!IsObjectMatch)
        {
            if (SelectedTouchPiece != null)
            {

                LionSpine_GamePlay.Instance.isObjectiveMove = false;

                SelectedTouchPiece.transform.parent.GetComponent<Animator>().enabled = true;
                SelectedTouchPiece.transform.parent.GetComponent<Animator>().SetTrigger("Idle");
                LionSpine_GamePlay.Instance.WrongAnimationCall();
                StartCoroutine(PlayClip(WrongMatchSound, 0.1f));
                SelectedTouchPiece.transform.position = oldposition;
                SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
                SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1);
                SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");


                targetFingerId = -1;
                if (Toy_Trail != null)
                {
                    Destroy(Toy_Trail.gameObject);
                }
                SelectedTouchPiece = null;
                CloseSlider.GetComponent<GraphicRaycaster>().enabled = true;
                InvokeRepeating("ShowAlphabets", 13, 13);
            }
        }
    }

    /// <summary>
    /// When the app is paused, it saves progress and cancels any held tile. Clearing IsTouch lets
    /// object taps work again after a drag was cut off.
    /// </summary>
    private void OnApplicationPause(bool IsPaused)
    {
        if (IsPaused)
        {
            PlayerPrefs.SetInt("MatchNumberCompletionCount", MatchNumberCompletionCount);
            IsTouch = false;
            OnWrongMatch();
        }
    }
    /// <summary>
    /// When focus returns, any drag that was cut off is cancelled in the same way.
    /// </summary>
    void OnApplicationFocus(bool IsFocus)
    {
        if (IsFocus)
        {
            IsTouch = false;
            OnWrongMatch();
        }
    }
    #endregion
    #region Replay
    public void OnReplay()
    {
        StartCoroutine(OnReplayMode());
    }

    /// <summary>
    /// Rebuilds the panel in place with IsReplay set, so the same Result, options and image come
    /// back. The panel is placed at the centre without sliding, and LoadData runs 0.5 s later.
    /// </summary>
    private IEnumerator OnReplayMode()
    {
        if (Confitti != null)
        {
            Destroy(Confitti.gameObject);
        }
        AudioManager.Instance.PlayButtonClickSound();
        IsReplay = true;
        numbercount = 0;
        CancelInvoke("QuestionAnimRandom");
        StopCoroutine("OnComplete");
        ReplayBtn.SetActive(false);
        if (MainPanel != null)
        {
            Destroy(MainPanel);
        }
        LionSpine_GamePlay.Instance.Idle();
        NxtBtn.transform.DOLocalMoveY(-610f, 0.2f, true).SetEase(Ease.Linear);
     
        StartCoroutine(BgmusicChange.Instance.StartPlayAgain());
        MainPanel = StackManager.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Match_Object/MatchObject_MainPanel", true);
        MainPanel.transform.SetParent(this.gameObject.transform);
        MainPanel.transform.GetComponent<RectTransform>().localScale = Vector3.one;
        MainPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("LoadData");
    }
    #endregion
}
