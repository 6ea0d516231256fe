/*
 * Runs one round of an addition exercise for young learners: it draws two operands whose sum stays
 * inside a difficulty range, shows them as coloured numbers and as two groups of tappable
 * pictures, and offers three numbered blocks of which one holds the sum. Start spawns the main
 * panel and starts LoadData, which calls OnRandomGeneration; that fills the equation and starts
 * OnDisplayObject, which builds the picture groups and then BottomPanelDisplay for the answer
 * blocks. Update routes touches through OnTouchStart, OnTouchDrag and OnTouchEnd so a block can be
 * dragged onto the result slot, and a correct drop runs OnComplete, OnCompleteCountAnim and
 * OncompleteWave. OnNext, OnReplay and OnClose end a round, with OnNextPress sometimes showing a
 * reward screen instead of a new round. Static counters and the shared operand, Result and
 * selection fields carry state between these coroutines.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Most members are reached through the Singleton base and through Unity messages, Invoke and
/// coroutines started by name, so renaming a method also means updating the string literals that
/// refer to it.
/// </summary>
public class AddLearning_GamePlay : Singleton<AddLearning_GamePlay> {

    GameObject NxtBtn;
    GameObject ReplayBtn;
    GameObject closeBtn;
    public GameObject CloseSlider;
    public GameObject GameplayBg;
    GameObject ButterFly;
    GameObject HelpObject;
    GameObject ResultRing;
    GameObject MainPanel;
    GameObject FirstTypeObjects;
    GameObject SecondTypeObjects;
    GameObject MatchObject;
    GameObject SelectedTouchPiece;
    GameObject AddLearningPanel_Left;
    GameObject AddLearningPanel_Right;
    GameObject GoodJob, StampCollection, GiftCollect, Lion, StickerCollection;

    /// <summary>
    /// First_Random_Number and Second_Random_number are the operands and Result is their sum.
    /// NumberCount is how many pictures have been tapped in the current count, RetryCount is the
    /// number of wrong drops saved with the equation, and ZeroCount is the number of completed
    /// rounds, used to allow zero as an operand.
    /// </summary>
    int First_Random_Number, Second_Random_number,
        Result, NumberCount, RetryCount, ZeroCount;

    /// <summary>
    /// IsReplay keeps the previous numbers when the panel is rebuilt. IsObjectMatch becomes true
    /// after a correct drop and makes WrongMatch do nothing. IsZeroGenerated records that an
    /// operand of 0 has been drawn, IsGameLoadFirst picks the intro path in LoadData, and IsTouch
    /// is true while a block is held, which blocks picture taps.
    /// </summary>
    bool IsReplay, ismousepress,
        IsObjectMatch, IsZeroGenerated, IsGameLoadFirst, IsTouch;

    /// <summary>
    /// Finger id of the touch that is dragging a block; -1 means no drag is in progress, and Update
    /// only starts a new drag while it is -1.
    /// </summary>
    int targetFingerId = -1;

    /// <summary>
    /// Bounds passed to the int form of UnityEngine.Random.Range, whose upper bound is exclusive,
    /// so an end of 6 yields at most 5. They are static, so their values persist across instances,
    /// and OnRandomGeneration rewrites both before each draw.
    /// </summary>
    static int RandomNumberEndRange = 1;
    static int RandomNumberStartRange = 1;

    /// <summary>
    /// World position of the held block when it was picked up; every failed drop snaps the block
    /// back here.
    /// </summary>
    Vector3 oldposition;

    /// <summary>
    /// Static counters that survive a reload of this component. AddLearningCompletionCount is also
    /// saved to PlayerPrefs by OnClose and OnApplicationPause and read back in Start.
    /// RandomImageNumber indexes both RandomNumberImage and ColorCodeList, so both lists must have
    /// at least 20 entries.
    /// </summary>
    static int MotivatedScreenCount,
               AddLearningCompletionCount,
               RandomImageNumber;

    /// <summary>
    /// Holds the values 1 to 20 after Start, used as picture sprite names and as the key for
    /// OnObjectSounds.
    /// </summary>
    List<int> RandomNumberImage = new List<int>(20);
    /// <summary>
    /// Answer choices for the blackboard: Result first, then two distinct other values drawn from
    /// the same range.
    /// </summary>
    List<int> RandomNumberOption = new List<int>(3);
    /// <summary>
    /// Each entry is two comma-separated hex colours without a '#', the first for Number1 and the
    /// second for Number2.
    /// </summary>
    List<string> ColorCodeList = new List<string>();

    [Header("GamePlaySound :")]
    //GamePLaySound
    public AudioClip ObjectPopSound;
    public AudioClip ObjectPickSound;
    public AudioClip RightMatchSound;
    public AudioClip WrongMatchSound;
    public AudioClip BoardParticleSound;
    public AudioClip audienceSound;

    /// <summary>
    /// Particle instances taken from ParticleSpawner's pool; Toy_Trail follows the dragged block
    /// and Confitti is removed on next, replay or close.
    /// </summary>
    Transform Toy_Trail;
    Transform Confitti;

    /// <summary>
    /// Order matters here: the colour list and the picture list must be filled and MainPanel
    /// spawned before LoadData runs, because LoadData and OnRandomGeneration index these lists and
    /// look up paths under MainPanel.
    /// </summary>
    void Start() {


        ColorCodeListGeneration();

        closeBtn = transform.Find("GamePlayClose/Slider").gameObject;

        // Reads the saved completion count, defaulting to 0 when no value was stored; this count
        // sets the difficulty range in OnRandomGeneration.
        if (PlayerPrefs.GetInt("AddLearningCompletionCount", 0) != 0) {
            AddLearningCompletionCount = PlayerPrefs.GetInt("AddLearningCompletionCount");
        } else {
            AddLearningCompletionCount = 0;
        }

        // Initial bounds from the chosen range setting; an unrecognised setting leaves the
        // previous static values, and OnRandomGeneration recomputes both anyway.
        if (ConstantData.NumberGenerationRange == "0-10") {
            RandomNumberStartRange = 0;
            RandomNumberEndRange = 11;
        } else if (ConstantData.NumberGenerationRange == "0-5") {
            RandomNumberStartRange = 0;
            RandomNumberEndRange = 6;
        } else if (ConstantData.NumberGenerationRange == "0-20") {
            RandomNumberStartRange = 0;
            RandomNumberEndRange = 21;
        }

        // Fills RandomNumberImage with 1 to 20, so index 0 maps to picture and sound 1.
        for (int i = 0; i < 20; i++) {
            RandomNumberImage.Add(i + 1);
        }

        GameplayBg = transform.parent.Find("GameplayBg").gameObject;

        ReplayBtn = transform.Find("GamePlayClose/ReplayButton").gameObject;
        ReplayBtn.SetActive(false);

        NxtBtn = transform.Find("GamePlayClose/NextButton").gameObject;



        Lion = transform.parent.Find("LionSpine_GamePLay").gameObject;
        Lion.SetActive(true);




        // Every later Find path used during a round, such as "GameplayBoard/TopPanel/..." and
        // "BlackBoard/...", is looked up under this spawned panel, so it is reset to unit scale
        // and the parent origin.
        MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Add_Learning/MainPanel");
        MainPanel.transform.SetParent(this.transform);
        MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        MainPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;

        // LoadData is always started by its string name, here and in OnNextPress and OnReplayMode.
        StartCoroutine("LoadData");
    }

    /// <summary>
    /// Twenty colour pairs, one per picture index; hexToColor parses each half.
    /// </summary>
    void ColorCodeListGeneration() {
        ColorCodeList.Add("e06dfe,ff2869");
        ColorCodeList.Add("2fcfff,95ef14");
        ColorCodeList.Add("f468fd,ff4491");
        ColorCodeList.Add("f98727,2fd1ff");
        ColorCodeList.Add("a2fa46,fb2f64");
        ColorCodeList.Add("4ae4fe,f57df8");
        ColorCodeList.Add("ff6b15,fe5898");
        ColorCodeList.Add("94ef18,f7188f");
        ColorCodeList.Add("f471ff,62c5ff");
        ColorCodeList.Add("fb6c34,4eb1f5");
        ColorCodeList.Add("fe792e,90f51d");
        ColorCodeList.Add("e24e70,fe63fd");
        ColorCodeList.Add("26c9ff,fd4674");
        ColorCodeList.Add("13ffe2,9feb33");
        ColorCodeList.Add("fb519a,fd7c1e");
        ColorCodeList.Add("3ffffd,fd7c1e");
        ColorCodeList.Add("f84080,32daff");
        ColorCodeList.Add("4cef24,ff5d23");
        ColorCodeList.Add("ce8bfc,42d0f6");
        ColorCodeList.Add("41dffa,5ff62b");

    }

    /// <summary>
    /// Target of a 13 second InvokeRepeating; each call starts the lion's motivational prompt.
    /// Picking up a block cancels it, and dropping a block schedules it again, so it only fires
    /// while the player is idle.
    /// </summary>
    private void ShowAlphabets() {
        StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabatsforMotivation(0));
    }

    /// <summary>
    /// Starts a round on the current MainPanel: input stays disabled until the question has been
    /// shown and spoken, and only then does the repeating question pulse begin.
    /// </summary>
    IEnumerator LoadData() {

        // Cancels first so that repeated rounds do not stack several repeating ShowAlphabets
        // calls.
        CancelInvoke("ShowAlphabets");
        InvokeRepeating("ShowAlphabets", 13f, 13f);


        // The ring belongs to the current MainPanel, so it is looked up again for each round after
        // the panel has been replaced.
        ResultRing = MainPanel.transform.Find("GameplayBoard/TopPanel/Result/ResultRing").gameObject;

        Singleton<InputController>.Instance.DisableInput();

        closeBtn.SetActive(true);

        // Slides the answer blackboard into view at local x 375; OnComplete moves it out to x
        // 1000.
        MainPanel.transform.Find("BlackBoard").transform.DOLocalMoveX(375, 1f);
        yield return new WaitForSeconds(0);

        StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(1f));

        FirstTypeObjects = MainPanel.transform.Find("GameplayBoard/BottomPanel/LeftPanel").gameObject;
        SecondTypeObjects = MainPanel.transform.Find("GameplayBoard/BottomPanel/RightPanel").gameObject;

        MatchObject = MainPanel.transform.Find("GameplayBoard/TopPanel/Result").gameObject;

        // Generation must come after MatchObject and the two panels have been found, because
        // OnDisplayObject, started from here, fills and parents into them.
        OnRandomGeneration();
        ButterflyAnim();
        yield return new WaitForSeconds(1.5f);
        // On the first load after opening or closing, the mode intro is played and input waits for
        // the length returned by ModeName; on later rounds the picture name is spoken instead,
        // after a short pause.
        if (!IsGameLoadFirst) {
            IsGameLoadFirst = true;

            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0));
            yield return new WaitForSeconds(Singleton<LetterSounds>.Instance.ModeName("AdditionFun"));
            Singleton<InputController>.Instance.EnableInput();

        } else {
            yield return new WaitForSeconds(0.2f);
            // Speaks the name of this round's picture, chosen by the same index that picks the
            // sprite and the colour pair.
            OnObjectSounds(RandomNumberImage[RandomImageNumber]);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0));
            yield return new WaitForSeconds(0.2f);
            Singleton<InputController>.Instance.EnableInput();
        }
        // Starts the 4 second question pulse only after input is back; OnComplete and OnReplayMode
        // cancel it.
        InvokeRepeating("QuestionAnimRandom", 4f, 4f);

    }
    /// <summary>
    /// Spawns a new butterfly under MainPanel for each round, so it is destroyed together with the
    /// panel.
    /// </summary>
    void ButterflyAnim() {

        ButterFly = Instantiate(Resources.Load("Prefabs/butterfly_parent")) as GameObject;
        ButterFly.transform.SetParent(MainPanel.transform);
        ButterFly.name = "Butterfly";
        ButterFly.GetComponent<ButterflyAnim>().GamePlayButterFly();
    }

    /// <summary>
    /// Maps a picture number from 1 to 20 to the spoken name of the pictured object; any other
    /// number plays nothing.
    /// </summary>
    void OnObjectSounds(int num) {
        switch (num) {
            case 1:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Tshirt"));
                break;
            case 2:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Pots"));
                break;
            case 3:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Teddy Bears"));
                break;
            case 4:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Shoes"));
                break;
            case 5:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Flowers"));
                break;
            case 6:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("bow"));
                break;
            case 7:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Locks"));
                break;
            case 8:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Balls"));
                break;
            case 9:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Diamonds"));
                break;
            case 10:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Fan"));
                break;
            case 11:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Chocolate"));
                break;
            case 12:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Birds"));
                break;
            case 13:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("IcecreamCandy"));
                break;
            case 14:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Caterpillars"));
                break;
            case 15:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Fishes"));
                break;
            case 16:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Hat"));
                break;
            case 17:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Umbrellas"));
                break;
            case 18:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Balls"));
                break;
            case 19:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Butterflies"));
                break;
            case 20:
                StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Gifts"));
                break;
        }
    }

    /// <summary>
    /// Turning the ring off and on restarts its animation from the start each time, and the result
    /// text gets its "Question" trigger.
    /// </summary>
    void QuestionAnimRandom() {
        if (ResultRing != null) {
            ResultRing.SetActive(false);
            ResultRing.SetActive(true);
        }
        MatchObject.transform.Find("ResultImage/Text").GetComponent<Animator>().SetTrigger("Question");
    }
    /// <summary>
    /// Chooses the two operands and their answer choices for one round, then writes the operands
    /// and colours to the board and starts OnDisplayObject.
    /// </summary>
    void OnRandomGeneration() {
        if (ConstantData.NumberGenerationRange == "0-20") {
            // Zero is allowed as an operand only after more than three completed rounds and only
            // until the first zero has appeared; after that the start bound stays at 1.
            if (ZeroCount > 3 && !IsZeroGenerated) {
                RandomNumberStartRange = 0;
            } else {
                RandomNumberStartRange = 1;
            }

            // Example: with the "0-20" setting and 25 completed rounds the end bound is 13, so
            // operands and their sum stay between 1 and 12.
            if (AddLearningCompletionCount < 10) {
                RandomNumberEndRange = 6;
            } else if (AddLearningCompletionCount >= 10 && AddLearningCompletionCount < 20) {
                RandomNumberEndRange = 9;
            } else if (AddLearningCompletionCount >= 20 && AddLearningCompletionCount < 30) {
                RandomNumberEndRange = 13;
            } else if (AddLearningCompletionCount >= 30 && AddLearningCompletionCount < 40) {
                RandomNumberEndRange = 16;
            } else if (AddLearningCompletionCount >= 40) {
                RandomNumberEndRange = 21;
            }

        } else if (ConstantData.NumberGenerationRange == "0-10") {
            if (ZeroCount > 3 && !IsZeroGenerated) {
                RandomNumberStartRange = 0;
            } else {
                RandomNumberStartRange = 1;
            }

            if (AddLearningCompletionCount < 10) {
                RandomNumberEndRange = 6;
            } else if (AddLearningCompletionCount >= 10) {
                RandomNumberEndRange = 11;
            }
        } else if (ConstantData.NumberGenerationRange == "0-5") {
            if (ZeroCount > 3 && !IsZeroGenerated) {
                RandomNumberStartRange = 0;
            } else {
                RandomNumberStartRange = 1;
            }
            RandomNumberEndRange = 6;
        }

        // On replay this block is skipped, so the same operands, sum and choices are shown again;
        // only the picture display is rebuilt.
        if (!IsReplay) {
            First_Random_Number = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange);
            // When the first operand is 0 the start bound becomes 1, so the second operand and all
            // choices are non-zero and the sum is never 0 + 0.
            if (First_Random_Number == 0) {
                RandomNumberStartRange = 1;
            }

            Second_Random_number = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange);
            Result = First_Random_Number + Second_Random_number;

            // Redraws the larger operand within the room the sum has left. Example with end 6: 4
            // and 5 give 9, the second is larger, so it is redrawn in Range(1, 1), which returns
            // 1, giving 4 + 1 = 5. With 3 and 3 the second is redrawn in Range(1, 3), giving a sum
            // of 4 or 5.
            while (Result > RandomNumberEndRange - 1) {
                if (First_Random_Number > Second_Random_number) {
                    First_Random_Number = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange - First_Random_Number);
                } else if (Second_Random_number > First_Random_Number) {
                    Second_Random_number = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange - Second_Random_number);
                } else if (Second_Random_number == First_Random_Number) {
                    Second_Random_number = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange - Second_Random_number);
                }
                Result = First_Random_Number + Second_Random_number;
            }
            // Result goes in first; BottomPanelDisplay relies on this to keep the answer in the
            // first block until the help has been used once.
            RandomNumberOption.Clear();
            RandomNumberOption.Add(Result);

            // Draws until there are three distinct values in the current range. The range must
            // hold at least three values, or this loop never ends.
            while (RandomNumberOption.Count < 3) {
                int RandomNumber = UnityEngine.Random.Range(RandomNumberStartRange, RandomNumberEndRange);
                if (!RandomNumberOption.Contains(RandomNumber)) {
                    RandomNumberOption.Add(RandomNumber);
                }
            }

            // Stays true for the rest of the session, so zero is offered only once, as enforced by
            // the start-bound rule above.
            if (First_Random_Number == 0 || Second_Random_number == 0) {
                IsZeroGenerated = true;
            }

        }
        // Colour pairs follow the picture index, so each picture always has the same two number
        // colours.
        string[] ColorCodeUnparse = ColorCodeList[RandomImageNumber].Split(',');
        MainPanel.transform.Find("GameplayBoard/TopPanel/Number1/Text").GetComponent<Text>().text = First_Random_Number.ToString();
        MainPanel.transform.Find("GameplayBoard/TopPanel/Number1/Text").GetComponent<Text>().color = hexToColor(ColorCodeUnparse[0]);
        MainPanel.transform.Find("GameplayBoard/TopPanel/Number2/Text").GetComponent<Text>().text = Second_Random_number.ToString();
        MainPanel.transform.Find("GameplayBoard/TopPanel/Number2/Text").GetComponent<Text>().color = hexToColor(ColorCodeUnparse[1]);

        StartCoroutine(OnDisplayObject());
    }

    /// <summary>
    /// Parses "RRGGBB" or "RRGGBBAA", with an optional "0x" or "#" removed first. Example:
    /// "#102030" gives r 16, g 32, b 48.
    /// </summary>
    public static Color hexToColor(string hex) {
        hex = hex.Replace("0x", "");
        hex = hex.Replace("#", "");
        // Alpha stays 0 for six-digit input, so the number texts coloured from ColorCodeList are
        // invisible until OnDisplayObject fades their alpha to 1.
        byte a = 0;
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        if (hex.Length == 8) {
            a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
        }
        return new Color32(r, g, b, a);
    }

    /// <summary>
    /// Reveals the equation piece by piece, 0.12 seconds apart, then builds the left and right
    /// picture groups, one object every 0.12 seconds, and finally starts BottomPanelDisplay.
    /// </summary>
    IEnumerator OnDisplayObject() {

        yield return new WaitForSeconds(0.2f);

        MatchObject.transform.Find("ResultImage").GetComponent<Image>().DOFade(1, 1);

        yield return new WaitForSeconds(0.12f);

        MainPanel.transform.Find("GameplayBoard/TopPanel/Number1/Text").GetComponent<Text>().DOFade(1, 1);

        yield return new WaitForSeconds(0.12f);

        MainPanel.transform.Find("GameplayBoard/TopPanel/PlusSign/Text").GetComponent<Text>().DOFade(1, 1);

        yield return new WaitForSeconds(0.12f);

        MainPanel.transform.Find("GameplayBoard/TopPanel/Number2/Text").GetComponent<Text>().DOFade(1, 1);

        yield return new WaitForSeconds(0.12f);

        MainPanel.transform.Find("GameplayBoard/TopPanel/EqualSign/Text").GetComponent<Text>().DOFade(1, 1);

        yield return new WaitForSeconds(0.12f);

        MatchObject.transform.Find("ResultImage/Text").GetComponent<Text>().DOFade(1, 1);

        // An operand of 0 spawns no group. A group prefab named "AddLearningObject_N" is expected
        // to hold N slots named Object_1 to Object_N, and each slot holds a child with the same
        // name.
        if (First_Random_Number != 0) {
            AddLearningPanel_Left = Singleton<StackManager>.Instance.SpawnPrefabFromResources("PreFabs/GamePlay/Add_Learning/AddLearningObject_" + First_Random_Number);
            if (AddLearningPanel_Left != null) {
                AddLearningPanel_Left.transform.SetParent(FirstTypeObjects.transform);
                AddLearningPanel_Left.ResetRectTransform();
                for (int i = 0; i < First_Random_Number; i++) {
                    // The inner object carries the Image, Button and Animator; the outer slot is
                    // only turned on.
                    GameObject FirstObject = AddLearningPanel_Left.transform.Find("Object_" + (i + 1) + "/Object_" + (i + 1)).gameObject;

                    // The left group uses the plain picture sprite and the right group uses the
                    // "_1" variant of the same picture.
                    FirstObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/GamePlay/MinMax/" + RandomNumberImage[RandomImageNumber]);
                    FirstObject.transform.parent.gameObject.SetActive(true);
                    FirstObject.transform.DOPunchScale(new Vector2(0.25f, 0.25f), 0.2f, 1);
                    FirstObject.GetComponent<Animator>().SetTrigger("intro");


                    // Tapping a picture counts it. The count runs across both groups up to Result,
                    // so the child counts every picture on both sides to reach the sum.
                    FirstObject.GetComponent<Button>().onClick.AddListener(() => {
                        // Taps are ignored while a block is held (IsTouch), while input is locked,
                        // or once every picture has been counted.
                        if (InputController.canInput && !IsTouch && (NumberCount < Result)) {

                            Singleton<InputController>.Instance.DisableInputForDelay(0.7f);
                            NumberCount++;
                            // Reaching the sum schedules a full reset after 3 seconds; otherwise
                            // the 5 second reset is restarted, so the count clears 5 seconds after
                            // the last tap. Both are stopped and started by name so that only one
                            // copy runs.
                            if (Result == NumberCount) {
                                StopCoroutine("CallingResetAllComplete");
                                StartCoroutine("CallingResetAllComplete");
                            } else {
                                StopCoroutine("CallingReset");
                                StartCoroutine("CallingReset");
                            }

                            // Speaks the running count, for example "Three" on the third tap.
                            PlayObjectSound(NumberCount.ToString());

                            // The counted picture's button is disabled so it cannot be counted
                            // twice; the reset coroutines enable it again.
                            FirstObject.GetComponent<Button>().enabled = false;
                            OnNumberCountDisplay(FirstObject, NumberCount);
                        }
                    });
                    StartCoroutine(PlayClip(ObjectPopSound));
                    yield return new WaitForSeconds(0.12f);
                    FirstObject.GetComponent<Animator>().SetTrigger("Idle");
                }
            }
        }

        if (Second_Random_number != 0) {
            // Same steps as the left group, for the second operand, with the right-side sprite
            // variant.
            AddLearningPanel_Right = Singleton<StackManager>.Instance.SpawnPrefabFromResources("PreFabs/GamePlay/Add_Learning/AddLearningObject_" + Second_Random_number, true);
            if (AddLearningPanel_Right != null) {
                AddLearningPanel_Right.transform.SetParent(SecondTypeObjects.transform);
                AddLearningPanel_Right.ResetRectTransform();
                for (int i = 0; i < Second_Random_number; i++) {
                    GameObject SecondObject = AddLearningPanel_Right.transform.Find("Object_" + (i + 1) + "/Object_" + (i + 1)).gameObject;

                    SecondObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/GamePlay/MinMax/" + RandomNumberImage[RandomImageNumber] + "_" + 1);
                    SecondObject.transform.parent.gameObject.SetActive(true);
                    SecondObject.transform.DOPunchScale(new Vector2(0.25f, 0.25f), 0.2f, 1);
                    SecondObject.GetComponent<Animator>().SetTrigger("intro");

                    SecondObject.GetComponent<Button>().onClick.AddListener(() => {
                        if (InputController.canInput && !IsTouch && (NumberCount < Result)) {
                            Singleton<InputController>.Instance.DisableInputForDelay(0.7f);
                            NumberCount++;
                            if (Result == NumberCount) {
                                StopCoroutine("CallingResetAllComplete");
                                StartCoroutine("CallingResetAllComplete");
                            } else {
                                StopCoroutine("CallingReset");
                                StartCoroutine("CallingReset");
                            }

                            PlayObjectSound(NumberCount.ToString());

                            SecondObject.GetComponent<Button>().enabled = false;

                            OnNumberCountDisplay(SecondObject, NumberCount);
                        }
                    });

                    StartCoroutine(PlayClip(ObjectPopSound));
                    yield return new WaitForSeconds(0.12f);
                    SecondObject.GetComponent<Animator>().SetTrigger("Idle");
                }
            }
        }

        // The answer blocks appear only after both picture groups have finished building.
        StartCoroutine(BottomPanelDisplay());
    }

    /// <summary>
    /// Marks a tapped picture with its count number: the sprite "Texture/CountNumber/&lt;n&gt;" is
    /// sized to its native size and shown, the picture and number animators are triggered, and a
    /// pooled particle is centred on the number.
    /// </summary>
    private void OnNumberCountDisplay(GameObject Parent, int numbercount) {
        Singleton<InputController>.Instance.DisableInputForDelay(0.5f);
        // The lion reacts to each count step with an animation chosen by the count.
        Singleton<LionSpine_GamePlay>.Instance.MotivateAnimation(numbercount);
        GameObject GameObjectParent = Parent;
        GameObjectParent.transform.Find("ParentNumber/Number").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/CountNumber/" + numbercount);
        GameObjectParent.transform.Find("ParentNumber/Number").GetComponent<Image>().SetNativeSize();
        GameObjectParent.transform.Find("ParentNumber/Number").gameObject.SetActive(true);
        GameObjectParent.GetComponent<Animator>().SetTrigger("toy_select");
        GameObjectParent.transform.Find("ParentNumber/Number").GetComponent<Animator>().SetTrigger("NumberFading");
        Transform Toy_Select = ParticleSpawner.ParticlePool.Spawn("toy_select");
        Toy_Select.SetParent(GameObjectParent.transform.Find("ParentNumber").transform);
        Toy_Select.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        Toy_Select.GetComponent<RectTransform>().localScale = Vector3.one;

    }

    /// <summary>
    /// Speaks a number from "0" to "20" or the signs "+" and "="; any other text, such as "?",
    /// plays nothing.
    /// </summary>
    public void PlayObjectSound(string number) {
        switch (number) {
            case "0":
                Singleton<LetterSounds>.Instance.LetterIs("Zero");
                break;
            case "1":
                Singleton<LetterSounds>.Instance.LetterIs("One");
                break;
            case "2":
                Singleton<LetterSounds>.Instance.LetterIs("Two");
                break;
            case "3":
                Singleton<LetterSounds>.Instance.LetterIs("Three");
                break;
            case "4":
                Singleton<LetterSounds>.Instance.LetterIs("Four");
                break;
            case "5":
                Singleton<LetterSounds>.Instance.LetterIs("Five");
                break;
            case "6":
                Singleton<LetterSounds>.Instance.LetterIs("Six");
                break;
            case "7":
                Singleton<LetterSounds>.Instance.LetterIs("Seven");
                break;
            case "8":
                Singleton<LetterSounds>.Instance.LetterIs("Eight");
                break;
            case "9":
                Singleton<LetterSounds>.Instance.LetterIs("Nine");
                break;
            case "10":
                Singleton<LetterSounds>.Instance.LetterIs("Ten");
                break;
            case "11":
                Singleton<LetterSounds>.Instance.LetterIs("Eleven");
                break;
            case "12":
                Singleton<LetterSounds>.Instance.LetterIs("Twelve");
                break;
            case "13":
                Singleton<LetterSounds>.Instance.LetterIs("Thirteen");
                break;
            case "14":
                Singleton<LetterSounds>.Instance.LetterIs("Fourteen");
                break;
            case "15":
                Singleton<LetterSounds>.Instance.LetterIs("Fifteen");
                break;
            case "16":
                Singleton<LetterSounds>.Instance.LetterIs("Sixteen");
                break;
            case "17":
                Singleton<LetterSounds>.Instance.LetterIs("Seventeen");
                break;
            case "18":
                Singleton<LetterSounds>.Instance.LetterIs("Eighteen");
                break;
            case "19":
                Singleton<LetterSounds>.Instance.LetterIs("Nineteen");
                break;
            case "20":
                Singleton<LetterSounds>.Instance.LetterIs("Twenty");
                break;
            case "+":
                Singleton<LetterSounds>.Instance.LetterIs("Plus");
                break;
            case "=":
                Singleton<LetterSounds>.Instance.LetterIs("equal");
                break;
        }
    }

    /// <summary>
    /// Writes the three choices into Block1 to Block3 on the blackboard, one every 0.12 seconds,
    /// and shows the help hand until the first answer has been dropped near the result slot.
    /// </summary>
    IEnumerator BottomPanelDisplay() {

        if (PlayerPrefs.GetInt("AddlearnigHelp", 0) != 0) {
            // A Fisher-Yates shuffle is applied only after the help flag has been set; before that
            // Result stays first, in Block1.
            for (var i = RandomNumberOption.Count - 1; i > 0; i--) {
                var r = UnityEngine.Random.Range(0, i + 1);
                var tmp = RandomNumberOption[i];
                RandomNumberOption[i] = RandomNumberOption[r];
                RandomNumberOption[r] = tmp;
            }
        }

        // Block numbers start at 1 while list indexes start at 0, so Block1 shows
        // RandomNumberOption[0].
        for (int Counter = 1; Counter <= RandomNumberOption.Count; Counter++) {
            MainPanel.transform.Find("BlackBoard/Block" + Counter + "/Block" + Counter + "/Text").GetComponent<Text>().text = RandomNumberOption[Counter - 1].ToString();
            MainPanel.transform.Find("BlackBoard/Block" + Counter + "/Block" + Counter).gameObject.SetActive(true);
            MainPanel.transform.Find("BlackBoard/Block" + Counter + "/Block" + Counter + "/Text").gameObject.SetActive(true);
            MainPanel.transform.Find("BlackBoard/Block" + Counter + "/Block" + Counter).GetComponent<Animator>().SetTrigger("Intro-HighLight");
            StartCoroutine(PlayClip(ObjectPopSound));
            yield return new WaitForSeconds(0.12f);
        }


        // Until the flag is set, a hand prefab is placed on the blackboard at x -400 and shows the
        // correct sum on its button. OnTouchEnd sets the flag when any block is dropped near the
        // result slot.
        if (PlayerPrefs.GetInt("AddlearnigHelp", 0) == 0) {
            //Inistantiating HelpObject
            HelpObject = Instantiate(Resources.Load("Prefabs/Hand_ClickParent", typeof(GameObject))) as GameObject;
            HelpObject.transform.SetParent(MainPanel.transform.Find("BlackBoard").transform);
            HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(-400f, 0f);
            HelpObject.GetComponent<RectTransform>().localScale = Vector3.one;
            HelpObject.transform.Find("hand_click/shape/MinMaxText").gameObject.SetActive(true);
            HelpObject.transform.Find("hand_click/shape/MinMaxText").GetComponent<Text>().text = Result.ToString();
            HelpObject.transform.Find("hand_click/shape").GetComponent<Image>().sprite = Resources.Load("Texture/Help/blue-button", typeof(Sprite)) as Sprite;
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().enabled = true;
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().SetTrigger("AddLearningHelp");
        }

    }

    /// <summary>
    /// Handles every active touch each frame; touches that begin while another finger is dragging
    /// are ignored, and only the dragging finger moves the block.
    /// </summary>
    void Update() {
        if (UnityEngine.Input.touchCount > 0) {
            foreach (Touch touch in Input.touches) {
                if (touch.phase == TouchPhase.Began && targetFingerId == -1) {
                    if (InputController.canInput) {
                        OnTouchStart(touch.position, touch.fingerId);
                    }
                } else if (touch.phase == TouchPhase.Moved) {
                    if (InputController.canInput && touch.fingerId == targetFingerId) {
                        OnTouchDrag(touch.position, touch.fingerId);
                    }
                } else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                    if (InputController.canInput) {
                        OnTouchEnd(touch.fingerId);
                    }
                }
            }
        }


    }

    /// <summary>
    /// A zero-length 2D raycast at the touch's world point finds the collider under the finger.
    /// ReturnClickedObjects handles taps on the equation and returns a block only when one has been
    /// grabbed.
    /// </summary>
    void OnTouchStart(Vector3 position, int fingerid) {
        Vector2 touchPosition = Camera.main.ScreenToWorldPoint(position);
        RaycastHit2D hit = Physics2D.Raycast(touchPosition, Vector2.zero);

        if (hit.collider != null) {

            SelectedTouchPiece = ReturnClickedObjects(hit, position, fingerid);
            if (SelectedTouchPiece != null) {
                //Activating Lion Object move
                Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = true;
                IsTouch = true;
                // A block's hierarchy is BlockN/BlockN/Text, matching BottomPanelDisplay, so its
                // number is read from the inner Text and spoken when picked up.
                string name = SelectedTouchPiece.transform.Find(SelectedTouchPiece.name + "/Text").GetComponent<Text>().text;
                // The inner animator is switched off and the rotation set to zero so the block
                // does not keep animating while it is dragged.
                SelectedTouchPiece.transform.Find(SelectedTouchPiece.name).GetComponent<Animator>().enabled = false;
                SelectedTouchPiece.transform.Find(SelectedTouchPiece.name).GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                PlayObjectSound(name);
                StartCoroutine(PlayClip(ObjectPickSound, 0.1f));

            }
        }


    }

    /// <summary>
    /// Moves the held block under the dragging finger, with z fixed at 0.
    /// </summary>
    void OnTouchDrag(Vector3 position, int fingerid) {

        if (SelectedTouchPiece != null) {
            if (targetFingerId == fingerid) {
                Vector3 tempPosition = Camera.main.ScreenToWorldPoint(position);
                SelectedTouchPiece.transform.position = new Vector3(tempPosition.x, tempPosition.y);
            }
        }
    }

    /// <summary>
    /// Classifies the touched collider. Equation texts are spoken, the "?" slot makes both picture
    /// groups pulse, and a collider whose name contains "Block" starts a drag and is returned; for
    /// any other hit the result is null and no drag starts.
    /// </summary>
    GameObject ReturnClickedObjects(RaycastHit2D hit, Vector3 _touch, int fingerId) {
        GameObject currentObj = null;
        SelectedTouchPiece = null;


        // Texts whose grandparent is TopPanel are the numbers and signs, so tapping one speaks it.
        if (hit.collider != null && hit.collider.name == "Text" && hit.collider.transform.parent.parent.name.Contains("TopPanel")) {
            Singleton<InputController>.Instance.DisableInputForDelay(0.5f);
            PlayObjectSound(hit.collider.GetComponent<Text>().text);
        }

        // Tapping the unanswered result pulses every picture to 1.1 scale and back over one
        // second, as a hint to count them.
        if (hit.collider != null && hit.collider.name == "Text" && hit.collider.GetComponent<Text>().text == "?" && InputController.canInput) {
            Singleton<InputController>.Instance.DisableInputForDelay(0.8f);
            if (AddLearningPanel_Left != null) {
                foreach (Transform child in AddLearningPanel_Left.transform) {
                    child.DOScale(new Vector3(1.1f, 1.1f, 0f), 0.5f).OnComplete(() => {
                        child.DOScale(new Vector3(1f, 1f, 0f), 0.5f);
                    });
                }
            }
            if (AddLearningPanel_Right != null) {
                foreach (Transform child in AddLearningPanel_Right.transform) {
                    child.DOScale(new Vector3(1.1f, 1.1f, 0f), 0.5f).OnComplete(() => {
                        child.DOScale(new Vector3(1f, 1f, 0f), 0.5f);
                    });
                }
            }

        }

        if (hit.collider != null) {
            if (hit.collider.name.Contains("Block")) {
                // While a block is held the idle prompt is stopped and the help hand is destroyed;
                // OnTouchEnd schedules the prompt again.
                CancelInvoke("ShowAlphabets");
                if (HelpObject != null) {
                    Destroy(HelpObject);
                }
                // The close slider's raycaster is turned off during a drag so the dragged block
                // cannot also press the close control.
                CloseSlider.GetComponent<GraphicRaycaster>().enabled = false;
                IsObjectMatch = false;
                targetFingerId = fingerId;
                currentObj = hit.collider.gameObject;
                ismousepress = true;
                // Sorting order 7 draws the held block above the rest of the board; OnTouchEnd
                // sets it back to 3.
                currentObj.GetComponentInParent<Canvas>().overrideSorting = true;
                currentObj.GetComponentInParent<Canvas>().sortingOrder = 7;
                oldposition = currentObj.transform.position;

                Toy_Trail = ParticleSpawner.ParticlePool.Spawn("toy_trail");
                Toy_Trail.SetParent(currentObj.transform);
                Toy_Trail.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                Toy_Trail.GetComponent<RectTransform>().localScale = Vector3.one;

            }
        }
        return currentObj;
    }

    /// <summary>
    /// Resolves a drop by the dragging finger. Within 2 world units of the result slot the block's
    /// number is checked against Result; otherwise the block returns to oldposition with a shake
    /// and no retry is counted.
    /// </summary>
    void OnTouchEnd(int fingerid) {
        if (InputController.canInput) {
            if (targetFingerId == fingerid) {
                Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
                CancelInvoke("ShowAlphabets");
                InvokeRepeating("ShowAlphabets", 13f, 13f);

                // Each drag spawns a new trail, so it is destroyed when the drag ends.
                if (Toy_Trail.gameObject != null) {
                    Destroy(Toy_Trail.gameObject);
                }

                CloseSlider.GetComponent<GraphicRaycaster>().enabled = true;
                // Clearing the finger id lets Update start a new drag with the next touch.
                targetFingerId = -1;
                ismousepress = false;
                Singleton<InputController>.Instance.DisableInputForDelay(0.5f);
                SelectedTouchPiece.GetComponentInParent<Canvas>().sortingOrder = 3;

                // The drop distance is measured between world positions, so the threshold of 2 is
                // in world units, not pixels.
                float distance = Vector2.Distance(SelectedTouchPiece.transform.position, MatchObject.transform.position);
                if (distance < 2) {
                    if (SelectedTouchPiece != null) {
                        IsTouch = false;
                        // Any drop near the result slot, right or wrong, ends the help phase for
                        // later rounds: the hand is no longer shown and the choices are shuffled.
                        PlayerPrefs.SetInt("AddlearnigHelp", 1);
                        //Butterfly Anim
                        if (ButterFly != null) {
                            ButterFly.GetComponent<ButterflyAnim>().StartCoroutine("setVal");
                        }
                        Singleton<InputController>.Instance.DisableInputForDelay(1);
                        // The comparison is done on text, so the block's Text must hold exactly
                        // Result's digits.
                        if (Result.ToString() == SelectedTouchPiece.transform.Find(SelectedTouchPiece.name + "/Text").GetComponent<Text>().text) {
                            // The equation colliders are switched off so that taps during the
                            // celebration no longer speak the numbers.
                            MainPanel.transform.Find("GameplayBoard/TopPanel/Number1/Text").GetComponent<BoxCollider2D>().enabled = false;
                            MainPanel.transform.Find("GameplayBoard/TopPanel/Number2/Text").GetComponent<BoxCollider2D>().enabled = false;
                            MainPanel.transform.Find("GameplayBoard/TopPanel/PlusSign/Text").GetComponent<BoxCollider2D>().enabled = false;
                            MainPanel.transform.Find("GameplayBoard/TopPanel/EqualSign/Text").GetComponent<BoxCollider2D>().enabled = false;
                            IsObjectMatch = true;
                            StartCoroutine(PlayClip(RightMatchSound));
                            // The pictures are restored 0.7 seconds after OnComplete begins;
                            // OnComplete stops the count-reset coroutines first so they cannot
                            // re-enable the picture buttons.
                            Invoke("ResetAllObjectiveOnComplete", 0.7f);
                            StartCoroutine("OnComplete");
                        } else {
                            Singleton<LionSpine_GamePlay>.Instance.WrongAnimationCall();
                            StartCoroutine(PlayClip(WrongMatchSound, 0.1f));
                            // A wrong answer puts the block back with a shake and counts a retry;
                            // SelectedTouchPiece is cleared so the next touch starts fresh.
                            SelectedTouchPiece.transform.position = oldposition;
                            SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
                            SelectedTouchPiece.transform.Find(SelectedTouchPiece.name).GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                            SelectedTouchPiece.transform.Find(SelectedTouchPiece.name).GetComponent<Animator>().enabled = true;
                            SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1, false);
                            SelectedTouchPiece.GetComponentInChildren<Animator>().SetTrigger("WrongMatch");
                            RetryCount++;
                            SelectedTouchPiece = null;
                        }
                    }
                } else {
                    // A drop far from the slot is treated as a miss without a retry: the block
                    // returns home and its animation resumes.
                    IsTouch = false;
                    StartCoroutine(PlayClip(WrongMatchSound));
                    SelectedTouchPiece.transform.Find(SelectedTouchPiece.name).GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                    SelectedTouchPiece.transform.position = oldposition;
                    SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
                    SelectedTouchPiece.transform.Find(SelectedTouchPiece.name).GetComponent<Animator>().enabled = true;
                    SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1, false);
                    SelectedTouchPiece.GetComponentInChildren<Animator>().SetTrigger("WrongMatch");
                    SelectedTouchPiece = null;
                }
            }
        }
    }

    /// <summary>
    /// Finishes a correct round: it records the equation and retry count, clears the blackboard,
    /// settles the block into the result slot, plays effects, freezes the pictures, and then starts
    /// the count animation.
    /// </summary>
    IEnumerator OnComplete() {

        // Counts completed rounds; more than three allow zero as an operand in OnRandomGeneration.
        ZeroCount++;

        StopCoroutine("CallingReset");
        StopCoroutine("CallingResetAllComplete");
        CancelInvoke("ShowAlphabets");

        string Equation = First_Random_Number + " + " + Second_Random_number + " = " + (First_Random_Number + Second_Random_number);
        // The saved equation is built from the operands, for example "4 + 3 = 7", and RetryCount
        // is then cleared for the next equation.
        Singleton<GameDataManager>.Instance.SaveDataToXml(Equation, "Adding Fun", RetryCount, "Add");
        RetryCount = 0;
        Singleton<InputController>.Instance.DisableInputForDelay(2);

        CancelInvoke("QuestionAnimRandom");
        Rabbit_Gameplay.instance.OnRightMatch();
        Singleton<LionSpine_GamePlay>.Instance.HappyJump();
        // The block becomes a child of the result slot so that setting its local position to zero
        // below centres it there.
        SelectedTouchPiece.transform.SetParent(MatchObject.transform);

        if (MainPanel.transform.Find("BlackBoard").gameObject != null) {
            // Every blackboard block shrinks to zero, including the two wrong choices, before the
            // board slides out to x 1000.
            foreach (Transform child in MainPanel.transform.Find("BlackBoard").transform) {
                child.Find(child.name).GetComponent<Animator>().enabled = false;
                child.Find(child.name).DOScale(new Vector3(0, 0, 0), 0.2f);
            }
            yield return new WaitForSeconds(0.12f);

            MainPanel.transform.Find("BlackBoard").transform.DOLocalMoveX(1000, 1f);

        }

        SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
        // After a short punch, the block shrinks to 0.8 and fades, then hides; it is also hidden
        // directly a little later in this coroutine.
        SelectedTouchPiece.transform.DOPunchScale(new Vector2(0.3f, 0.3f), 0.2f, 3, 0.2f).OnComplete(() => {
            SelectedTouchPiece.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
            SelectedTouchPiece.transform.Find(SelectedTouchPiece.name + "/Text").transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
            SelectedTouchPiece.GetComponentInChildren<Image>().DOColor(new Color(1f, 1f, 1f, 0.1f), 0.3f).OnComplete(() => {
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

        // The "?" in the result slot is replaced with the sum and its background image is hidden.
        MatchObject.transform.Find("ResultImage/Text").GetComponent<Text>().text = Result.ToString();
        MatchObject.transform.Find("ResultImage").GetComponent<Image>().enabled = false;

        yield return new WaitForSeconds(0.3f);
        StartCoroutine(PlayClip(audienceSound));

        SelectedTouchPiece.SetActive(false);
        yield return new WaitForSeconds(0.45f);
        StartCoroutine(PlayClip(BoardParticleSound));
        Transform board_particles = ParticleSpawner.ParticlePool.Spawn("board_particles");
        board_particles.SetParent(MainPanel.transform.Find("GameplayBoard").transform);
        board_particles.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        board_particles.GetComponent<RectTransform>().localScale = new Vector3(0.74f, 1.47f, 1f);

        // Picture buttons are disabled so no further taps are counted, and each group plays its
        // completion animation.
        if (AddLearningPanel_Left != null) {

            foreach (Transform ChildObject in AddLearningPanel_Left.transform) {

                GameObject childObjectName = ChildObject.transform.Find(ChildObject.name).gameObject;
                childObjectName.GetComponent<Button>().enabled = false;

            }
            AddLearningPanel_Left.GetComponent<Animator>().enabled = true;
            AddLearningPanel_Left.GetComponent<Animator>().SetTrigger("PuzzleComplete");
        }

        if (AddLearningPanel_Right != null) {
            foreach (Transform ChildObject in AddLearningPanel_Right.transform) {

                GameObject childObjectName = ChildObject.transform.Find(ChildObject.name).gameObject;
                childObjectName.GetComponent<Button>().enabled = false;

            }
            AddLearningPanel_Right.GetComponent<Animator>().enabled = true;
            AddLearningPanel_Right.GetComponent<Animator>().SetTrigger("PuzzleComplete");
        }

        yield return new WaitForSeconds(0.4f);
        // The completion count rises after the celebration starts; OnRandomGeneration reads it in
        // the next round to widen the range.
        StartCoroutine("OnCompleteCountAnim");
        AddLearningCompletionCount++;
    }
    /// <summary>
    /// Runs through each TopPanel child in order, shaking its number and speaking its text or sign,
    /// 0.85 seconds each, then launches confetti and the wave loop and slides the Next button up to
    /// y -265.
    /// </summary>
    IEnumerator OnCompleteCountAnim() {
        yield return new WaitForSeconds(0.2f);
        foreach (Transform child in MainPanel.transform.Find("GameplayBoard/TopPanel")) {
            Transform NumberObject = child.transform.GetChild(0).transform;
            NumberObject.GetComponent<Animator>().enabled = true;
            NumberObject.GetComponent<Animator>().SetTrigger("Intro_Shake_Break");
            // A child whose first child is named "Text" is read directly; otherwise the text one
            // level deeper is read, as in Result/ResultImage/Text.
            if (NumberObject.name.Contains("Text")) {
                PlayObjectSound(NumberObject.GetComponent<Text>().text);
            } else {
                PlayObjectSound(NumberObject.GetChild(0).GetComponent<Text>().text);
            }

            yield return new WaitForSeconds(0.85f);

            NumberObject.GetComponent<Animator>().enabled = false;
        }


        Singleton<LionSpine_GamePlay>.Instance.LionWhistle();
        Confitti = ParticleSpawner.ParticlePool.Spawn("confetti_numbers");
        Confitti.SetParent(this.transform);
        Confitti.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(0, 340);
        Confitti.GetComponent<RectTransform>().localScale = new Vector3(1, 1.47f, 1f);

        StartCoroutine(Singleton<BgmusicChange>.Instance.TaskComplete23());
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("OncompleteWave");
        yield return new WaitForSeconds(1f);
        NxtBtn.transform.DOLocalMoveY(-265, 0.45f, true).OnComplete(() => {
            NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");
        });

    }
    /// <summary>
    /// Plays "CompleteAnim" on each TopPanel element 0.18 seconds apart, waits a second, and starts
    /// itself again by name.
    /// </summary>
    IEnumerator OncompleteWave() {
        foreach (Transform child in MainPanel.transform.Find("GameplayBoard/TopPanel")) {
            Transform NumberObject = child.transform.GetChild(0).transform;
            NumberObject.GetComponent<Animator>().enabled = true;
            NumberObject.GetComponent<Animator>().SetTrigger("CompleteAnim");
            yield return new WaitForSeconds(0.18f);
        }
        yield return new WaitForSeconds(1f);
        // Restarting by name keeps the loop reachable by StopCoroutine("OncompleteWave"), which
        // OnNext and OnReplayMode use to end it.
        StartCoroutine("OncompleteWave");
    }

    /// <summary>
    /// Runs 5 seconds after the last picture tap when the count did not reach the sum: it zeroes
    /// the count and fades every picture back to white, re-enabling each button only when its fade
    /// ends.
    /// </summary>
    public IEnumerator CallingReset() {
        yield return new WaitForSeconds(5f);
        NumberCount = 0;
        if (AddLearningPanel_Left != null) {
            foreach (Transform ChildObject in AddLearningPanel_Left.transform) {

                GameObject childObject = ChildObject.transform.Find(ChildObject.name).gameObject;

                Color32 tempColor = new Color32(255, 255, 255, 255);
                // The animator is paused during the fade so it cannot override the colour tween,
                // and is restarted at "toy_idole" afterwards.
                childObject.GetComponent<Animator>().enabled = false;

                childObject.GetComponent<Image>().DOColor(tempColor, 0.5f).OnComplete(() => {
                    childObject.GetComponent<Animator>().enabled = true;
                    childObject.GetComponent<Animator>().Play("toy_idole");
                    childObject.GetComponent<Button>().enabled = true;
                });
            }
        }

        if (AddLearningPanel_Right != null) {
            foreach (Transform ChildObject in AddLearningPanel_Right.transform) {

                GameObject childObjectName = ChildObject.transform.Find(ChildObject.name).gameObject;
                Color32 tempColor = new Color32(255, 255, 255, 255);
                childObjectName.GetComponent<Animator>().enabled = false;

                childObjectName.GetComponent<Image>().DOColor(tempColor, 0.5f).OnComplete(() => {
                    childObjectName.GetComponent<Animator>().enabled = true;
                    childObjectName.GetComponent<Animator>().Play("toy_idole");
                    childObjectName.GetComponent<Button>().enabled = true;
                });
            }
        }


    }

    /// <summary>
    /// Runs 3 seconds after the count reaches the sum and resets at once without a fade,
    /// re-enabling every picture so the child can count again.
    /// </summary>
    public IEnumerator CallingResetAllComplete() {
        yield return new WaitForSeconds(3f);
        NumberCount = 0;
        if (AddLearningPanel_Left != null) {
            foreach (Transform ChildObject in AddLearningPanel_Left.transform) {

                GameObject childObjectName = ChildObject.transform.Find(ChildObject.name).gameObject;
                Color32 tempColor = new Color32(255, 255, 255, 255);
                childObjectName.GetComponent<Image>().color = tempColor;
                childObjectName.GetComponent<Button>().enabled = true;
                childObjectName.GetComponent<Animator>().Play("toy_idole");

            }
        }

        if (AddLearningPanel_Right != null) {
            foreach (Transform ChildObject in AddLearningPanel_Right.transform) {

                GameObject childObjectName = ChildObject.transform.Find(ChildObject.name).gameObject;
                Color32 tempColor = new Color32(255, 255, 255, 255);
                childObjectName.GetComponent<Image>().color = tempColor;
                childObjectName.GetComponent<Button>().enabled = true;
                childObjectName.GetComponent<Animator>().Play("toy_idole");

            }
        }
    }

    /// <summary>
    /// Restores colour and idle animation after a correct drop but leaves the buttons as they are;
    /// OnComplete disables them shortly after.
    /// </summary>
    void ResetAllObjectiveOnComplete() {
        if (AddLearningPanel_Left != null) {
            foreach (Transform ChildObject in AddLearningPanel_Left.transform) {

                GameObject childObjectName = ChildObject.transform.Find(ChildObject.name).gameObject;
                Color32 tempColor = new Color32(255, 255, 255, 255);
                childObjectName.GetComponent<Image>().color = tempColor;
                childObjectName.GetComponent<Animator>().Play("toy_idole");


            }
        }

        if (AddLearningPanel_Right != null) {
            foreach (Transform ChildObject in AddLearningPanel_Right.transform) {

                GameObject childObjectName = ChildObject.transform.Find(ChildObject.name).gameObject;
                Color32 tempColor = new Color32(255, 255, 255, 255);
                childObjectName.GetComponent<Image>().color = tempColor;
                childObjectName.GetComponent<Animator>().Play("toy_idole");

            }
        }
    }

    /// <summary>
    /// Cancels an ongoing drag from outside the touch flow, as when the app is paused or regains
    /// focus. It does nothing once the round has been answered or when no block is held, and
    /// otherwise returns the block with the wrong-answer feedback, without counting a retry.
    /// </summary>
    public void WrongMatch() {
        if (!IsObjectMatch && SelectedTouchPiece != null) {
            Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
            if (Toy_Trail != null) {
                Destroy(Toy_Trail.gameObject);
            }

            SelectedTouchPiece.transform.Find(SelectedTouchPiece.name).GetComponent<Animator>().enabled = true;
            SelectedTouchPiece.transform.Find(SelectedTouchPiece.name).GetComponent<Animator>().SetTrigger("Idle");
            Singleton<LionSpine_GamePlay>.Instance.WrongAnimationCall();
            StartCoroutine(PlayClip(WrongMatchSound, 0.1f));
            SelectedTouchPiece.transform.position = oldposition;
            SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
            SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1, false);
            SelectedTouchPiece.GetComponentInChildren<Animator>().SetTrigger("WrongMatch");
            SelectedTouchPiece = null;
            CloseSlider.GetComponent<GraphicRaycaster>().enabled = true;
            // Schedules the idle prompt again, matching the cancel done when the block was picked
            // up.
            InvokeRepeating("ShowAlphabets", 13f, 13f);
        }
    }

    /// <summary>
    /// Ignored while input is locked; otherwise it stops every count and prompt timer and the
    /// celebration loop, then runs OnNextPress.
    /// </summary>
    public void OnNext() {
        if (InputController.canInput) {
            Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
            StopCoroutine("CallingResetAllComplete");
            StopCoroutine("CallingReset");
            CancelInvoke("ShowAlphabets");
            if (Confitti != null) {
                Destroy(Confitti.gameObject);
            }


            Singleton<LionSpine_GamePlay>.Instance.Idle();
            StartCoroutine("OnNextPress");
            StopCoroutine("OncompleteWave");
        }
    }
    /// <summary>
    /// Advances MotivatedScreenCount, removes whatever screen is currently shown, and either shows
    /// a reward screen or slides in a new round's panel.
    /// </summary>
    IEnumerator OnNextPress() {
        NumberCount = 0;
        closeBtn.SetActive(false);
        Singleton<AudioManager>.Instance.PlayButtonClickSound();
        MotivatedScreenCount++;
        IsReplay = false;

        // Only the first screen found is destroyed, in the order GoodJob, stamp, gift, sticker,
        // and then the game panel. Destroying the stamp screen resets the counter to 0, so the
        // cycle starts over.
        if (GoodJob != null) {
            StartCoroutine(RabbitRunning.instance.RabbitMoveAfterGoodJOb());
            Destroy(GoodJob);
        } else if (StampCollection != null) {
            Destroy(StampCollection);
            MotivatedScreenCount = 0;
        } else if (GiftCollect != null) {
            Destroy(GiftCollect);
        } else if (StickerCollection != null) {
            RabbitRunning.instance.HideRabbit();
            Destroy(StickerCollection);
        } else if (MainPanel != null) {
            Destroy(MainPanel);
        }

        NxtBtn.transform.DOLocalMoveY(-610, 0.2f, true).SetEase(Ease.Linear);

        //goodjob
        if (MotivatedScreenCount == 2 || MotivatedScreenCount == 8 || MotivatedScreenCount == 14) {
            Singleton<InputController>.Instance.DisableInputForDelay(3.5f);
            GoodJob = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GoodJob");
            GoodJob.transform.SetParent(this.transform);
            GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92f, 0, 0f);
            GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;

            ReplayBtn.SetActive(false);

        }

        //stampcollect
        else if (MotivatedScreenCount == 17) {
            Singleton<InputController>.Instance.DisableInputForDelay(4f);

            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());

            yield return new WaitForSeconds(0.25f);
            StampCollection = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/StampCollect/StampCollection");
            StampCollection.transform.SetParent(this.transform);
            StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
            StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            StampCollection.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() => {
                StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(0));
                StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0));

            }
                );
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            ReplayBtn.SetActive(false);
        }
        //giftbox
        else if (MotivatedScreenCount == 11) {
            // The gift flag is cleared before the gift screen is spawned and slid in from the
            // right.
            Singleton<InputController>.Instance.DisableInputForDelay(3.9f);

            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            yield return new WaitForSeconds(0.25f);
            ConstantData.isGiftBoxPressed = false;
            GiftCollect = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GiftBox");
            GiftCollect.transform.SetParent(this.transform);
            GiftCollect.GetComponent<RectTransform>().localScale = Vector3.one;
            GiftCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            GiftCollect.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() => {

            }
                );
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");

        }
        //sticker collections
        else if (MotivatedScreenCount == 5) {
            // The sticker screen slides in the same way, and the replay button is hidden.
            Singleton<InputController>.Instance.DisableInputForDelay(4.2f);

            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            yield return new WaitForSeconds(0.25f);
            StickerCollection = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/CollectSticker");
            StickerCollection.transform.SetParent(this.transform);
            StickerCollection.GetComponent<RectTransform>().localScale = Vector3.one;
            StickerCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            ReplayBtn.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            StickerCollection.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() => {
            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
        } else {
            // Regular round: a new MainPanel starts off-screen at x 1873 and slides to 0 over 2.5
            // seconds.
            Singleton<InputController>.Instance.DisableInputForDelay(4f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            StartCoroutine(Singleton<BgmusicChange>.Instance.StartPlayAgain());
            yield return new WaitForSeconds(0.25f);
            MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Add_Learning/MainPanel");
            MainPanel.transform.SetParent(this.transform);
            MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
            MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);

            if (!IsReplay) {
                // Moves to the next picture and colour pair, wrapping from 19 back to 0, so all 20
                // pictures are used in turn.
                if (RandomImageNumber < 19) {
                    RandomImageNumber++;
                } else {
                    RandomImageNumber = 0;
                }
            }

            yield return new WaitForSeconds(0.5f);
            MainPanel.transform.DOLocalMoveX(0f, 2.5f, true).SetEase(Ease.Linear);

            GameplayBg.GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            // The 0.25, 0.5 and 2.45 second waits, 3.2 seconds in all, roughly match the 2.5
            // second slide, so LoadData starts once the panel has arrived.
            yield return new WaitForSeconds(2.45f);
            StartCoroutine("LoadData");

        }
    }

    /// <summary>
    /// Stops any pending next or completion flow, saves the completion count and clears it in
    /// memory, then hides the lion and background. Resetting IsGameLoadFirst makes the next
    /// LoadData play the mode intro again.
    /// </summary>
    public IEnumerator OnClose() {
        StopCoroutine("OnNextPress");
        CancelInvoke("ShowAlphabets");
        IsGameLoadFirst = false;
        StopCoroutine("OnComplete");

        PlayerPrefs.SetInt("AddLearningCompletionCount", AddLearningCompletionCount);
        AddLearningCompletionCount = 0;
        yield return new WaitForSeconds(0.4f);

        Lion.SetActive(false);

        // A stamp screen open at close time is removed and the reward cycle restarts from zero.
        if (StampCollection != null) {
            Destroy(StampCollection);
            MotivatedScreenCount = 0;
        }

        Singleton<LionSpine_GamePlay>.Instance.Idle();
        Singleton<InputController>.Instance.DisableInputForDelay(2.2f);

        yield return new WaitForSeconds(0.3f);
        GameplayBg.SetActive(false);
        Lion.SetActive(false);
        if (Confitti != null) {
            Destroy(Confitti.gameObject);
        }

        SelectedTouchPiece = null;
    }

    /// <summary>
    /// Saves progress when the app is paused and returns any held block, unless the round has
    /// already been answered.
    /// </summary>
    private void OnApplicationPause(bool IsPaused) {

        if (IsPaused) {

            PlayerPrefs.SetInt("AddLearningCompletionCount", AddLearningCompletionCount);

            if (!IsObjectMatch) {
                WrongMatch();
                IsTouch = false;
                SelectedTouchPiece = null;
                targetFingerId = -1;
            }
        }

    }

    /// <summary>
    /// On regaining focus, any held block is returned and the drag state cleared, so a touch lost
    /// while the app was unfocused does not leave a block stuck to a finger id.
    /// </summary>
    private void OnApplicationFocus(bool IsFocus) {

        if (IsFocus) {
            if (!IsObjectMatch) {
                WrongMatch();
                IsTouch = false;
                SelectedTouchPiece = null;
                targetFingerId = -1;
            }
        }

    }

    /// <summary>
    /// Public entry point that starts OnReplayMode.
    /// </summary>
    public void OnReplay() {
        StartCoroutine(OnReplayMode());
    }
    /// <summary>
    /// Rebuilds the current question: IsReplay makes OnRandomGeneration keep the same operands and
    /// choices, the celebration is stopped, and a fresh MainPanel is placed at the centre without a
    /// slide before LoadData runs.
    /// </summary>
    IEnumerator OnReplayMode() {
        Singleton<AudioManager>.Instance.PlayButtonClickSound();
        IsReplay = true;
        CancelInvoke("QuestionAnimRandom");
        StopCoroutine("OnComplete");
        StopCoroutine("OnCompleteCountAnim");
        StopCoroutine("OncompleteWave");
        ReplayBtn.SetActive(false);
        if (MainPanel != null) {
            Destroy(MainPanel.gameObject);
        }
        if (Confitti != null) {
            Destroy(Confitti.gameObject);
        }
        Singleton<LionSpine_GamePlay>.Instance.Idle();
        NxtBtn.transform.DOLocalMoveY(-610, 0.2f, true).SetEase(Ease.Linear);

        StartCoroutine(Singleton<BgmusicChange>.Instance.StartPlayAgain());
        // The new panel is positioned at once, unlike OnNextPress, which slides a new panel in
        // from the right.
        MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Add_Learning/MainPanel", true);
        MainPanel.transform.SetParent(this.gameObject.transform);
        MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        MainPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("LoadData");
    }

    /// <summary>
    /// Plays a clip once on this object's AudioSource only when sound is enabled, after an optional
    /// delay in seconds; a delay of 0 plays it at once.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0) {
        if (Singleton<AudioManager>.Instance.isSoundEnabled) {
            if (Delay != 0) {
                yield return new WaitForSeconds(Delay);
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            } else {
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
        }
    }
}
