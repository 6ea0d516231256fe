/*
 * Runs one addition quiz screen: it picks two addends and three distinct answer choices, shows
 * them on a spawned main panel, and lets the player drag a choice onto the answer slot by touch.
 * Start spawns the panel and runs LoadData, which looks up the panel parts before
 * RandomSeedGenration and BottomPanelDisplay fill them in. A correct drop runs OnComplete, then
 * OnCompleteCountAnim, then the looping OncompleteWave, and brings in the Next button. OnNext and
 * OnReplay stop that loop and either rebuild the panel or show a reward screen chosen by a
 * counter. Number ranges depend on ConstantData.NumberGenerationRange and on a static count of
 * correct answers that is saved to PlayerPrefs when the screen closes or the app pauses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Other scripts in this game reach shared components through Singleton&lt;T&gt;.Instance, and this
/// class derives from the same base.
/// </summary>
public class AdditionExam_GamePlay : Singleton<AdditionExam_GamePlay>
{
    [Header("GamePlaySound :")]
    public AudioClip ObjectPopSound;
    public AudioClip ObjectPickSound;
    public AudioClip RightMatchSound;
    public AudioClip WrongMatchSound;
    public AudioClip BoardParticleSound;
    public AudioClip audienceSound;

    /// <summary>
    /// Holds the correct Result at index 0, followed by two different distractor values.
    /// BottomPanelDisplay may shuffle the list in place.
    /// </summary>
    List<int> RandomNumberOption = new List<int>(3);

    /// <summary>
    /// targetFingerId is -1 while no finger is dragging a choice. ZeroCount goes up once per
    /// completed round. After more than 3 rounds, RandomSeedGenration allows 0 as a start value,
    /// but only until IsZeroGenerated becomes true.
    /// </summary>
    int targetFingerId = -1, First_Random_Number, Second_Random_number, Result, RetryCount, ZeroCount;
    /// <summary>
    /// Static, so these counts last beyond a single instance. AddExamNumberCompletionCount is read
    /// in Start and written back in OnClose and OnApplicationPause.
    /// </summary>
    static int MotivatedScreenCount, AddExamNumberCompletionCount;
    /// <summary>
    /// The end value is exclusive, because UnityEngine.Random.Range(int, int) never returns its
    /// max. An end of 6 gives values up to 5.
    /// </summary>
    static int RandomNumberEndRange = 1, RandomNumberStartRange = 1;
    /// <summary>
    /// GameObjects.
    /// </summary>
    GameObject ButterFly, GameplayBg, ResultRing;
    /// <summary>
    /// Boolean.
    /// </summary>
    bool ismousepress, IsReplay, IsObjectMatch, IsZeroGenerated, IsGameLoadFirst;
    /// <summary>
    /// Prefabs.
    /// </summary>
    Vector3 oldposition;
    /// <summary>
    /// The reward screen fields are kept so that OnNextButtonClick can destroy whichever screen is
    /// currently showing.
    /// </summary>
    GameObject SelectedTouchPiece, MatchObject, GoodJob, StampCollection, GiftCollect, MainPanel, Lion, StickerCollection;
    Transform ObjectPanel;
    /// <summary>
    /// This raycaster is turned off while a choice is dragged and turned back on when the drag ends
    /// or is cancelled.
    /// </summary>
    public GameObject CloseSlider;
    public GameObject HelpObject;
    GameObject closeBtn, NxtBtn, ReplayBtn;
    /// <summary>
    /// Toy_Trail follows the choice being dragged. Confitti is kept so that OnNext, OnReplay and
    /// OnClose can remove it.
    /// </summary>
    Transform Toy_Trail, Confitti;
  
    /// <summary>
    /// call on Start.
    /// </summary>
    void Start()
    {
        // A saved value of 0 and a missing key both give 0.
        if (PlayerPrefs.GetInt("AddExamNumberCompletionCount", 0) != 0)
            AddExamNumberCompletionCount = PlayerPrefs.GetInt("AddExamNumberCompletionCount");
        else AddExamNumberCompletionCount = 0;
        // These are starting ranges only. RandomSeedGenration recomputes both bounds before each
        // question.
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
        GameplayBg = transform.parent.Find("GameplayBg").gameObject;
        ReplayBtn = transform.Find("GamePlayClose/ReplayButton").gameObject;
        ReplayBtn.SetActive(false);
        NxtBtn = transform.Find("GamePlayClose/NextButton").gameObject;
        closeBtn = transform.Find("GamePlayClose/Slider").gameObject;
       
        Lion = transform.parent.Find("LionSpine_GamePLay").gameObject;
        Lion.SetActive(true);
        // LoadData and every later Find path depend on MainPanel being in place, so the panel is
        // spawned before the coroutine starts.
        MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Add_Exam/AddExam_MainPanel", false);
        MainPanel.transform.SetParent(gameObject.transform);
        MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        MainPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
        StartCoroutine("LoadData");
    }
    
    /// <summary>
    /// LoadData() For First Time.
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadData()
    {
        // Repeats the motivation clip every 13 seconds. Dragging a choice, finishing a round,
        // Next, Replay and Close all cancel it by name. Each call to InvokeRepeating adds one more
        // schedule, and CancelInvoke with this name clears all of them.
        InvokeRepeating("ShowAlphabets", 13f, 13f);
        ResultRing = MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/MatchPart/ResultRing").gameObject;
        // Input stays off through the intro. It comes back after 1.5 seconds, plus the length
        // returned by ModeName on the first load.
        Singleton<InputController>.Instance.DisableInput();
        StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry(1f));
        closeBtn.SetActive(true);
        MatchObject = MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/MatchPart").gameObject;
        ObjectPanel = MainPanel.transform.Find("MainBoard/ObjectPanel");
        // Must run after MatchObject and ObjectPanel are assigned, because BottomPanelDisplay
        // writes into both.
        RandomSeedGenration();
        yield return new WaitForSeconds(1.5f);      
        // The lion alphabet intro and voice line play only once per opening. OnClose clears the
        // flag so they play again next time.
        if (!IsGameLoadFirst)
        {
            IsGameLoadFirst = true;
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats());           
            yield return new WaitForSeconds(Singleton<LetterSounds>.Instance.ModeName("FindTheAnswer"));
            Singleton<InputController>.Instance.EnableInput();
        }
        else Singleton<InputController>.Instance.EnableInput();
        // Pulses the question mark every 4 seconds until OnComplete or OnReplayMode cancels it.
        InvokeRepeating("QuestionAnimRandom", 4f, 4f);
    }
	void ShowAlphabets()
	{
		StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabatsforMotivation());
	}
    void QuestionAnimRandom()
    {
		// Turns the ring off and on again so anything it does when enabled runs again.
		if (ResultRing != null)
        {
            ResultRing.SetActive(false);
            ResultRing.SetActive(true);
        }
        // The Find check means a missing Text child skips the trigger instead of failing.
        if (MatchObject.transform.Find("Parent_Text/Text"))
            MatchObject.transform.Find("Parent_Text/Text").GetComponent<Animator>().SetTrigger("Question");
    }
    /// <summary>
    /// First And Second Random Seed Generration.
    /// </summary>
    void RandomSeedGenration()
    {       
        // Worked example for "0-20": with 25 correct answers the end is 13, so values come from 1
        // to 12 (or 0 to 12 once zero is allowed), and the sum loop below keeps Result at 12 or
        // less.
        if (ConstantData.NumberGenerationRange == "0-20")
        {
            if (ZeroCount > 3 && !IsZeroGenerated)
                RandomNumberStartRange = 0;
            else
                RandomNumberStartRange = 1;
            if (AddExamNumberCompletionCount < 10)
                RandomNumberEndRange = 6;
            else if (AddExamNumberCompletionCount >= 10 && AddExamNumberCompletionCount < 20)
                RandomNumberEndRange = 9;
            else if (AddExamNumberCompletionCount >= 20 && AddExamNumberCompletionCount < 30)
                RandomNumberEndRange = 13;
            else if (AddExamNumberCompletionCount >= 30 && AddExamNumberCompletionCount < 40)
                RandomNumberEndRange = 16;
            else if (AddExamNumberCompletionCount >= 40)
                RandomNumberEndRange = 21;
        }
        else if (ConstantData.NumberGenerationRange == "0-10")
        {
            if (ZeroCount > 3 && !IsZeroGenerated)
                RandomNumberStartRange = 0;
            else
                RandomNumberStartRange = 1;
            if (AddExamNumberCompletionCount < 10)
                RandomNumberEndRange = 6;
            else if (AddExamNumberCompletionCount >= 10)
                RandomNumberEndRange = 11;
        }
        else if (ConstantData.NumberGenerationRange == "0-5")
        {
            if (ZeroCount > 3 && !IsZeroGenerated)
                RandomNumberStartRange = 0;
            else
                RandomNumberStartRange = 1;
            RandomNumberEndRange = 6;
        }

		// On replay the previous addends and choices are kept, so the same question is asked
		// again.
		if(!IsReplay)
		{
			First_Random_Number = UnityEngine.Random.Range (RandomNumberStartRange, RandomNumberEndRange);
			// When the first addend is 0, the start moves to 1. This stops 0 + 0 and also keeps 0
			// out of the distractors for this question.
			if (First_Random_Number == 0)
			{
				RandomNumberStartRange = 1;
			}
			Second_Random_number = UnityEngine.Random.Range (RandomNumberStartRange, RandomNumberEndRange);
			Result = First_Random_Number + Second_Random_number;
			// Redraws the larger addend until the sum fits below the end. Example with end 6: 4 +
			// 3 = 7 is too big, so the first addend is redrawn from Range(1, 2), which gives 1 and
			// a sum of 4. For a tie such as 3 + 3, the second addend is redrawn from Range(1, 3).
			while (Result > (RandomNumberEndRange-1))
			{
				if (First_Random_Number > Second_Random_number)
				{
					First_Random_Number = UnityEngine.Random.Range (RandomNumberStartRange, (RandomNumberEndRange - First_Random_Number));
				}
				else if (Second_Random_number > First_Random_Number)
				{
					Second_Random_number = UnityEngine.Random.Range (RandomNumberStartRange, (RandomNumberEndRange - Second_Random_number));
				}
				else if (Second_Random_number == First_Random_Number)
				{
					Second_Random_number = UnityEngine.Random.Range (RandomNumberStartRange, (RandomNumberEndRange - Second_Random_number));
				}
				Result = First_Random_Number + Second_Random_number;	
			}  
			// The distractors are drawn from the same range and must all differ, so the range has
			// to hold at least three values for this loop to finish.
			RandomNumberOption.Clear ();
			RandomNumberOption.Add (Result);
			while (RandomNumberOption.Count < 3)
			{
				int option = UnityEngine.Random.Range (RandomNumberStartRange, RandomNumberEndRange);
				if (!RandomNumberOption.Contains (option))
					RandomNumberOption.Add (option);
			}
		}
        // Once a zero has appeared, later questions go back to a start of 1.
        if (First_Random_Number == 0 || Second_Random_number == 0)
            IsZeroGenerated = true;
        StartCoroutine(BottomPanelDisplay());
    }
    /// <summary>
    /// BottomPanelDisplay(Question,Options).
    /// </summary>
    /// <returns></returns>
    IEnumerator BottomPanelDisplay()
    {
        yield return new WaitForSeconds(0.2f);
        // NumberPart_1 shows the second addend and NumberPart_2 shows the first. OnComplete builds
        // its saved equation in this same left-to-right order.
        MatchObject.transform.Find("Parent_Text").GetComponent<Image>().DOFade(1f, 1f);
        yield return new WaitForSeconds(0.12f);
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/NumberPart_1/Text").GetComponent<Text>().text = Second_Random_number.ToString();
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/NumberPart_2/Text").GetComponent<Text>().text = First_Random_Number.ToString();
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/NumberPart_1/Text").GetComponent<Text>().DOFade(1f, 1f);
        yield return new WaitForSeconds(0.12f);        
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/PlusImage/Text").GetComponent<Text>().DOFade(1f, 1f);
        yield return new WaitForSeconds(0.12f);
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/NumberPart_2/Text").GetComponent<Text>().DOFade(1f, 1f);
        yield return new WaitForSeconds(0.12f);
        MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/EqualsImage/Text").GetComponent<Text>().DOFade(1f, 1f);
        yield return new WaitForSeconds(0.2f);
        MatchObject.transform.Find("Parent_Text/Text").GetComponent<Text>().DOFade(1f, 1f);
        // The help flag is set on the first correct drop. After that the choices are shuffled with
        // a Fisher–Yates pass, where i goes from 2 down to 1 and j is chosen from 0 to i. Before
        // that, the fixed order puts index 0, the answer, in Option_2.
        if (PlayerPrefs.GetInt("AdditionExamHelp", 0) != 0)
        {
            for (int i = RandomNumberOption.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                int temp = RandomNumberOption[i];
                RandomNumberOption[i] = RandomNumberOption[j];
                RandomNumberOption[j] = temp;
            }
            for (int i = 0; i < RandomNumberOption.Count; i++)
            {
                ObjectPanel.Find("Option_" + (i + 1) + "/Option_" + (i + 1) + "/Text").GetComponent<Text>().text = RandomNumberOption[i].ToString();
            }
        }
        else
        {
            ObjectPanel.Find("Option_1/Option_1/Text").GetComponent<Text>().text = RandomNumberOption[1].ToString();
            ObjectPanel.Find("Option_2/Option_2/Text").GetComponent<Text>().text = RandomNumberOption[0].ToString();
            ObjectPanel.Find("Option_3/Option_3/Text").GetComponent<Text>().text = RandomNumberOption[2].ToString();
        }
        // Shows each choice in turn, with its intro trigger and pop sound, 0.2 seconds apart.
        foreach (Transform child in ObjectPanel)
        {
            child.GetChild(0).gameObject.SetActive(true);
            child.GetComponent<Animator>().SetTrigger("Intro-HighLight");          
            StartCoroutine(PlayClip(ObjectPopSound));
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.12f);
        // The hand hint appears only until the first correct drop. Its label is
        // RandomNumberOption[0], which in the unshuffled order is the answer.
        if (PlayerPrefs.GetInt("AdditionExamHelp", 0) == 0)
        {
            HelpObject = Instantiate(Resources.Load("Prefabs/Hand_ClickParent", typeof(GameObject)) as GameObject);
            HelpObject.transform.SetParent(ObjectPanel.transform.parent);
            HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(23f, -133f);
            HelpObject.GetComponent<RectTransform>().localScale = Vector3.one;
            HelpObject.transform.Find("hand_click/shape/Text").gameObject.SetActive(true);
            HelpObject.transform.Find("hand_click/shape/Text").GetComponent<Text>().text = RandomNumberOption[0].ToString();
            HelpObject.transform.Find("hand_click/shape").GetComponent<Image>().sprite = Resources.Load("Texture/Help/pink-button", typeof(Sprite)) as Sprite;
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().enabled = true;
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().SetTrigger("AddExamHelp");
        }
        ButterflyAnim();
    }
    /// <summary>
    /// ButterflyAnim().
    /// </summary>
    void ButterflyAnim()
    {
        // The butterfly is parented under MainPanel, so it goes away when the panel is destroyed.
        ButterFly = (GameObject)Instantiate(Resources.Load("Prefabs/butterfly_parent"));
        ButterFly.transform.SetParent(MainPanel.transform);
        ButterFly.name = "Butterfly";
        ButterFly.GetComponent<ButterflyAnim>().GamePlayButterFly();
    }
    /// <summary>
    /// TouchPad raycast handler and subscriber.
    /// </summary>
    void Update()
    {
        // Only one finger is tracked. A new Began touch is ignored while targetFingerId holds a
        // finger. Moves are passed on only for that finger, and every Ended or Cancelled touch
        // goes to OnTouchEnd, which checks the finger itself.
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began && targetFingerId == -1)
                {
                    if (InputController.canInput)
                        OnTouchStart(touch.position, touch.fingerId);
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if (InputController.canInput)
                        if (touch.fingerId == targetFingerId)
                            OnTouchDrag(touch.position, touch.fingerId);
                }
                else if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
                {
                    if (InputController.canInput)
                        OnTouchEnd(touch.fingerId);
                }
            }
        }
    }
    /// <summary>
    /// OnTouchStart(),OnTouchDrag(),OnTouchEnd() .
    /// </summary>
    void OnTouchStart(Vector3 position, int fingerid)
    {
        // A raycast with a zero direction returns the 2D collider found at that point, if there is
        // one.
        Vector2 worldpoint = Camera.main.ScreenToWorldPoint(position);
        RaycastHit2D hit = Physics2D.Raycast(worldpoint, Vector2.zero);
        if (hit.collider != null)
        {
            ismousepress = true;
            // Equation parts are spoken but return null, so only choice objects become
            // SelectedTouchPiece and can be dragged.
            SelectedTouchPiece = ReturnClickedObjects(hit, position, fingerid);
            if (SelectedTouchPiece != null)
            {                
				Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = true;
				string number = SelectedTouchPiece.transform.Find("Text").GetComponent<Text>().text;
				PlayObjectSound (number);                            
                StartCoroutine(PlayClip(ObjectPickSound, 0.1f));
                // Stored so that a failed drop can put the piece back where it started.
                oldposition = SelectedTouchPiece.transform.position;
            }
        }
    }
	/// <summary>
	/// Speaks the word for the texts "0" to "20", "+" and "=". Any other text plays nothing.
	/// </summary>
	public void PlayObjectSound(string number)
	{
		switch (number) 
		{
		case "0":
			Singleton<LetterSounds>.Instance.LetterIs ("Zero");
			break;
		case "1":
			Singleton<LetterSounds>.Instance.LetterIs ("One");
			break;
		case "2":
			Singleton<LetterSounds>.Instance.LetterIs ("Two");
			break;
		case "3":
			Singleton<LetterSounds>.Instance.LetterIs ("Three");
			break;
		case "4":
			Singleton<LetterSounds>.Instance.LetterIs ("Four");
			break;
		case "5":
			Singleton<LetterSounds>.Instance.LetterIs ("Five");
			break;
		case "6":
			Singleton<LetterSounds>.Instance.LetterIs ("Six");
			break;
		case "7":
			Singleton<LetterSounds>.Instance.LetterIs ("Seven");
			break;
		case "8":
			Singleton<LetterSounds>.Instance.LetterIs ("Eight");
			break;
		case "9":
			Singleton<LetterSounds>.Instance.LetterIs ("Nine");
			break;
		case "10":
			Singleton<LetterSounds>.Instance.LetterIs ("Ten");
			break;
		case "11":
			Singleton<LetterSounds>.Instance.LetterIs ("Eleven");
			break;
		case "12":
			Singleton<LetterSounds>.Instance.LetterIs ("Twelve");
			break;
		case "13":
			Singleton<LetterSounds>.Instance.LetterIs ("Thirteen");
			break;
		case "14":
			Singleton<LetterSounds>.Instance.LetterIs ("Fourteen");
			break;
		case "15":
			Singleton<LetterSounds>.Instance.LetterIs ("Fifteen");
			break;
		case "16":
			Singleton<LetterSounds>.Instance.LetterIs ("Sixteen");
			break;
		case "17":
			Singleton<LetterSounds>.Instance.LetterIs ("Seventeen");
			break;
		case "18":
			Singleton<LetterSounds>.Instance.LetterIs ("Eighteen");
			break;
		case "19":
			Singleton<LetterSounds>.Instance.LetterIs ("Nineteen");
			break;
		case "20":
			Singleton<LetterSounds>.Instance.LetterIs ("Twenty");
			break;
		case "+":
			Singleton<LetterSounds>.Instance.LetterIs ("Plus");
			break;
		case "=":
			Singleton<LetterSounds>.Instance.LetterIs ("equal");
			break;
		}
	}
    /// <summary>
    /// ReturnClickedObjects().
    /// </summary>
    /// <param name="hit">Hit.</param>
    /// <param name="_touch">Touch.</param>
    GameObject ReturnClickedObjects(RaycastHit2D hit, Vector3 _touch, int fingerId)
    {
        GameObject comingObj = null;
        SelectedTouchPiece = null;
        // A collider whose grandparent's name contains NumbersAddtion_Panel is an equation part.
        // Tapping it speaks its text and blocks input for 0.5 seconds. This check reads
        // parent.parent, so any hit collider must have two ancestors.
        if (hit.collider != null && hit.collider.transform.parent.parent.name.Contains("NumbersAddtion_Panel"))
        {
            Singleton<InputController>.Instance.DisableInputForDelay(0.5f);
			PlayObjectSound(hit.collider.GetComponent<Text>().text);
        }
        // A choice was hit. The code removes the help hand, pauses the motivation clip, blocks the
        // close slider, takes this finger as the dragging finger, raises the canvas sort order to
        // 7 so the piece draws on top, and attaches a trail.
        if (hit.collider != null && hit.collider.name.Contains("Option"))
        {
            if (HelpObject != null)
                Destroy(HelpObject);
			CancelInvoke ("ShowAlphabets");
			CloseSlider.GetComponent<GraphicRaycaster>().enabled = false;
            IsObjectMatch = false;
            targetFingerId = fingerId;
            comingObj = hit.collider.gameObject;
            ismousepress = true;
            comingObj.GetComponentInParent<Canvas>().overrideSorting = true;
            comingObj.GetComponentInParent<Canvas>().sortingOrder = 7;
            Toy_Trail = ParticleSpawner.ParticlePool.Spawn("toy_trail");
            Toy_Trail.SetParent(comingObj.transform);
            Toy_Trail.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            Toy_Trail.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        return comingObj;
    }
    void OnTouchDrag(Vector3 position, int fingerid)
    {
        // Moves the piece only for the finger that picked it up, placing it at the touch point in
        // world space through the main camera.
        if (SelectedTouchPiece != null && targetFingerId == fingerid)
        {
            Vector2 worldpoint = Camera.main.ScreenToWorldPoint(position);
            SelectedTouchPiece.transform.position = new Vector2(worldpoint.x, worldpoint.y);
        }
    }
    /// <summary>
    /// Releases the finger and puts back the sort order, the slider raycasts and the motivation
    /// clip. A drop counts as correct only if it lands within 2 world units of MatchObject and its
    /// text equals Result.ToString(). Example with a result of 7: "7" dropped 1.5 units away is
    /// correct. "7" dropped 2.5 units away snaps back without counting a retry. "6" dropped 1.5
    /// units away snaps back and adds 1 to RetryCount.
    /// </summary>
    void OnTouchEnd(int fingerid)
    {
        if (InputController.canInput)
        {
            if (targetFingerId == fingerid)
            {
				Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
                targetFingerId = -1;
                ismousepress = false;
				CloseSlider.GetComponent<GraphicRaycaster> ().enabled =true;
                if (SelectedTouchPiece != null)
                {
					InvokeRepeating ("ShowAlphabets", 13f, 13f);
                    if (ButterFly != null)
                    {
                        ButterFly.GetComponent<ButterflyAnim>().StartCoroutine("setVal");
                    }
                    if (Toy_Trail.gameObject != null)
                    {
                        Destroy(Toy_Trail.gameObject);
                    }
                    Singleton<InputController>.Instance.DisableInputForDelay(0.5f);
                    SelectedTouchPiece.GetComponentInParent<Canvas>().overrideSorting = false;
                    SelectedTouchPiece.GetComponentInParent<Canvas>().sortingOrder = 2;

                    float dist = Vector2.Distance(SelectedTouchPiece.transform.position, MatchObject.transform.position);
                    if (dist < 2)
                    {
                        if (Result.ToString() == SelectedTouchPiece.transform.Find("Text").GetComponent<Text>().text)
                        {
                            IsObjectMatch = true;
                            // Setting this flag for good turns on shuffling and removes the hand
                            // hint in later rounds.
                            PlayerPrefs.SetInt("AdditionExamHelp", 1);
                            Rabbit_Gameplay.instance.OnRightMatch();
                            StartCoroutine(PlayClip(RightMatchSound));
                            StartCoroutine("OnComplete");
                            // Turns off the equation colliders so that tapping them cannot speak
                            // over the celebration.
                            MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/NumberPart_1/Text").GetComponent<BoxCollider2D>().enabled = false;
                            MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/NumberPart_2/Text").GetComponent<BoxCollider2D>().enabled = false;
                            MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/PlusImage/Text").GetComponent<BoxCollider2D>().enabled = false;
                            MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel/EqualsImage/Text").GetComponent<BoxCollider2D>().enabled = false;
                        }
                        else
                        {
                            Singleton<LionSpine_GamePlay>.Instance.WrongAnimationCall();
                            StartCoroutine(PlayClip(WrongMatchSound, 0.1f));
                            SelectedTouchPiece.transform.position = oldposition;
                            SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1f);
                            SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");
                            RetryCount++;
                            SelectedTouchPiece = null;
                        }
                    }
                    else
                    {
                        StartCoroutine(PlayClip(WrongMatchSound));
                        SelectedTouchPiece.transform.position = oldposition;
                        SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1f);
                        SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");
                        SelectedTouchPiece = null;
                    }
                }
            }
        }
    }
    /// <summary>
    /// OnComplete().
    /// </summary>
    IEnumerator OnComplete()
    {
        // The retry count is saved with this round's record and then cleared for the next
        // question.
        ZeroCount++;
		CancelInvoke ("ShowAlphabets");
        // Example: a board reading 3 + 4 is saved as "3 + 4 = 7".
        string Equation = Second_Random_number.ToString() + " + " + First_Random_Number.ToString() + " = " + (First_Random_Number + Second_Random_number).ToString();
        Singleton<GameDataManager>.Instance.SaveDataToXml(Equation, "Adding Quiz", RetryCount,"Add");
        RetryCount = 0;
        Singleton<LionSpine_GamePlay>.Instance.HappyJump();
        CancelInvoke("QuestionAnimRandom");
        // Moves the chosen piece into the answer slot and centres it. The tween pops it, then
        // shrinks and fades it, and finally hides it.
        SelectedTouchPiece.transform.SetParent(MatchObject.transform);
        SelectedTouchPiece.GetComponent<RectTransform>().localScale = Vector3.one;
        SelectedTouchPiece.transform.DOPunchScale(new Vector2(0.3f, 0.3f), 0.2f, 3, 0.2f).OnComplete(() =>
        {
            SelectedTouchPiece.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
            SelectedTouchPiece.transform.Find("Text").transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
            SelectedTouchPiece.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 0.1f), 0.3f).OnComplete(() => SelectedTouchPiece.SetActive(false)); 
        });
        SelectedTouchPiece.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        SelectedTouchPiece.GetComponent<BoxCollider2D>().enabled = false;
        // Each correct answer raises this count, which widens the range in RandomSeedGenration at
        // 10, 20, 30 and 40 for "0-20", and at 10 for "0-10".
        AddExamNumberCompletionCount++;
        SelectedTouchPiece.GetComponent<Canvas>().sortingOrder = 2;
        Transform Back_effect = ParticleSpawner.ParticlePool.Spawn("font_back_effect");
        Back_effect.SetParent(SelectedTouchPiece.transform.parent);
        Back_effect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        Back_effect.GetComponent<RectTransform>().localScale = Vector3.one;

        yield return new WaitForSeconds(0.3f);

        // The answer slot now shows the result as plain text, and all the choice objects shrink to
        // zero.
        MatchObject.transform.Find("Parent_Text/Text").GetComponent<Text>().text = Result.ToString();
        if (ObjectPanel != null)
        {
            foreach (Transform child in ObjectPanel.transform)
            {
                child.Find(child.name).DOScale(new Vector3(0f, 0f, 0f), 0.2f);
            }
        }
        MatchObject.transform.Find("Parent_Text").GetComponent<Image>().enabled = false;       
        yield return new WaitForSeconds(0.15f);
        StartCoroutine(PlayClip(audienceSound));
        yield return new WaitForSeconds(0.45f);
        StartCoroutine(PlayClip(BoardParticleSound));
        Transform board_particles = ParticleSpawner.ParticlePool.Spawn("board_particles");
        board_particles.SetParent(MainPanel.transform.Find("MainBoard").transform);
        board_particles.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        board_particles.GetComponent<RectTransform>().localScale = new Vector3(1f, 1.47f, 1f);
        MainPanel.transform.Find("MainBoard/MainBoardContent").GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, -72f), 0.4f, false);
        yield return new WaitForSeconds(0.45f);
        StartCoroutine("OnCompleteCountAnim");
    }
    /// <summary>
    /// OnCompleteCountAnim().
    /// </summary>
    /// <returns></returns>
    IEnumerator OnCompleteCountAnim()
    {
        yield return new WaitForSeconds(0.2f);
        // Shakes each equation part and speaks it, 0.85 seconds apart. The spoken text sits on the
        // first child itself when that child is named "Text", and otherwise one level further
        // down.
        foreach (Transform child in MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel").transform)
        {
            Transform NumberObject = child.GetChild(0).transform;
            NumberObject.GetComponent<Animator>().enabled = true;
            NumberObject.GetComponent<Animator>().SetTrigger("Intro_Shake_Break");
			if(NumberObject.name == "Text")
				PlayObjectSound (NumberObject.GetComponent<Text> ().text);
			else
				PlayObjectSound (NumberObject.GetChild(0).GetComponent<Text>().text);
            yield return new WaitForSeconds(0.85f);
            NumberObject.GetComponent<Animator>().enabled = false;
        }
        Singleton<LionSpine_GamePlay>.Instance.LionWhistle();
        Confitti = ParticleSpawner.ParticlePool.Spawn("confetti_numbers");
        Confitti.SetParent(gameObject.transform);
        Confitti.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(0f, 340f);
        Confitti.GetComponent<RectTransform>().localScale = new Vector3(1f, 1.47f, 1f);
        StartCoroutine(Singleton<BgmusicChange>.Instance.TaskComplete23());
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("OncompleteWave");
        yield return new WaitForSeconds(1f);
        // The Next button slides in after the count, the confetti and the music change.
        NxtBtn.transform.DOLocalMoveY(-265, 0.45f, true).OnComplete(() => { NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight"); });
    }
    /// <summary>
    /// OncompleteWave().
    /// </summary>
    /// <returns></returns>
    IEnumerator OncompleteWave()
    {
        // Triggers the wave on each part 0.18 seconds apart, then starts itself again by name
        // after 1 second. It keeps looping until StopCoroutine("OncompleteWave") runs in OnNext or
        // OnReplayMode.
        foreach (Transform child in MainPanel.transform.Find("MainBoard/MainBoardContent/NumbersAddtion_Panel").transform)
        {
            Transform NumberObject = child.GetChild(0).transform;
            NumberObject.GetComponent<Animator>().enabled = true;
            NumberObject.GetComponent<Animator>().SetTrigger("CompleteAnim");
            yield return new WaitForSeconds(0.18f);
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine("OncompleteWave");
    }
    /// <summary>
    /// OnNext(),OnNextButtonClick().
    /// </summary>
    public void OnNext()
    {
        // Does nothing while input is disabled, so a Next press during a locked transition is
        // dropped.
        if (InputController.canInput)
        {
			Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
			CancelInvoke ("ShowAlphabets");
            if (Confitti != null)
                Destroy(Confitti.gameObject);
            Singleton<LionSpine_GamePlay>.Instance.Idle();
            StartCoroutine("OnNextButtonClick");
            StopCoroutine("OncompleteWave");
        }
    }
    /// <summary>
    /// Each press adds 1 to MotivatedScreenCount and removes the previous reward screen. Reward
    /// screens appear at counts 3, 11 and 19 (GoodJob), 7 (sticker), 15 (gift) and 23 (stamp). Any
    /// other count builds a new question panel. Reward branches do not load a question, so the
    /// following press moves the count past that value into the question branch.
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
            // The count is raised before this reset. Leaving the stamp screen therefore sets it to
            // 0, which then takes the question branch and starts the cycle again.
            Destroy(StampCollection);
            MotivatedScreenCount = 0;
        }
        else if (GiftCollect != null)
            Destroy(GiftCollect);
        else if (StickerCollection != null)
        {
            RabbitRunning.instance.HideRabbit();
            Destroy(StickerCollection);
        }
        if (MainPanel != null)
            Destroy(MainPanel);
        NxtBtn.transform.DOLocalMoveY(-610f, 0.2f, true).SetEase(Ease.Linear);
        // Example: presses at counts 1 and 2 load questions, count 3 shows GoodJob, and count 4
        // removes it and loads a question.
        if (MotivatedScreenCount == 3 || MotivatedScreenCount == 11 || MotivatedScreenCount == 19)
        {            
            Singleton<InputController>.Instance.DisableInputForDelay(4f);
            GoodJob = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GoodJob", false);
            GoodJob.transform.SetParent(gameObject.transform);
            GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92f, 0f, 0f);
            GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;
            ReplayBtn.SetActive(false);
        }
        else if (MotivatedScreenCount == 23)
        {
            Singleton<InputController>.Instance.DisableInputForDelay(4f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            yield return new WaitForSeconds(0.25f);
            StampCollection = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/StampCollect/StampCollection", false);
            StampCollection.transform.SetParent(gameObject.transform);
            StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
            StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            StampCollection.transform.DOLocalMoveX(0f, 2.5f, true).SetEase(Ease.Linear).OnComplete(() => 
            {
                StartCoroutine(Rabbit_Gameplay.instance.RabbitEntry());
                StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.ShowingAlphabats()); 
            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            ReplayBtn.SetActive(false); 
        }
        else if (MotivatedScreenCount == 15)
        {
            Singleton<InputController>.Instance.DisableInputForDelay(4f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            yield return new WaitForSeconds(0.25f);
            ConstantData.isGiftBoxPressed = false;
            GiftCollect = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/UIScreens/GiftBox", false);
            GiftCollect.transform.SetParent(gameObject.transform);
            GiftCollect.GetComponent<RectTransform>().localScale = Vector3.one;
            GiftCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            GiftCollect.transform.DOLocalMoveX(0f, 2.5f, true).SetEase(Ease.Linear).OnComplete(() => 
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
            StickerCollection.transform.SetParent(gameObject.transform);
            StickerCollection.GetComponent<RectTransform>().localScale = Vector3.one;
            StickerCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            ReplayBtn.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            StickerCollection.transform.DOLocalMoveX(0f, 2.5f, true).SetEase(Ease.Linear).OnComplete(() =>
            {
            });
            transform.parent.Find("GameplayBg").GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
        }
        else
        {
            Singleton<InputController>.Instance.DisableInputForDelay(4f);
            StartCoroutine(Singleton<LionSpine_GamePlay>.Instance.LionTransation());
            StartCoroutine(Singleton<BgmusicChange>.Instance.StartPlayAgain());
            yield return new WaitForSeconds(0.2f);
            // The new panel starts off to the right and slides to x 0 over 2.5 seconds. LoadData
            // starts only after 0.2 + 0.5 + 2.45 seconds, once the slide has finished.
            MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Add_Exam/AddExam_MainPanel", false);
            MainPanel.transform.SetParent(gameObject.transform);
            MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
            MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873f, 0f, -5f);
            yield return new WaitForSeconds(0.5f);
            MainPanel.transform.DOLocalMoveX(0f, 2.5f, true).SetEase(Ease.Linear);
            GameplayBg.GetComponent<Animator>().SetTrigger("AnimGamePlayBg");
            yield return new WaitForSeconds(2.45f);
            StartCoroutine("LoadData");
        }
    }
    /// <summary>
    /// Must be run with StartCoroutine. It saves the completion count before clearing the static
    /// value, and the next Start reads it back from PlayerPrefs.
    /// </summary>
    public IEnumerator OnClose()
    {
		CancelInvoke ("ShowAlphabets");
        StopCoroutine("OnNextButtonClick");
        PlayerPrefs.SetInt("AddExamNumberCompletionCount", AddExamNumberCompletionCount);
        AddExamNumberCompletionCount = 0;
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
            Destroy(Confitti.gameObject);
        IsGameLoadFirst = false;
    }
    /// <summary>
    /// OnReplay(),OnReplayMode().
    /// </summary>
    public void OnReplay()
    {
        // Confetti is removed at once, while the rebuild runs in OnReplayMode.
        StartCoroutine(OnReplayMode());
        if (Confitti != null)
            Destroy(Confitti.gameObject);
    }
    IEnumerator OnReplayMode()
    {
        Singleton<AudioManager>.Instance.PlayButtonClickSound();
        // Makes RandomSeedGenration keep the current addends and choices. OnNextButtonClick clears
        // this flag.
        IsReplay = true;
        CancelInvoke("ShowAlphabets");
        CancelInvoke("QuestionAnimRandom");
        StopCoroutine("OnComplete");
        StopCoroutine("OnCompleteCountAnim");
        StopCoroutine("OncompleteWave");
        ReplayBtn.SetActive(false);
        if (MainPanel != null)
            Destroy(MainPanel);
        NxtBtn.transform.DOLocalMoveY(-610f, 0.2f, true).SetEase(Ease.Linear);      
        Singleton<LionSpine_GamePlay>.Instance.Idle();
        StartCoroutine(Singleton<BgmusicChange>.Instance.StartPlayAgain());
        // The replay panel goes straight to the centre with no slide, and LoadData follows after
        // 0.5 seconds.
        MainPanel = Singleton<StackManager>.Instance.SpawnPrefabFromResources("Prefabs/GamePlay/Add_Exam/AddExam_MainPanel", true);
        MainPanel.transform.SetParent(gameObject.transform);
        MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        MainPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("LoadData");
    }
    /// <summary>
    /// OnWrongMatch().
    /// </summary>
    public void OnWrongMatch()
    {
        // Cancels a drag that is still in progress, but only if a piece is held and no correct
        // match has been made. It resets the finger, slider and motivation timer the same way a
        // drop does.
        if (!IsObjectMatch && SelectedTouchPiece != null)
        {
			Singleton<LionSpine_GamePlay>.Instance.isObjectiveMove = false;
            StartCoroutine(PlayClip(WrongMatchSound));
            SelectedTouchPiece.transform.position = oldposition;
            SelectedTouchPiece.transform.DOPunchPosition(new Vector2(2.5f, 2.5f), 0.5f, 15, 1f);
            SelectedTouchPiece.GetComponentInParent<Animator>().SetTrigger("WrongMatch");
            if (Toy_Trail.gameObject != null)
            {
                Destroy(Toy_Trail.gameObject);
            }
            targetFingerId = -1;
            SelectedTouchPiece = null;
			CloseSlider.GetComponent<GraphicRaycaster> ().enabled =true;
			InvokeRepeating ("ShowAlphabets", 13f, 13f);
        }
    }
    void OnApplicationFocus(bool IsFocus)
    {
        // Gaining focus drops any drag left over from before focus was lost.
        if (IsFocus)
            OnWrongMatch();
    }
    void OnApplicationPause(bool IsPaused)
    {
        // Pausing saves the completion count and drops any drag in progress.
        if (IsPaused)
        {
            PlayerPrefs.SetInt("AddExamNumberCompletionCount", AddExamNumberCompletionCount);
            OnWrongMatch();
        }
    }
    /// <summary>
    /// Plays only when sound is enabled, after an optional delay in seconds. PlayOneShot on this
    /// object's AudioSource lets clips overlap.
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
            else GetComponent<AudioSource>().PlayOneShot(CurrentClip);
        }
    }
}
