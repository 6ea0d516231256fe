/*
 * Runs a number-comparison round. Two random counts are shown as coloured numbers and as rows of
 * pictures the player can tap to count, and the player drags a sign option onto the slot between
 * them. Start builds the board and starts LoadData, which finds the board parts, calls
 * OnRandomNumberGenration to draw the numbers, fill both rows and set RightOption, then speaks the
 * question and enables input. Touches flow from Update through OnTouchStart, ReturnClickedObjects
 * and OnDragObject to OnDragObjectEnd, and a correct drop runs OnComplete. OnNext then shows a
 * reward screen or a new board; the static counters carry progress between rounds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static ExtentionMenthods;


/// <summary>
/// Per-round state lives in instance fields. The static fields below keep their values when this
/// component is destroyed and created again, so difficulty, picture index and reward cadence carry
/// on across openings within one run of the app.
/// </summary>
public class MinMaxCheck : Singleton<MinMaxCheck>
{
        /// <summary>
        /// Finger that is dragging a sign option; -1 means no drag is in progress. Update only
        /// accepts a new touch while it is -1, so a second finger cannot take over a drag.
        /// </summary>
        private int targetFingerId = -1;

        /// <summary>
        /// Hand hint spawned by LoadData while the help flag is 0; OnTouchStart destroys it on the
        /// first option touch.
        /// </summary>
        GameObject HelpObject;
        /// <summary>
        /// Butterfly spawned under MainBoard on each load; OnDragObjectEnd restarts its setVal
        /// coroutine after every drop.
        /// </summary>
        GameObject ButterFly;
        GameObject SelectedTouchPiece, MainPanel, SidePanel;
        /// <summary>
        /// IsReplay makes OnRandomNumberGenration keep the previous round's two numbers instead of
        /// drawing new ones.
        /// </summary>
        bool ismousepress, IsReplay;
        /// <summary>
        /// Taps counted so far on the left and the right object rows. Each is capped at its side's
        /// number, and both go back to zero when a reset coroutine runs or the next round starts.
        /// </summary>
        int numbercount, numbercount1;
        /// <summary>
        /// World position of the dragged option when it was picked up; every failed drop snaps the
        /// option back here.
        /// </summary>
        Vector3 oldposition;
        /// <summary>
        /// Set once the current round is answered correctly, so OnWrongMathch leaves the placed
        /// option alone.
        /// </summary>
        bool IsObjectMatch;
        /// <summary>
        /// True while an option is held; the object tap handlers ignore taps while it is set, so
        /// counting and dragging cannot overlap.
        /// </summary>
        bool IsTouch;

        /// <summary>
        /// Bounds passed to the integer Random.Range, whose upper end is exclusive: start 1 and end
        /// 6 yield 1 to 5. Both are static and are rewritten by OnRandomNumberGenration on every
        /// round.
        /// </summary>
        static int RandomNumberEndRange = 1;
        static int RandomNumberStartRange = 1;

        /// <summary>
        /// The GraphicRaycaster on CloseSlider is switched off while an option is dragged and
        /// switched back on when the drag ends. GameplayBg is looked up again in Start.
        /// </summary>
        public GameObject CloseSlider, GameplayBg;
        /// <summary>
        /// False until the first LoadData after opening. The first load plays the mode intro voice,
        /// and later loads speak the picture name instead; OnClose clears it again.
        /// </summary>
        bool IsGameLoadFirst;
        /// <summary>
        /// Once a zero has been drawn this stays true, and nothing in this class sets it back to
        /// false, so later rounds start their numbers at 1.
        /// </summary>
        bool IsZeroGenerated;

        /// <summary>
        /// Counts completed rounds in this component. Zero becomes drawable only after it passes 3.
        /// </summary>
        int ZeroCount;

        /// <summary>
        /// Counts Next presses and chooses the reward screen in OnNextButtonClick. It is reset to 0
        /// when the stamp screen is dismissed or closed.
        /// </summary>
        static int MotivatedScreenCount;
        /// <summary>
        /// Number of completed rounds, used as the difficulty level. It is loaded from PlayerPrefs
        /// in Start and saved on close or pause.
        /// </summary>
        static int MinMaxNumberCompletionCount;
        /// <summary>
        /// Index 0..19 into RandomNumberImage and ColorCodeList. It picks the round's picture, its
        /// spoken name and the number colours, and OnNextButtonClick advances it with wraparound.
        /// </summary>
        static int RandomImageNumber;
        int First_Random_Number, Second_Random_number;
        /// <summary>
        /// RightOption holds the tag the correct option must carry; resultForDisplay is the
        /// matching sign character, used in the popup text.
        /// </summary>
        string RightOption, resultForDisplay;
        /// <summary>
        /// Reward screens and the lion spawned or found by this class. OnNextButtonClick destroys
        /// at most one of these screens per press.
        /// </summary>
        GameObject RightPlaceToMatch, GoodJob, StampCollection, GiftCollect, Lion, StickerCollection;
        /// <summary>
        /// Spawned picture rows. A side whose number is 0 spawns no row, and every loop over the
        /// rows first checks for null.
        /// </summary>
        GameObject MinMaxObject_Left, MinMaxObject_Right;
        GameObject closeBtn, NxtBtn, ReplayBtn, ResultRing;
        Transform ObjectPanel_Left, ObjectPanel_Right, Confitti;
        /// <summary>
        /// Clip length returned by the last LetterIs call in PlayObjectSound. OnComplete waits this
        /// long between the spoken parts of the result.
        /// </summary>
        float SoundDelay;

        /// <summary>
        /// One-shot clips played through PlayClip on this object's AudioSource.
        /// </summary>
        [Header("GamePlaySound :")]
        public AudioClip ObjectPopSound;
        public AudioClip ObjectPickSound;
        public AudioClip RightMatchSound;
        public AudioClip WrongMatchSound;
        public AudioClip BoardParticleSound;
        public AudioClip audienceSound;

        /// <summary>
        /// Pooled trail effect attached to the dragged option. It is destroyed on drop or in
        /// OnWrongMathch.
        /// </summary>
        Transform Toy_Trail;

        /// <summary>
        /// Holds the picture ids 1..20 after Start, so the entry at RandomImageNumber is always
        /// RandomImageNumber + 1. That id serves as a sprite name and as the key for
        /// OnObjectSounds.
        /// </summary>
        List<int> RandomNumberImage = new List<int>(20);
        /// <summary>
        /// Twenty "left,right" pairs of six-digit hex colour codes. The entry at RandomImageNumber
        /// colours the two number texts.
        /// </summary>
        List<string> ColorCodeList = new List<string>();


        private void Start()
        {
            // GameplayBg is found as a sibling, so this object's parent must have a child with
            // that name.
            GameplayBg = transform.parent.Find("GameplayBg").gameObject;
            OnLoadDictionaryImages();
            // A missing key and a stored 0 both leave the count at 0, so a fresh install starts at
            // the easiest level.
            if (PlayerPrefs.GetInt("MinMaxNumberCompletionCount", 0) != 0)
            {
                MinMaxNumberCompletionCount = PlayerPrefs.GetInt("MinMaxNumberCompletionCount");
            }
            else
            {
                MinMaxNumberCompletionCount = 0;
            }

            // Generate Random Level Object
            for (int i = 0; i < 20; i++)
            {
                // The ids 1..20 line up with the 20 colour pairs and the 20 cases in
                // OnObjectSounds. RandomImageNumber must stay below 20 to index them.
                RandomNumberImage.Add(i + 1);
            }

            // Generation Random Level Number 
            if (ConstantData.NumberGenerationRange == "0-5")
            {
                // For these three range strings the values are replaced by OnRandomNumberGenration
                // before any number is drawn. Any other string keeps the previous static values.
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

            // The Next, close and replay buttons all sit under GamePlayClose. Replay starts
            // hidden, and nothing in this class shows it again.
            NxtBtn = transform.Find("GamePlayClose/NextButton").gameObject;
            closeBtn = transform.Find("GamePlayClose/Slider").gameObject;
            ReplayBtn = transform.Find("GamePlayClose/ReplayButton").gameObject;
            ReplayBtn.SetActive(false);
            Lion =transform.parent.Find("LionSpine_GamePLay").gameObject;
            Lion.SetActive(true);
            // MainPanel is the round board. All the later Find paths in LoadData,
            // OnObjectGeneration and OnComplete are relative to it, so its hierarchy names must
            // not change.
            MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/MinMax/MainPanel", false);
            MainPanel.transform.SetParent(transform);
            MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
            MainPanel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            // Started by name so that OnClose can stop it by name; StopCoroutine with a string
            // only affects coroutines that were started with a string.
            StartCoroutine("LoadData");
            // ShowAlphabets first fires after 13 seconds and then every 13 seconds. Drags cancel
            // it and drops restart it, so it only fires after 13 seconds without a drop.
            InvokeRepeating("ShowAlphabets", 13, 13);
        }

        /// <summary>
        /// Speaks the name of the round's picture. num is the picture id 1..20 taken from
        /// RandomNumberImage, and any other value does nothing; ids 8 and 18 use the same clip
        /// name.
        /// </summary>
        void OnObjectSounds(int num)
        {
            switch (num)
            {
                case 1:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Tshirt", 0));
                    break;
                case 2:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Pots", 0));

                    break;
                case 3:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Teddy Bears", 0));

                    break;
                case 4:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Shoes", 0));

                    break;
                case 5:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Flowers", 0));

                    break;
                case 6:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("bow", 0));

                    break;
                case 7:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Locks", 0));

                    break;
                case 8:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Balls", 0));

                    break;
                case 9:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Diamonds", 0));

                    break;
                case 10:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Fan", 0));

                    break;
                case 11:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Chocolate", 0));

                    break;
                case 12:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Birds", 0));

                    break;
                case 13:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("IcecreamCandy", 0));

                    break;
                case 14:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Caterpillars", 0));

                    break;
                case 15:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Fishes", 0));

                    break;
                case 16:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Hat", 0));

                    break;
                case 17:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Umbrellas", 0));

                    break;
                case 18:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Balls", 0));

                    break;
                case 19:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Butterflies", 0));

                    break;
                case 20:
                    StartCoroutine(Singleton<LetterSounds>.Instance.ObjectIs("Gifts", 0));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reached only through Invoke by name, so renaming it would silently break the
        /// InvokeRepeating and CancelInvoke strings.
        /// </summary>
        void ShowAlphabets()
        {
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabatsforMotivation(0));
        }


        /// <summary>
        /// The order matters: entry i gives the number colours for picture index i.
        /// OnRandomNumberGenration splits each entry on the comma, the left text taking the first
        /// code and the right text the second.
        /// </summary>
        void OnLoadDictionaryImages()
        {
            ColorCodeList.Add("e06dfe" + "," + "ff2869");
            ColorCodeList.Add("2fcfff" + "," + "95ef14");
            ColorCodeList.Add("f468fd" + "," + "ff4491");
            ColorCodeList.Add("f98727" + "," + "2fd1ff");
            ColorCodeList.Add("a2fa46" + "," + "fb2f64");
            ColorCodeList.Add("4ae4fe" + "," + "f57df8");
            ColorCodeList.Add("ff6b15" + "," + "fe5898");
            ColorCodeList.Add("94ef18" + "," + "f7188f");
            ColorCodeList.Add("f471ff" + "," + "62c5ff");
            ColorCodeList.Add("fb6c34" + "," + "4eb1f5");
            ColorCodeList.Add("fe792e" + "," + "90f51d");
            ColorCodeList.Add("e24e70" + "," + "fe63fd");
            ColorCodeList.Add("26c9ff" + "," + "fd4674");
            ColorCodeList.Add("13ffe2" + "," + "9feb33");
            ColorCodeList.Add("fb519a" + "," + "fd7c1e");
            ColorCodeList.Add("3ffffd" + "," + "fd7c1e");
            ColorCodeList.Add("f84080" + "," + "32daff");
            ColorCodeList.Add("4cef24" + "," + "ff5d23");
            ColorCodeList.Add("ce8bfc" + "," + "42d0f6");
            ColorCodeList.Add("41dffa" + "," + "5ff62b");
        }
        
        /// <summary>
        /// Sets up one round. Input stays off until the intro or the picture name has been spoken.
        /// The numbers are drawn before the first wait, so the objects appear during it. The
        /// question pulse loop and the optional help hand start at the end.
        /// </summary>
        IEnumerator LoadData()
        {
            Singleton<InputController>.Instance.DisableInput();
            StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(1));

            // These lookups must run before OnRandomNumberGenration, which writes the number texts
            // into ObjectPanel_Left and ObjectPanel_Right and starts the row coroutines that use
            // the panels and RightPlaceToMatch.
            ResultRing = MainPanel.transform.Find("MainBoard/MainBoardContent/MatchPart/ResultRing").gameObject;
            // Slides the option panel in to local x 375 over one second; OnComplete later slides
            // it out to 1000.
            MainPanel.transform.Find("SideBoardPanel").transform.DOLocalMoveX(375, 1).OnComplete(() =>
            {
                return;
            });
            closeBtn.SetActive(true);
            ObjectPanel_Left = MainPanel.transform.Find("MainBoard/MainBoardContent/ObjectPanel_Left");
            ObjectPanel_Right = MainPanel.transform.Find("MainBoard/MainBoardContent/ObjectPanel_Right");
            RightPlaceToMatch = MainPanel.transform.Find("MainBoard/MainBoardContent/MatchPart").gameObject;
            SidePanel = MainPanel.transform.Find("SideBoardPanel").gameObject;

            OnRandomNumberGenration();
            ButterflyAnim();
            yield return new WaitForSeconds(1);

            // For UI Entry
            if (!IsGameLoadFirst)
            {
                IsGameLoadFirst = true;
                StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0f));
                // ModeName returns a duration that the coroutine waits out, so input opens 0.7
                // seconds after the intro voice ends.
                yield return new WaitForSeconds(Singleton<LetterSounds>.Instance.ModeName("CompareNumber", 0));
                yield return new WaitForSeconds(0.7f);
                Singleton<InputController>.Instance.EnableInput();
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                // Because RandomNumberImage[i] is i + 1, OnObjectSounds receives the picture id;
                // for example, index 4 speaks case 5.
                OnObjectSounds(RandomNumberImage[RandomImageNumber]);
                StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0));
                yield return new WaitForSeconds(0.6f);
                Singleton<InputController>.Instance.EnableInput();
            }


            // QuestionAnimRandom first fires after 4 seconds and repeats every 4 seconds, until
            // OnComplete or OnReplayMode cancels it.
            InvokeRepeating("QuestionAnimRandom", 4, 4);
            yield return new WaitForSeconds(0.7f);
            // The help flag stays 0 until the first correct drop stores 1, so the hand hint
            // appears on every round until then. OnRandomNumberGenration reads the same flag to
            // force an easy question.
            if (PlayerPrefs.GetInt("MinMaxtHelp", 0) == 0)
            {

                HelpObject = (GameObject)Instantiate(Resources.Load("Prefabs/Hand_ClickParent", typeof(GameObject)));
                HelpObject.transform.SetParent(MainPanel.transform.Find("SideBoardPanel/BackBg"));
                HelpObject.GetComponent<RectTransform>().anchoredPosition3D = Vector2.zero;
                HelpObject.GetComponent<RectTransform>().localScale = Vector3.one;
                HelpObject.transform.Find("hand_click/shape/MinMaxText").gameObject.SetActive(true);
                HelpObject.transform.Find("hand_click/shape").GetComponent<Image>().sprite = Resources.Load("Texture/Help/Purple-button", typeof(Sprite)) as Sprite;
                HelpObject.transform.Find("hand_click").GetComponent<Animator>().enabled = true;
                HelpObject.transform.Find("hand_click").GetComponent<Animator>().SetTrigger("Min_Max_Help");

            }

        }

        //***************************************************************

        void ButterflyAnim()
        {
            // A fresh butterfly is instantiated under MainBoard on each load. Destroying MainPanel
            // also destroys it, because Unity destroys child objects along with their parent.
            ButterFly = (GameObject)Instantiate(Resources.Load("Prefabs/butterfly_parent"));
            ButterFly.transform.SetParent(MainPanel.transform.Find("MainBoard").transform);
            ButterFly.name = "Butterfly";
            ButterFly.GetComponent<ButterflyAnim>().GamePlayButterFly();
        }

        /// <summary>
        /// Invoked by name. Turning ResultRing off and on again makes it rerun whatever it does
        /// when enabled, and the null check covers a board that has no ring.
        /// </summary>
        void QuestionAnimRandom()
        {
            RightPlaceToMatch.transform.Find("Parent_Text/Text").GetComponent<Animator>().SetTrigger("Question");
            if (ResultRing != null)
            {
                ResultRing.SetActive(false);
                ResultRing.SetActive(true);
            }
        }

        //***************************************************************

        private void OnRandomNumberGenration()
        {
            // Recomputes the draw range every round from the range setting and
            // MinMaxNumberCompletionCount. It then draws or keeps the two numbers, starts both row
            // builds, colours the number texts and sets RightOption.
            if (ConstantData.NumberGenerationRange == "0-20")
            {
                // Zero is allowed only after more than 3 completed rounds, and only until the
                // first zero appears; otherwise numbers start at 1.
                if (ZeroCount > 3 && !IsZeroGenerated)
                {
                    RandomNumberStartRange = 0;
                }
                else
                {
                    RandomNumberStartRange = 1;
                }


                // Under "0-20" the range grows with completed rounds. Below 10 rounds the end is 6
                // (largest number 5), 10-19 gives 9 (largest 8), 20-29 gives 13, 30-39 gives 16,
                // and 40 or more gives 21 (largest 20).
                if (MinMaxNumberCompletionCount < 10)
                {
                    RandomNumberEndRange = 6;
                }
                else if (MinMaxNumberCompletionCount >= 10 && MinMaxNumberCompletionCount < 20)
                {
                    RandomNumberEndRange = 9;
                }
                else if (MinMaxNumberCompletionCount >= 20 && MinMaxNumberCompletionCount < 30)
                {
                    RandomNumberEndRange = 13;
                }
                else if (MinMaxNumberCompletionCount >= 30 && MinMaxNumberCompletionCount < 40)
                {
                    RandomNumberEndRange = 16;
                }
                else if (MinMaxNumberCompletionCount >= 40)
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

                // Under "0-10" the largest number is 5 for the first 10 rounds and 10 after that.
                if (MinMaxNumberCompletionCount < 10)
                {
                    RandomNumberEndRange = 6;
                }
                else if (MinMaxNumberCompletionCount >= 10)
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

                // "0-5" never grows, so the numbers stay at most 5 however many rounds are
                // completed.
                RandomNumberEndRange = 6;
            }


            // On a replay both numbers keep their previous values, so the same question is
            // rebuilt.
            if (!IsReplay)
            {
                
                // While the help hint is still due, First is drawn from start + 1 upward and
                // Second strictly below it, so the answer is always greater-than. Example: start 1
                // and end 6 give First in 2..5; if First is 3, Second is 1 or 2.
                if (PlayerPrefs.GetInt("MinMaxtHelp", 0) == 0)
                {
                    First_Random_Number = Random.Range(RandomNumberStartRange + 1, RandomNumberEndRange);
                    Second_Random_number = Random.Range(RandomNumberStartRange, First_Random_Number);
                }
                else
                {
                    // After the first correct answer the two numbers are drawn independently, so
                    // any of the three signs can be the answer. If First is 0, the start is raised
                    // to 1 before Second is drawn, so this branch never makes both numbers 0.
                    First_Random_Number = Random.Range(RandomNumberStartRange, RandomNumberEndRange);
                    if (First_Random_Number == 0 || Second_Random_number == 0)
                    {
                        IsZeroGenerated = true;
                        RandomNumberStartRange = 1;
                    }
                    Second_Random_number = Random.Range(RandomNumberStartRange, RandomNumberEndRange);
                    if (Second_Random_number == 0)
                    {
                        IsZeroGenerated = true;
                    }
                }
            }

            // Each row coroutine waits 0.2 seconds before building, so the texts and colours set
            // below are already in place when the objects appear.
            StartCoroutine(OnObjectGeneration());
            StartCoroutine(ObjectGenerationRight());

            // The number texts are written now; OnObjectGeneration only fades them in.
            ObjectPanel_Left.Find("NumberPart_1/Part_1/Number_Text").GetComponent<Text>().text = First_Random_Number.ToString();
            ObjectPanel_Right.Find("NumberPart_2/Part_2/Number_Text").GetComponent<Text>().text = Second_Random_number.ToString();
            // hexToColor leaves alpha at 0 for six-digit codes, so both numbers stay invisible
            // until the fade in OnObjectGeneration raises their alpha to 1.
            string[] strRBG = ColorCodeList[RandomImageNumber].Split(new[] { ',' });
            ObjectPanel_Left.Find("NumberPart_1/Part_1/Number_Text").GetComponent<Text>().color = hexToColor(strRBG[0]);
            ObjectPanel_Right.Find("NumberPart_2/Part_2/Number_Text").GetComponent<Text>().color = hexToColor(strRBG[1]);

            // RightOption must be set here, before any drop can be judged in OnDragObjectEnd.
            CheckResult();
        }

        /// <summary>
        /// Parses RRGGBB or RRGGBBAA after removing "0x" and "#". For example, "0x336699" becomes r
        /// 51, g 102 and b 153, with alpha 0 because it has only six digits. Strings shorter than
        /// six characters make Substring throw, and non-hex digits make byte.Parse throw.
        /// </summary>
        public static Color hexToColor(string hex)
        {
            hex = hex.Replace("0x", "");
            hex = hex.Replace("#", "");
            // Alpha defaults to 0, not 255, when the code has no alpha pair.
            byte a = 0;
            byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            if (hex.Length == 8)
            {
                a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return new Color32(r, g, b, a);
        }

        /// <summary>
        /// Builds the left row. It spawns the prefab for count N = First_Random_Number, gives each
        /// of its N objects the round's picture and wires it as a counting button, then reveals the
        /// sign options and the question mark. A left count of 0 spawns nothing and leaves
        /// MinMaxObject_Left unassigned.
        /// </summary>
        IEnumerator OnObjectGeneration()
        {
            yield return new WaitForSeconds(0.2f);
            // DOFade tweens from the current alpha, which is 0 after hexToColor, up to 1 over one
            // second.
            ObjectPanel_Right.Find("NumberPart_2/Part_2/Number_Text").GetComponent<Text>().DOFade(1, 1);
            ObjectPanel_Left.Find("NumberPart_1/Part_1/Number_Text").GetComponent<Text>().DOFade(1, 1);
            //********Left part objective*************
            Transform Objects_Container_Left = ObjectPanel_Left.Find("Objects_Container");
            if (First_Random_Number != 0)
            {
                // The prefab for count N must contain children Object_1 to Object_N. Each has a
                // same-named child that carries the Image, Animator and Button used below.
                MinMaxObject_Left = Singleton<StackManager>.Instance.SpawnPrefabFromResources("PreFabs/GamePlay/MinMax/MinMaxObject_" + First_Random_Number, false);
                if (MinMaxObject_Left != null)
                {
                    MinMaxObject_Left.transform.SetParent(Objects_Container_Left);
                    MinMaxObject_Left.ResetRectTransform();

                    for (int i = 0; i < First_Random_Number; i++)
                    {
                        if (First_Random_Number != 0)
                        {
                            GameObject FirstOb = MinMaxObject_Left.transform.Find("Object_" + (i + 1) + "/Object_" + (i + 1)).gameObject;
                            // Left objects use the bare picture id as sprite name, while the right
                            // row loads the "_1" variant.
                            FirstOb.GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/GamePlay/MinMax/" + RandomNumberImage[RandomImageNumber]);
                            // Only rows of 3 to 5 objects get per-picture positions from
                            // SetObjectivePosition; other sizes keep the prefab layout.
                            if (First_Random_Number >= 3 && First_Random_Number <= 5)
                            {
                                FirstOb.transform.parent.GetComponent<SetObjectivePosition>().OnSetPosition(RandomNumberImage[RandomImageNumber]);
                            }
                            FirstOb.transform.parent.gameObject.SetActive(true);
                            FirstOb.transform.DOPunchScale(new Vector2(0.25f, 0.25f), 0.2f, 1);
                            FirstOb.GetComponent<Animator>().SetTrigger("intro");
                            // Each object counts once. Taps are ignored during input lockouts,
                            // while an option is held, while the object's animator is in
                            // Obj_CompleteWave, or once the left count reaches its number, and the
                            // Button is disabled after counting. Example with 3 and 2: the fifth
                            // tap makes 3 + 2 reach 5 and starts the 3-second full reset, while
                            // earlier taps restart the 5-second reset.
                            FirstOb.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                if (InputController.canInput && !IsTouch)
                                {
                                    if (!FirstOb.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Obj_CompleteWave"))
                                    {
                                        if (numbercount < First_Random_Number)
                                        {

                                            Singleton<InputController>.Instance.DisableInputForDelay(0.7f);
                                            numbercount++;
                                            if (numbercount + numbercount1 == First_Random_Number + Second_Random_number)
                                            {
                                                // Stopping and then starting by name restarts the
                                                // countdown, so the reset happens a fixed time after
                                                // the latest tap rather than the first one.
                                                StopCoroutine("CallingResetAllComplete");
                                                StartCoroutine("CallingResetAllComplete");

                                            }
                                            else
                                            {
                                                StopCoroutine("CallingReset");
                                                StartCoroutine("CallingReset");
                                            }
                                            // Speaks the running count for this side; the third
                                            // left tap, for example, says Three.
                                            PlayObjectSound(numbercount.ToString());
                                            FirstOb.GetComponent<Button>().enabled = false;

                                            OnNumberCountDisplay(FirstOb, numbercount);
                                        }
                                    }
                                }
                            });



                            StartCoroutine(PlayClip(ObjectPopSound, 0));
                            // Objects pop in 0.12 seconds apart, each with its pop sound.
                            yield return new WaitForSeconds(0.12f);
                            FirstOb.GetComponent<Animator>().SetTrigger("Idle");
                        }
                    }
                }
            }
            //********Left part objective*************
            yield return new WaitForSeconds(0.12f);

            // Reveals the sign options one by one, with the same punch, pop sound and 0.12-second
            // spacing as the objects.
            foreach (Transform child in MainPanel.transform.Find("SideBoardPanel/BackBg/ObjectPanel"))
            {
                child.gameObject.SetActive(true);
                child.transform.DOPunchScale(new Vector2(0.25f, 0.25f), 0.2f, 1);
                child.GetComponent<Animator>().SetTrigger("Intro-HighLight");
                StartCoroutine(PlayClip(ObjectPopSound, 0));
                yield return new WaitForSeconds(0.12f);
            }

            yield return new WaitForSeconds(0.12f);

            RightPlaceToMatch.transform.Find("Parent_Text/Text").GetComponent<Text>().DOFade(1, 1);


        }
        /// <summary>
        /// After 5 seconds without another counting tap, both counts are zeroed. Every object on
        /// both sides fades back to white with its animator off, and in the tween's completion the
        /// animator returns to toy_idole and the Button is enabled again, so counting can start
        /// over.
        /// </summary>
        public IEnumerator CallingReset()
        {
            yield return new WaitForSeconds(5.0f);
            numbercount = 0;
            numbercount1 = 0;

            if (MinMaxObject_Left != null)
            {
                foreach (Transform child in MinMaxObject_Left.transform)
                {
                    // Each row child has a same-named grandchild that carries the Image, Animator
                    // and Button.
                    GameObject childObjectName = child.transform.Find(child.name).gameObject;
                    Color32 endValue = new Color32(255, 255, 255, 255);
                    childObjectName.GetComponent<Animator>().enabled = false;
                    childObjectName.GetComponent<UnityEngine.UI.Image>().DOColor(endValue, 0.5f).OnComplete(() =>
                    {
                        childObjectName.GetComponent<Animator>().enabled = true;
                        childObjectName.GetComponent<Animator>().Play("toy_idole");
                        childObjectName.GetComponent<Button>().enabled = true; ;
                    });
                }
            }
            if (MinMaxObject_Right != null)
            {
                foreach (Transform child in MinMaxObject_Right.transform)
                {
                    GameObject childObjectName = child.transform.Find(child.name).gameObject;
                    Color32 endValue = new Color32(255, 255, 255, 255);
                    childObjectName.GetComponent<Animator>().enabled = false;
                    childObjectName.GetComponent<UnityEngine.UI.Image>().DOColor(endValue, 0.5f).OnComplete(() =>
                    {
                        childObjectName.GetComponent<Animator>().enabled = true;
                        childObjectName.GetComponent<Animator>().Play("toy_idole");
                        childObjectName.GetComponent<Button>().enabled = true; ;
                    });
                }
            }
        }

        /// <summary>
        /// Same restoration as CallingReset, but it runs 3 seconds after the last tap. The tap
        /// handlers choose it once every object on both sides has been counted.
        /// </summary>
        public IEnumerator CallingResetAllComplete()
        {
            yield return new WaitForSeconds(3.0f);
            numbercount = 0;
            numbercount1 = 0;
            if (MinMaxObject_Left != null)
            {
                foreach (Transform child in MinMaxObject_Left.transform)
                {
                    GameObject childObjectName = child.transform.Find(child.name).gameObject;
                    Color32 endValue = new Color32(255, 255, 255, 255);
                    childObjectName.GetComponent<Animator>().enabled = false;
                    childObjectName.GetComponent<UnityEngine.UI.Image>().DOColor(endValue, 0.5f).OnComplete(() =>
                    {
                        childObjectName.GetComponent<Animator>().enabled = true;
                        childObjectName.GetComponent<Animator>().Play("toy_idole");
                        childObjectName.GetComponent<Button>().enabled = true; ;
                    });
                }
            }
            if (MinMaxObject_Right != null)
            {
                foreach (Transform child in MinMaxObject_Right.transform)
                {
                    GameObject childObjectName = child.transform.Find(child.name).gameObject;
                    Color32 endValue = new Color32(255, 255, 255, 255);
                    childObjectName.GetComponent<Animator>().enabled = false;
                    childObjectName.GetComponent<UnityEngine.UI.Image>().DOColor(endValue, 0.5f).OnComplete(() =>
                    {
                        childObjectName.GetComponent<Animator>().enabled = true;
                        childObjectName.GetComponent<Animator>().Play("toy_idole");
                        childObjectName.GetComponent<Button>().enabled = true; ;
                    });
                }
            }
        }
        /// <summary>
        /// Immediate version of the same restoration, invoked 0.7 seconds after a correct drop.
        /// OnComplete later disables the Buttons again for the rest of the round.
        /// </summary>
        private void ResetAllObjectiveOnComplete()
        {
            if (MinMaxObject_Left != null)
            {

                foreach (Transform child in MinMaxObject_Left.transform)
                {
                    GameObject childObjectName = child.transform.Find(child.name).gameObject;
                    Color32 endValue = new Color32(255, 255, 255, 255);
                    childObjectName.GetComponent<Animator>().enabled = false;
                    childObjectName.GetComponent<UnityEngine.UI.Image>().DOColor(endValue, 0.5f).OnComplete(() =>
                    {
                        childObjectName.GetComponent<Animator>().enabled = true;
                        childObjectName.GetComponent<Animator>().Play("toy_idole");
                        childObjectName.GetComponent<Button>().enabled = true; ;
                    });


                }
            }
            if (MinMaxObject_Right != null)
            {
                foreach (Transform child in MinMaxObject_Right.transform)
                {
                    GameObject childObjectName = child.transform.Find(child.name).gameObject;
                    Color32 endValue = new Color32(255, 255, 255, 255);
                    childObjectName.GetComponent<Animator>().enabled = false;
                    childObjectName.GetComponent<UnityEngine.UI.Image>().DOColor(endValue, 0.5f).OnComplete(() =>
                    {
                        childObjectName.GetComponent<Animator>().enabled = true;
                        childObjectName.GetComponent<Animator>().Play("toy_idole");
                        childObjectName.GetComponent<Button>().enabled = true; ;
                    });


                }
            }

        }

        // Across Side
        IEnumerator ObjectGenerationRight()
        {
            // Mirror of the left-row build for Second_Random_number, counting into numbercount1.
            // Revealing the options and the question mark is left to OnObjectGeneration, which
            // does it even when the left count is 0.
            yield return new WaitForSeconds(0.2f);
            Transform Objects_Container_Right = ObjectPanel_Right.Find("Objects_Container");
            if (Second_Random_number != 0)
            {
                MinMaxObject_Right = Singleton<StackManager>.Instance.SpawnPrefabFromResources("PreFabs/GamePlay/MinMax/MinMaxObject_" + Second_Random_number, true);
                if (MinMaxObject_Right != null)
                {
                    MinMaxObject_Right.transform.SetParent(Objects_Container_Right);
                    MinMaxObject_Right.ResetRectTransform();

                    for (int i = 0; i < Second_Random_number; i++)
                    {
                        if (Second_Random_number != 0)
                        {
                            GameObject SecondOb = MinMaxObject_Right.transform.Find("Object_" + (i + 1) + "/Object_" + (i + 1)).gameObject;
                            // The right row loads the "_1" sprite variant of the same picture id.
                            SecondOb.GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/GamePlay/MinMax/" + RandomNumberImage[RandomImageNumber] + "_" + 1);
                            if (Second_Random_number >= 3 && Second_Random_number <= 5)
                            {
                                SecondOb.transform.parent.GetComponent<SetObjectivePosition>().OnSetPosition(RandomNumberImage[RandomImageNumber]);
                            }
                            SecondOb.transform.parent.gameObject.SetActive(true);
                            SecondOb.transform.DOPunchScale(new Vector2(0.25f, 0.25f), 0.2f, 1);
                            SecondOb.GetComponent<Animator>().SetTrigger("intro");
                            SecondOb.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                if (InputController.canInput && !IsTouch)
                                {
                                    if (!SecondOb.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Obj_CompleteWave"))
                                    {
                                        // The completion check adds both sides, so the full reset
                                        // starts on whichever tap completes the total, left or
                                        // right.
                                        if (numbercount1 < Second_Random_number)
                                        {
                                            Singleton<InputController>.Instance.DisableInputForDelay(0.7f);
                                            numbercount1++;
                                            if (numbercount + numbercount1 == First_Random_Number + Second_Random_number)
                                            {
                                                StopCoroutine("CallingResetAllComplete");
                                                StartCoroutine("CallingResetAllComplete");

                                            }
                                            else
                                            {
                                                StopCoroutine("CallingReset");
                                                StartCoroutine("CallingReset");
                                            }
                                            PlayObjectSound(numbercount1.ToString());
                                            SecondOb.GetComponent<Button>().enabled = false;

                                            OnNumberCountDisplay(SecondOb, numbercount1);
                                        }
                                    }
                                }
                            });

                            StartCoroutine(PlayClip(ObjectPopSound, 0));
                            yield return new WaitForSeconds(0.12f);
                            SecondOb.GetComponent<Animator>().SetTrigger("Idle");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the count as the sprite Texture/CountNumber/&lt;count&gt;, so a sprite must exist
        /// for every count up to 20. It also spawns a pooled toy_select effect under the tapped
        /// object's ParentNumber.
        /// </summary>
        void OnNumberCountDisplay(GameObject Parent, int numbercount)
        {
            Singleton<LionSpine_GamePlay>.Instance.MotivateAnimation(numbercount);
            Parent.transform.Find("ParentNumber/Number").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/CountNumber/" + numbercount);
            Parent.transform.Find("ParentNumber/Number").GetComponent<Image>().SetNativeSize();
            Parent.transform.Find("ParentNumber/Number").gameObject.SetActive(true);
            Parent.GetComponent<Animator>().SetTrigger("toy_select");
            Parent.transform.Find("ParentNumber/Number").GetComponent<Animator>().SetTrigger("NumberFading");
            Transform Groundeffect = ParticleSpawner.ParticlePool.Spawn("toy_select");
            Groundeffect.SetParent(Parent.transform.Find("ParentNumber").transform);
            Groundeffect.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            Groundeffect.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        /// <summary>
        /// Maps a number 0..20 or one of the signs &gt;, &lt; and = to a spoken clip and stores the
        /// returned length in SoundDelay. Any other string plays nothing and leaves SoundDelay
        /// unchanged, so a caller waiting on it reuses the previous length.
        /// </summary>
        void PlayObjectSound(string number)
        {
            switch (number)
            {



                case "0":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Zero", 0);
                    break;
                case "1":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("One", 0);
                    break;
                case "2":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Two", 0);

                    break;
                case "3":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Three", 0);

                    break;
                case "4":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Four", 0);

                    break;
                case "5":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Five", 0);

                    break;
                case "6":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Six", 0);

                    break;
                case "7":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Seven", 0);

                    break;
                case "8":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Eight", 0);

                    break;
                case "9":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Nine", 0);

                    break;
                case "10":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Ten", 0);

                    break;
                case "11":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Eleven", 0);

                    break;
                case "12":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Twelve", 0);

                    break;
                case "13":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Thirteen", 0);

                    break;
                case "14":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Fourteen", 0);

                    break;
                case "15":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Fifteen", 0);

                    break;
                case "16":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Sixteen", 0);

                    break;
                case "17":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Seventeen", 0);

                    break;
                case "18":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Eighteen", 0);

                    break;
                case "19":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Nineteen", 0);

                    break;
                case "20":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Twenty", 0);

                    break;

                case ">":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("GraterThan", 0);


                    break;

                case "<":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("LessThan", 0);

                    break;

                case "=":
                    SoundDelay = Singleton<LetterSounds>.Instance.LetterIs("Equal", 0);

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The three strings are the tags the sign options must carry. OnDragObjectEnd compares
        /// them with CompareTag, and OnComplete maps them back to signs; for example, 7 and 3 give
        /// Graters, shown as "&gt;".
        /// </summary>
        void CheckResult()
        {
            if (First_Random_Number == Second_Random_number)
            {
                RightOption = "Equals";
            }
            else if (First_Random_Number > Second_Random_number)
            {
                RightOption = "Graters";
            }
            else if (First_Random_Number < Second_Random_number)
            {
                RightOption = "LessThan";
            }
        }

        /// <summary>
        /// Only a Began touch while no finger is tracked can start a selection. Moved touches are
        /// applied only for the tracked finger, and OnDragObjectEnd ignores Ended or Canceled
        /// touches from any other finger.
        /// </summary>
        private void Update()
        {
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
                        if (InputController.canInput && targetFingerId == touch.fingerId)
                        {
                            OnDragObject(touch.position, touch.fingerId);
                        }
                    }
                    else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        if (InputController.canInput)
                        {
                            OnDragObjectEnd(touch.fingerId);
                        }
                    }
                }
            }
        }

        //Touch Start
        void OnTouchStart(Vector3 position, int fingerid)
        {
            // Rechecked here as well as in Update, so a lockout started earlier in the same frame
            // also blocks this touch.
            if (InputController.canInput)
            {
                Vector2 touchPos = Camera.main.ScreenToWorldPoint(position);
                // A zero direction makes the raycast a point test at the touched world position.
                RaycastHit2D hit = Physics2D.Raycast(touchPos, new Vector2(0, 0));
                if (hit.collider != null)
                {
                    ismousepress = true;
                    // Only sign options come back non-null. Hits on the "?" and on the number
                    // texts do their work inside ReturnClickedObjects and return null.
                    SelectedTouchPiece = ReturnClickedObjects(hit, position, fingerid);

                    if (SelectedTouchPiece != null)
                    {
                        Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = true;
                        IsTouch = true;
                        if (HelpObject != null)
                        {
                            Destroy(HelpObject);
                        }
                        // The option's Text child holds the sign, so the matching greater-than,
                        // less-than or equal clip is spoken as it is picked up.
                        string sign = SelectedTouchPiece.transform.Find("Text").GetComponent<Text>().text;
                        PlayObjectSound(sign);
                        StartCoroutine(PlayClip(ObjectPickSound, .1f));
                        oldposition = SelectedTouchPiece.transform.position;
                    }
                }
            }
        }

        //for Result display
        GameObject ReturnClickedObjects(RaycastHit2D hit, Vector3 _touch, int fingerId)
        {
            // Sorts hits by collider name. The "?" text pulses every object on both rows, a
            // Number_Text speaks its number, and any name containing Option starts a drag and is
            // returned.
            GameObject tmp = null;
            SelectedTouchPiece = null;

            // Each child grows to 1.1 and shrinks back over one second, and input stays off for
            // 0.8 seconds of that pulse.
            if (hit.collider != null && hit.collider.name == "Text" && hit.collider.GetComponent<Text>().text == "?" && InputController.canInput)
            {
                Singleton<InputController>.Instance.DisableInputForDelay(0.8f);

                if (MinMaxObject_Left != null)
                {
                    foreach (Transform child in MinMaxObject_Left.transform)
                    {

                        child.DOScale(new Vector3(1.1f, 1.1f, 0), 0.5f).OnComplete(() =>
                        {
                            child.DOScale(new Vector3(1, 1, 0), 0.5f);

                        });
                    }
                }
                if (MinMaxObject_Right != null)
                {
                    foreach (Transform child in MinMaxObject_Right.transform)
                    {

                        child.DOScale(new Vector3(1.1f, 1.1f, 0), 0.5f).OnComplete(() =>
                        {
                            child.DOScale(new Vector3(1, 1, 0), 0.5f);

                        });
                    }
                }
            }

            if (hit.collider != null && hit.collider.name == "Number_Text")
            {
                Singleton<InputController>.Instance.DisableInputForDelay(0.5f);
                PlayObjectSound(hit.collider.GetComponent<Text>().text);
            }
            if (hit.collider != null && hit.collider.name.Contains("Option"))
            {
                CancelInvoke("ShowAlphabets");
                // The close slider's raycaster stays off during the drag and is re-enabled in
                // OnDragObjectEnd or OnWrongMathch.
                CloseSlider.GetComponent<GraphicRaycaster>().enabled = false;
                IsObjectMatch = false;
                // Locks the drag to this finger; Update only delivers its moves and its end.
                targetFingerId = fingerId;
                tmp = hit.collider.gameObject;
                ismousepress = true;
                // Raises the option's canvas to sorting order 7 while it is dragged; the drop sets
                // it back to 3.
                tmp.GetComponentInParent<Canvas>().overrideSorting = true;
                tmp.GetComponentInParent<Canvas>().sortingOrder = 7;
                Toy_Trail = ParticleSpawner.ParticlePool.Spawn("toy_trail");
                Toy_Trail.SetParent(tmp.transform);
                Toy_Trail.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                Toy_Trail.GetComponent<RectTransform>().localScale = Vector3.one;
                // The parent animator stays off during the drag and is turned on again only for
                // the WrongMatch animation after a failed drop.
                tmp.transform.parent.GetComponent<Animator>().enabled = false;
            }
            return tmp;
        }

        //Drag start
        void OnDragObject(Vector3 position, int fingerId)
        {
            // Moves the held option to the finger's world position and drops the z value.
            if (SelectedTouchPiece != null && targetFingerId == fingerId)
            {
                Vector2 touchPos = Camera.main.ScreenToWorldPoint(position);
                SelectedTouchPiece.transform.position = new Vector2(touchPos.x, touchPos.y);
            }
        }

        //Drag End
        void OnDragObjectEnd(int fingerId)
        {

            // Runs for the tracked finger even when no option was taken. It clears the lock and
            // restores the close slider before judging the drop.
            if (targetFingerId == fingerId)
            {
                Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
                Singleton<InputController>.Instance.DisableInputForDelay(.5f);
                targetFingerId = -1;
                ismousepress = false;
                CloseSlider.GetComponent<GraphicRaycaster>().enabled = true;
                if (SelectedTouchPiece != null)
                {
                    // Restarts the 13-second idle timer for ShowAlphabets.
                    CancelInvoke("ShowAlphabets");
                    InvokeRepeating("ShowAlphabets", 13, 13);
                    IsTouch = false;
                    if (Toy_Trail != null)
                    {
                        Destroy(Toy_Trail.gameObject);
                    }
                    if (ButterFly != null)
                    {
                        ButterFly.GetComponent<ButterflyAnim>().StartCoroutine("setVal");
                    }
                    Singleton<InputController>.Instance.DisableInputForDelay(.5f);
                    SelectedTouchPiece.GetComponentInParent<Canvas>().sortingOrder = 3;
                    // A drop counts only within 2 world units of the centre of the match slot.
                    float dist = Vector2.Distance(SelectedTouchPiece.transform.position, RightPlaceToMatch.transform.position);
                    if (dist < 2.0f)
                    {
                        // The option's tag must equal RightOption; with 4 and 4, for example, only
                        // the option tagged Equals is accepted.
                        if (SelectedTouchPiece.CompareTag(RightOption))
                        {
                            StartCoroutine(PlayClip(RightMatchSound, 0));
                            Invoke("ResetAllObjectiveOnComplete", 0.7f);
                            StartCoroutine("OnComplete");
                            // Storing 1 ends the help phase: later rounds draw numbers freely and
                            // no longer show the hand hint.
                            PlayerPrefs.SetInt("MinMaxtHelp", 1);
                            IsObjectMatch = true;
                            // The number colliders are disabled, so tapping the numbers no longer
                            // speaks them after the answer.
                            ObjectPanel_Left.Find("NumberPart_1/Part_1/Number_Text").GetComponent<BoxCollider2D>().enabled = false;
                            ObjectPanel_Right.Find("NumberPart_2/Part_2/Number_Text").GetComponent<BoxCollider2D>().enabled = false;
                        }
                        else
                        {
                            Singleton<LionSpine_GamePlay>.Instance.WrongAnimationCall();
                            // The wrong sound plays only when the drop point is more than 145
                            // local units from the option's parent origin. It is measured before
                            // the option is moved back.
                            float distance = Vector2.Distance(new Vector2(0, 0), SelectedTouchPiece.transform.localPosition);
                            if (distance > 145)
                            {
                                StartCoroutine(PlayClip(WrongMatchSound, 0));
                            }
                            SelectedTouchPiece.transform.position = oldposition;
                            SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15);
                            SelectedTouchPiece.GetComponentInParent<Animator>().enabled = true;
                            SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");
                            // Clearing the selection ends the drag, and the option can be picked
                            // up again.
                            SelectedTouchPiece = null;
                        }
                    }
                    else
                    {
                        // Drops away from the slot are handled like wrong drops, except that the
                        // lion's wrong animation is not played.
                        float distance = Vector2.Distance(new Vector2(0, 0), SelectedTouchPiece.transform.localPosition);
                        if (distance > 145)
                        {
                            StartCoroutine(PlayClip(WrongMatchSound, 0));
                        }
                        SelectedTouchPiece.transform.position = oldposition;
                        SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15);
                        SelectedTouchPiece.GetComponentInParent<Animator>().enabled = true;
                        SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");
                        SelectedTouchPiece = null;
                    }
                }
            }
        }

        /// <summary>
        /// Win sequence for one round. It stops pending resets and timers, seats the option in the
        /// slot, shows the sign and opens a popup such as "7 &gt; 3". It then speaks the first
        /// number, the sign and the second number, locks the counting buttons, plays the
        /// celebration effects and finally counts the round and shows Next. SelectedTouchPiece must
        /// still point to the accepted option.
        /// </summary>
        IEnumerator OnComplete()
        {
            // ZeroCount grows with every completed round; past 3 it lets OnRandomNumberGenration
            // allow zero.
            ZeroCount++;


            

            StopCoroutine("CallingResetAllComplete");
            StopCoroutine("CallingReset");
            CancelInvoke("ShowAlphabets");
            Rabbit_Gameplay.instance.OnRightMatch();
            Singleton<InputController>.Instance.DisableInputForDelay(2f);
            Singleton<LionSpine_GamePlay>.Instance.HappyJump();
            CancelInvoke("QuestionAnimRandom");
            yield return new WaitForSeconds(0);
            // Reparenting under the slot and then zeroing localPosition centres the option on the
            // slot.
            SelectedTouchPiece.transform.SetParent(RightPlaceToMatch.transform);
            if (SidePanel != null)
            {
                foreach (Transform child in SidePanel.transform.Find("BackBg/ObjectPanel"))
                {
                    // Each option's same-named child shrinks to zero before the panel slides out
                    // to x 1000.
                    child.Find(child.name).DOScale(new Vector3(0f, 0f, 0f), 0.2f);
                }
                yield return new WaitForSeconds(0.12f);
                MainPanel.transform.Find("SideBoardPanel").transform.DOLocalMoveX(1000, 1);
            }

            SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
            SelectedTouchPiece.transform.DOPunchScale(new Vector2(0.3f, 0.3f), 0.2f, 3, 0.2f).OnComplete(() =>
            {
                SelectedTouchPiece.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
                SelectedTouchPiece.transform.Find("Text").transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
                // Fades the option's Image to 10% alpha and then deactivates the option.
                SelectedTouchPiece.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.1f), 0.3f).OnComplete(() =>
                {
                    SelectedTouchPiece.SetActive(false);
                });
            });
            SelectedTouchPiece.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
            SelectedTouchPiece.GetComponent<BoxCollider2D>().enabled = false;
            Transform Back_effect = ParticleSpawner.ParticlePool.Spawn("font_back_effect");
            Back_effect.SetParent(SelectedTouchPiece.transform.parent);
            Back_effect.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            Back_effect.GetComponent<RectTransform>().localScale = Vector3.one;

            // The slot's question text is replaced by the answer sign, which is also stored for
            // the popup text.
            if (RightOption == "Equals")
            {
                RightPlaceToMatch.transform.Find("Parent_Text/Text").GetComponent<Text>().text = "=";
                resultForDisplay = "=";
            }
            else if (RightOption == "Graters")
            {
                RightPlaceToMatch.transform.Find("Parent_Text/Text").GetComponent<Text>().text = ">";
                resultForDisplay = ">";
            }
            else if (RightOption == "LessThan")
            {
                RightPlaceToMatch.transform.Find("Parent_Text/Text").GetComponent<Text>().text = "<";
                resultForDisplay = "<";
            }

            RightPlaceToMatch.GetComponent<Image>().enabled = false;
            yield return new WaitForSeconds(.6f);
            Confitti = ParticleSpawner.ParticlePool.Spawn("confetti_numbers");
            Confitti.SetParent(transform);
            Confitti.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(0f, 340f);
            Confitti.GetComponent<RectTransform>().localScale = new Vector3(1, 1.47f, 1);
            yield return new WaitForSeconds(0.8f);
            GameObject MainPanel1 = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/popup_present", false);
            MainPanel1.transform.SetParent(MainPanel.transform);
            MainPanel1.GetComponent<RectTransform>().localScale = Vector3.one;
            MainPanel1.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            MainPanel1.transform.Find("object").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/GamePlay/MinMax/" + RandomNumberImage[RandomImageNumber]);
            MainPanel1.transform.Find("text/Text").GetComponent<Text>().text = First_Random_Number + " " + resultForDisplay + " " + Second_Random_number;
            // Each wait uses the clip length PlayObjectSound has just stored, so the number, the
            // sign and the second number play back to back.
            PlayObjectSound(First_Random_Number.ToString());
            yield return new WaitForSeconds(SoundDelay);
            if (RightOption == "Equals")
            {
                PlayObjectSound("=");

            }
            else if (RightOption == "Graters")
            {
                PlayObjectSound(">");

            }
            else if (RightOption == "LessThan")
            {
                PlayObjectSound("<");
            }
            yield return new WaitForSeconds(SoundDelay);
            PlayObjectSound(Second_Random_number.ToString());
            // The counting buttons are disabled for the rest of the round, so taps after the
            // answer do nothing.
            if (MinMaxObject_Left != null)
            {
                foreach (Transform child in MinMaxObject_Left.transform)
                {
                    GameObject childObjectName = child.transform.Find(child.name).gameObject;
                    childObjectName.GetComponent<Button>().enabled = false;
                }
            }
            if (MinMaxObject_Right != null)
            {
                foreach (Transform child in MinMaxObject_Right.transform)
                {
                    GameObject childObjectName = child.transform.Find(child.name).gameObject;
                    childObjectName.GetComponent<Button>().enabled = false;
                }
            }
            yield return new WaitForSeconds(0.7f);
            Singleton<LionSpine_GamePlay>.Instance.LionWhistle();

            yield return new WaitForSeconds(0.7f);

            StartCoroutine(PlayClip(audienceSound, 0));

            yield return new WaitForSeconds(0.7f);
            StartCoroutine(Singleton<BgmusicChange>.Instance.TaskComplete23());
            StartCoroutine(PlayClip(BoardParticleSound, 0));
            Transform board_particles = ParticleSpawner.ParticlePool.Spawn("board_particles");
            board_particles.SetParent(MainPanel.transform.Find("MainBoard/MainBoardContent").transform);
            board_particles.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            board_particles.GetComponent<RectTransform>().localScale = new Vector3(.75f, 1.47f, 1);
            yield return new WaitForSeconds(1f);
            // Counted only at the very end, so closing during this sequence, which stops it in
            // OnClose, does not raise the difficulty.
            MinMaxNumberCompletionCount++;
            // Slides Next up to local y -265. OnNextButtonClick and OnReplayMode move it back down
            // to -610.
            NxtBtn.transform.DOLocalMoveY(-265, 0.45f, true).OnComplete(() =>
            {
                NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");
            });
        }

        /// <summary>
        /// Ignored during input lockouts, such as the 2-second one OnComplete sets after a correct
        /// drop.
        /// </summary>
        public void OnNext()
        {
            if (InputController.canInput)
            {
                Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
                StopCoroutine("CallingResetAllComplete");
                StopCoroutine("CallingReset");
                CancelInvoke("ShowAlphabets");

                if (Confitti != null)
                {
                    Destroy(Confitti.gameObject);
                }

                Singleton<LionSpine_GamePlay>.Instance.Idle();
                // Started by name so that OnClose can stop it by name.
                StartCoroutine("OnNextButtonClick");
            }
        }

        /// <summary>
        /// Advances after a win. At most one existing screen is destroyed, checked in the order
        /// GoodJob, stamp, gift, sticker and then board. MotivatedScreenCount then picks what comes
        /// next: 2, 8 and 14 show GoodJob, 5 the sticker screen, 11 the gift box, 17 the stamp
        /// screen, and any other value builds a new board.
        /// </summary>
        IEnumerator OnNextButtonClick()
        {

            numbercount = 0;
            numbercount1 = 0;
            closeBtn.SetActive(false);
            IsReplay = false;
            Singleton<AudioManager>.Instance.PlayButtonClickSound();
            // For Motivated Screen
            MotivatedScreenCount++;

            if (GoodJob != null)
            {
                StartCoroutine(RabbitRunning.instance.RabbitMoveAfterGoodJOb());
                Destroy(GoodJob);
            }
            else if (StampCollection != null)
            {
                Destroy(StampCollection);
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
            else if (MainPanel != null)
            {
                Destroy(MainPanel);
            }

            // Next slides back down to its hidden position.
            NxtBtn.transform.DOLocalMoveY(-610, 0.2f, true).SetEase(Ease.Linear);
            // Example: press 1 destroys the won board and builds a new one, and press 2 destroys
            // that board and shows GoodJob. Press 3 destroys GoodJob and builds a board.
            // Dismissing the stamp at press 18 resets the count to 0, so the cycle starts again.
            if (MotivatedScreenCount == 2 || MotivatedScreenCount == 8 ||  MotivatedScreenCount == 14)
            {
                Singleton<InputController>.Instance.DisableInputForDelay(3.5f);
                GoodJob = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GoodJob", false);
                GoodJob.transform.SetParent(transform);
                GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92, 0, 0);
                GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;
                ReplayBtn.SetActive(false);

            }
            else if (MotivatedScreenCount == 17)
            {
                Singleton<InputController>.Instance.DisableInputForDelay(4f);
                StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
                yield return new WaitForSeconds(0.25f);
                StampCollection = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/StampCollect/StampCollection", false);
                StampCollection.transform.SetParent(transform);
                StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
                StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873, 0, -5);
                yield return new WaitForSeconds(0.5f);
                StampCollection.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() =>
                {
                    StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(0));
                    StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats(0));
                    return;
                }); ;
                transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
                ReplayBtn.SetActive(false);

            }
            else if (MotivatedScreenCount == 11)
            {
                Singleton<InputController>.Instance.DisableInputForDelay(3.9f);
                StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
                yield return new WaitForSeconds(0.25f);
                ConstantData.isGiftBoxPressed = false;
                GiftCollect = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GiftBox", false);
                GiftCollect.transform.SetParent(transform);
                GiftCollect.GetComponent<RectTransform>().localScale = Vector3.one;
                GiftCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873, 0, -5);
                yield return new WaitForSeconds(0.5f);
                GiftCollect.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() =>
                {
                    return;
                }); ;
                transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");

            }
            else if (MotivatedScreenCount == 5)
            {
                Singleton<InputController>.Instance.DisableInputForDelay(4.5f);
                StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
                yield return new WaitForSeconds(0.25f);
                StickerCollection = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/CollectSticker", false);
                StickerCollection.transform.SetParent(transform);
                StickerCollection.GetComponent<RectTransform>().localScale = Vector3.one;
                StickerCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873, 0, -5);
                ReplayBtn.SetActive(false);
                yield return new WaitForSeconds(0.5f);
                StickerCollection.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear).OnComplete(() =>
                {
                    return;
                }); ;
                transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            }
            else
            {
                if (!IsReplay)
                {
                    // Cycles the picture index through 0..19, matching the 20 picture ids and
                    // colour pairs.
                    if (RandomImageNumber < 19)
                    {
                        RandomImageNumber++;
                    }
                    else
                    {
                        RandomImageNumber = 0;
                    }
                }

                Singleton<InputController>.Instance.DisableInputForDelay(4f);
                StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
                StartCoroutine(Singleton<BgmusicChange>.Instance.StartPlayAgain());
                yield return new WaitForSeconds(0.25f);
                // The new board starts at local x 1873 and slides to 0 over 2.5 seconds. LoadData
                // starts 3.2 seconds after the first wait here (0.25 + 0.5 + 2.45), inside the
                // 4-second input lockout.
                MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/MinMax/MainPanel", false);
                MainPanel.transform.SetParent(transform);
                MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
                MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873, 0, -5);
                yield return new WaitForSeconds(0.5f);
                MainPanel.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear); ;
                GameplayBg.GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
                yield return new WaitForSeconds(2.45f);
                StartCoroutine("LoadData");
            }
        }
        /// <summary>
        /// Stops the round coroutines and timers and saves the completion count. After 0.7 seconds
        /// it hides the lion and the background and removes the stamp screen and the confetti.
        /// </summary>
        public IEnumerator OnClose()
        {
            StopCoroutine("OnComplete");
            CancelInvoke("ShowAlphabets");
            StopCoroutine("OnNextButtonClick");
            IsGameLoadFirst = false;
            StopCoroutine("LoadData");
            // The static is zeroed after saving, so the next Start reloads the value from
            // PlayerPrefs.
            PlayerPrefs.SetInt("MinMaxNumberCompletionCount", MinMaxNumberCompletionCount);
            MinMaxNumberCompletionCount = 0;
            Singleton<LionSpine_GamePlay>.Instance.Idle();
            Singleton<InputController>.Instance.DisableInputForDelay(2.2f);
            yield return new WaitForSeconds(0.4f);
            if (StampCollection != null)
            {
                Destroy(StampCollection);
                MotivatedScreenCount = 0;
            }
            yield return new WaitForSeconds(0.3f);
            Lion.SetActive(false);
            GameplayBg.SetActive(false);
            if (Confitti != null)
            {
                Destroy(Confitti.gameObject);
            }
        }
        /// <summary>
        /// Plays one clip on this object's AudioSource, after Delay seconds when Delay is non-zero.
        /// It plays nothing when AudioManager reports sound as disabled.
        /// </summary>
        IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0)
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
        /// Cancels a drag in progress. The option returns to where it was picked up and plays the
        /// wrong-match shake, the finger lock and the trail are cleared, and ShowAlphabets is
        /// scheduled again. It does nothing after a correct answer or when nothing is held.
        /// </summary>
        public void OnWrongMathch()
        {
            if (!IsObjectMatch && SelectedTouchPiece != null)
            {
                Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
                StartCoroutine(PlayClip(WrongMatchSound, 0));
           
                SelectedTouchPiece.transform.position = oldposition;
                SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15);
                SelectedTouchPiece.GetComponentInParent<Animator>().enabled = true;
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
        /// <summary>
        /// On pause the completion count is saved and any held option is put back, so no drag stays
        /// active when the app resumes.
        /// </summary>
        void OnApplicationPause(bool IsPaused)
        {
            if (IsPaused)
            {


                PlayerPrefs.SetInt("MinMaxNumberCompletionCount", MinMaxNumberCompletionCount);
                IsTouch = false;
                OnWrongMathch();
            }
        }
        /// <summary>
        /// Regaining focus also puts a held option back and clears the drag flag.
        /// </summary>
        void OnApplicationFocus(bool IsFocus)
        {
            if (IsFocus)
            {
                IsTouch = false;
                OnWrongMathch();
            }
        }
        /// <summary>
        /// Removes leftover confetti before rebuilding the current question.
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
        /// IsReplay makes OnRandomNumberGenration keep the same two numbers. The old board is
        /// destroyed and a new one is built in its place.
        /// </summary>
        IEnumerator OnReplayMode()
        {
            Singleton<AudioManager>.Instance.PlayButtonClickSound();
            IsReplay = true;
            numbercount = 0;
            CancelInvoke("QuestionAnimRandom");
            StopCoroutine("OnComplete");

            ReplayBtn.SetActive(false);
            if (MainPanel != null)
            {
                Destroy(MainPanel);
            }
            Singleton<LionSpine_GamePlay>.Instance.Idle();

            NxtBtn.transform.DOLocalMoveY(-610, 0.2f, true).SetEase(Ease.Linear);

            StartCoroutine(Singleton<BgmusicChange>.Instance.StartPlayAgain());
            // The new board is placed at the centre at once, without the slide used by Next, and
            // LoadData runs after half a second.
            MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/MinMax/MainPanel", true);
            MainPanel.transform.SetParent(gameObject.transform);
            MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
            MainPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
            yield return new WaitForSeconds(0.5f);
            StartCoroutine("LoadData");
        }
}
