/*
 * Drives the lion character's Spine skeleton during gameplay. Each public trigger clears track 0,
 * starts one non-looping animation and often sets AnimationState. LionAnimationsCompleteCallbacks,
 * subscribed in Start, then picks the next animation from AnimationState and the name of the
 * animation that just finished. Counter fields, several of them static and so shared by all
 * instances, rotate through variants of the idle, dance, skateboard, transition and wrong-answer
 * animations. Coroutines time multi-step sequences and schedule sounds through PlayClip, which
 * plays one-shots on this object's AudioSource. Start must run before any trigger, because every
 * trigger uses LionSkeletonAnimation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class LionSpine_GamePlay : Singleton<LionSpine_GamePlay>
{
    private Spine.Unity.SkeletonAnimation LionSkeletonAnimation;

    /// <summary>
    /// Position in the idle rotation. In the Normal state it drives Idle, Idle, Idle_EB, Idle_New.
    /// In the Complete state, values below 2 give one Idle and then one Idle_EB. Most triggers
    /// reset it to 0.
    /// </summary>
    int IdelCount;
    public GameObject LionShadow;
    /// <summary>
    /// True while the Thinking hint plays. While it is true, ShowingAlphabats,
    /// ShowingAlphabatsforMotivation and MotivateAnimation do nothing. HappyJump clears it, and so
    /// does Thinking completing in the Normal state.
    /// </summary>
    public bool IsLionHintOn;
    [Header("Sound-LionGamePlay :")]
    public AudioClip ClapSound;
    public AudioClip JumpSound;
    public AudioClip WhistleSound;
    public AudioClip SkateBoardSound;
    public AudioClip SkidSound;
    public AudioClip LionRun1;
    public AudioClip LionRun2;
    public AudioClip FanInOutSound;
    public AudioClip VoiceWhileHelicopter;
    public AudioClip FanSound;
    public AudioClip ThinkingSound;
    /// <summary>
    /// Counts dance completions in the Complete and GiftCollect cycles, so a fixed number of
    /// Dance_Loop plays happen before the Dance_Loop_EB variant.
    /// </summary>
    int DanceLoop;
    /// <summary>
    /// Static, so the magic variant rotation is shared across instances. Its parity picks Magic_1
    /// or Magic_2. The completion handler also increments it.
    /// </summary>
    static int MagicCount = 0;
    /// <summary>
    /// Alternates between 0 and 1 to choose which of the two motivation voice lines plays next.
    /// </summary>
    int MotivationCountForSound;
    /// <summary>
    /// Static rotation for LionTransation: 1 is the fan, 2 is running and 3 is skateboard, after
    /// which it resets to 0.
    /// </summary>
    static int LionTransationCount;
    /// <summary>
    /// Static count of skateboard repeats; Skateboard_2 plays again while it is below 2.
    /// </summary>
    static int SketingCount;
    /// <summary>
    /// Static rotation for WrongAnimationCall: 1 is Saying_No, 2 is Saying_No_1 and 3 is
    /// Saying_No_2, after which it goes back to 0.
    /// </summary>
    static int WrongAnim;
    /// <summary>
    /// Set when a motivation animation starts and cleared at the top of every completion callback.
    /// A second motivation request is therefore ignored until the current animation finishes.
    /// </summary>
    bool MotivationAnimRunning;
	/// <summary>
	/// When true, the Normal idle rotation plays plain Idle instead of Idle_New at its fourth step
	/// and also bumps MagicCount.
	/// </summary>
	public bool isObjectiveMove;
    /// <summary>
    /// Chooses which branch of the completion callback handles the next animation end. The values
    /// used are Normal, Complete, StickerCollect, GiftCollect and Transacrion, and they must be
    /// spelled exactly as the callback compares them.
    /// </summary>
    public string AnimationState = "Normal";

    void Start()
    {
        MotivationAnimRunning = false;
        IdelCount = 0;

        LionSkeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();
        // From here on, every animation end on this skeleton runs the state machine below. For a
        // looping animation that includes each loop.
        LionSkeletonAnimation.state.Complete += LionAnimationsCompleteCallbacks;
    }

    private void OnEnable()
    {
        // Unity stops coroutines when their object is deactivated. A fan transition cut off after
        // hiding the shadow would leave it off, so enabling turns it back on.
        LionShadow.SetActive(true);
    }

    /// <summary>
    /// Timed celebration: Dance_Reverse runs for 1.2 s, then Showing_Alphabets for 1.9 s, then
    /// Dance_Pose. Each step clears the track, so the coroutine's choice replaces anything the
    /// callback queued in between. Resetting DanceLoop starts the Complete-state dance cycle from
    /// its beginning.
    /// </summary>
    public IEnumerator GoodJobAnimation()
    {
        AnimationState = "Complete";
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Dance_Reverse", false);

        yield return new WaitForSeconds(1.2f);
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Showing_Alphabets", false);
        yield return new WaitForSeconds(1.9f);

        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);
        DanceLoop = 0;
    }

    /// <summary>
    /// When Clapping completes in the StickerCollect state, the callback moves to Dance_Pose and
    /// switches to the GiftCollect dance.
    /// </summary>
    public void StickerCollect()
    {
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
        StartCoroutine(PlayClip(ClapSound, 0f));

        AnimationState = "StickerCollect";
    }

    /// <summary>
    /// Sets no AnimationState. Thinking therefore returns to Idle and clears IsLionHintOn only if
    /// the state is already Normal when it completes.
    /// </summary>
    public void LionGuessObjectHint()
    {
        IsLionHintOn = true;
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Thinking", false);
        StartCoroutine(PlayClip(ThinkingSound,0f));
    }

    /// <summary>
    /// Trace with DanceLoop at 0: Blowing_Whistle leads to Dance_Pose, then Dance_Loop (DanceLoop
    /// becomes 1), then Dance_Loop again (2). After that comes Dance_Loop_EB set looping, which no
    /// branch replaces. The whistle clip is delayed 0.44 s to match the animation.
    /// </summary>
    public void GiftCollect()
    {
        AnimationState = "GiftCollect";
        DanceLoop = 0;
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Blowing_Whistle", false);
        StartCoroutine(PlayClip(WhistleSound, 0.44f));
    }

    /// <summary>
    /// The variant follows MagicCount's parity. For example, a count of 0 plays Magic_1 and leaves
    /// 1. The completion handler also increments the count when Magic_1 finishes in the Normal
    /// state and in the objective-move idle branch. Those extra steps shift which variant the next
    /// call picks.
    /// </summary>
    public void LionMagicAnimation()
    {
        if (MagicCount % 2 == 0)
        {
            MagicCount++;
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Magic_1", false);
        }
        else
        {
            MagicCount++;
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Magic_2", false);
        }
       IdelCount = 0;
    }

    /// <summary>
    /// The hint check runs before the delay, so a hint started during the wait is replaced. Playing
    /// in the Normal state makes Showing_Alphabets complete into Idle().
    /// </summary>
    public IEnumerator ShowingAlphabats(float time = 0f)
    {
        if (!IsLionHintOn)
        {
            yield return new WaitForSeconds(time);
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Showing_Alphabets", false);
            AnimationState = "Normal";
            SketingCount = 0;
        }
    }
    public IEnumerator ShowingAlphabatsforMotivation(float time = 0f)
    {
        if (!IsLionHintOn)
        {
            yield return new WaitForSeconds(time);
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Showing_Alphabets", false);
            AnimationState = "Normal";
            SketingCount = 0;
            // The first call says one line and sets the count to 1. The next says the other line
            // and sets it back to 0, so the two lines alternate.
            if (MotivationCountForSound == 0)
            {
                Singleton<LetterSounds>.Instance.LionSound("Ibelieveinyou");
                MotivationCountForSound++;
            }
            else if (MotivationCountForSound == 1)
            {
                MotivationCountForSound = 0;
                Singleton<LetterSounds>.Instance.LionSound("YouCanDoIt");
            }
        }
    }

    /// <summary>
    /// Setting IdelCount to 4 keeps the Complete branch's idle chain, which needs a value below 2,
    /// from firing. Blowing_Whistle then leads straight into the Dance_Pose and Dance_Loop cycle.
    /// </summary>
    public void LionWhistle()
    {
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Blowing_Whistle", false);
        StartCoroutine(PlayClip(WhistleSound, 0.44f));
        IdelCount = 4;
        DanceLoop = 0;
		AnimationState = "Complete";
    }
    /// <summary>
    /// Re-enables the shadow Animator, which the transitions switch off, and fires its bganim
    /// trigger. In the Complete state with IdelCount 0, completions then give Idle, Idle, Idle_EB,
    /// and after that no further animation is queued.
    /// </summary>
    public void HappyJump()
    {
        IsLionHintOn = false;
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Happy_Jumping", false);
        StartCoroutine(PlayClip(JumpSound, 0.2f));
        LionShadow.GetComponent<Animator>().enabled = true;
        LionShadow.GetComponent<Animator>().SetTrigger("bganim");
        AnimationState = "Complete";
        IdelCount = 0;
    }
    /// <summary>
    /// Even counts dance and odd counts clap. For example, 4 plays Dance_Step and 5 plays Clapping
    /// with sound. No AnimationState is set, so the return to Idle depends on the state being
    /// Normal.
    /// </summary>
    public void MotivateAnimation(int count)
    {
        if (!MotivationAnimRunning && !IsLionHintOn)
        {
            MotivationAnimRunning = true;
            if (count % 2 == 0)
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Step", false);
            }
            else
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
                StartCoroutine(PlayClip(ClapSound, 0.0f));
            }
            IdelCount = 0;
        }
    }

    /// <summary>
    /// Picks clap or dance by puzzle size and count. In 5x5, even counts dance except 6, 8, 14 and
    /// 22, and odd counts clap except 7 and 23. Example: 10 dances and 8 claps. In 6x6, even counts
    /// clap and odd counts dance, with 13 and 21 also clapping and 14 and 22 dancing. Example: 15
    /// dances. Any other mode uses even for clap and odd for dance. Unlike MotivateAnimation,
    /// IsLionHintOn is not checked here.
    /// </summary>
    public void PuzzleMotivateAnimation(int count, string ModeType)
    {
        if (!MotivationAnimRunning)
        {
            MotivationAnimRunning = true;
            if (ModeType == "5x5")
            {
                if (count == 6 || count == 8 || count == 14 || count == 22)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
                    StartCoroutine(PlayClip(ClapSound, 0.0f));
                }
                else if (count == 7 || count == 23)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Step", false);
                }
                else if (count % 2 == 0)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Step", false);
                }
                else
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
                    StartCoroutine(PlayClip(ClapSound, 0.0f));
                }
            }
            else if (ModeType == "6x6")
            {
                if (count == 6 || count == 8 || count == 13 || count == 16 || count == 21 || count == 28 || count == 32)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
                    StartCoroutine(PlayClip(ClapSound, 0.0f));
                }
                else if (count== 14 || count == 22)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Step", false);
                }
                else if (count % 2 == 0)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
                    StartCoroutine(PlayClip(ClapSound, 0.0f));
                }
                else
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Step", false);
                }
            }
            else
            {
                if (count % 2 == 0)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
                    StartCoroutine(PlayClip(ClapSound, 0.0f));
                }
                else
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Step", false);
                }
            }
            IdelCount = 0;
        }
    }

    public void Idle()
    {
        // Restores sorting order 5, undoing the 9 that LionTransation sets while a transition
        // plays.
        gameObject.GetComponent<MeshRenderer>().sortingOrder = 5;
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
        IdelCount = 0;
        AnimationState = "Normal";
    }

    /// <summary>
    /// Takes a smoke effect from the pool, parents it to the lion and places it beside the feet at
    /// unit scale.
    /// </summary>
    void SkidParticle()
    {
        Transform NewParticles = ParticleSpawner.ParticlePool.Spawn("sket_smoke");
        NewParticles.SetParent(transform);
        NewParticles.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-49.4f, 0.3f, -1f);
        NewParticles.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Each call plays the next of three transitions in rotation, after 0.3 s of Dance_Reverse. The
    /// count is static, so the rotation carries across instances. The callback's Transacrion branch
    /// chains the remaining steps and ends in Idle(). The final 1 s wait lengthens the coroutine
    /// for any caller that yields on it.
    /// </summary>
    public IEnumerator LionTransation()
    {
        AnimationState = "Transacrion";
        LionTransationCount++;

        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Dance_Reverse", false);
        yield return new WaitForSeconds(0.3f);
        // A raised sorting order draws the lion above its usual layer during the transition.
        // Idle() puts it back to 5.
        gameObject.GetComponent<MeshRenderer>().sortingOrder = 9;

        if (LionTransationCount == 1)
        {
            yield return new WaitForSeconds(0.1f);
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Fan_On_Head_Step_1", false);
            StartCoroutine(PlayClip(FanInOutSound, 0f));
            StartCoroutine(PlayClip(FanSound, 0.05f));
            yield return new WaitForSeconds(0.55f);
            // The shadow is hidden from 0.55 s into the fan animation and shown again 2.2 s later.
            LionShadow.SetActive(false);
            yield return new WaitForSeconds(2.2f);
            LionShadow.SetActive(true);
        }
        else if (LionTransationCount == 2)
        {
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Running_Animation", false);
            // Footstep clips land at 0.1, 0.6 and 1.1 s, and the skid sound at 1.6 s. The smoke
            // spawns at 1.58 s, just ahead of the skid sound.
            StartCoroutine(PlayClip(LionRun1, 0.1f));
            StartCoroutine(PlayClip(LionRun2, 0.6f));
            StartCoroutine(PlayClip(LionRun1, 1.1f));
            StartCoroutine(PlayClip(SkidSound, 1.6f));
            Invoke("SkidParticle", 1.58f);
            // Started by name, so it stays tied to this component's changeshadowscale method.
            StartCoroutine("changeshadowscale");
        }
        else if (LionTransationCount == 3)
        {
            SketingCount = 0;
            yield return new WaitForSeconds(0.1f);
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Skateboard_1", false);

            // Resets the rotation so that the next call plays the fan transition again.
            LionTransationCount = 0;
            // With the Animator off, the scale and position set by hand below stay in place while
            // the skateboard plays. HappyJump turns it back on.
            LionShadow.GetComponent<Animator>().enabled = false;
            yield return new WaitForSeconds(0.4f);
            // Widens the shadow almost instantly and moves it under the board. After 1.8 s it is
            // put back to 0.035 scale at its resting position.
            LionShadow.transform.DOScaleX(0.045f, 0.01f);
            LionShadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, -0.57f);
            yield return new WaitForSeconds(1.8f);
            LionShadow.transform.DOScaleX(0.035f, 0.01f);
            LionShadow.GetComponent<RectTransform>().localScale = new Vector2(0.035f, 0.035f);
            LionShadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-49.72f, 0.2f);
        }
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Shadow handling for the running transition. It disables the Animator, then after 0.4 s
    /// widens the shadow, shifts it and makes it 70% opaque. After another 2.2 s, only scale and
    /// position are restored.
    /// </summary>
    IEnumerator changeshadowscale()
    {
        LionShadow.GetComponent<Animator>().enabled = false;
        yield return new WaitForSeconds(0.4f);
        LionShadow.transform.DOScaleX(0.045f, 0.01f);
        LionShadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-48.3f, 0.2f);
        LionShadow.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);
        yield return new WaitForSeconds(2.2f);
        LionShadow.transform.DOScaleX(0.035f, 0.01f);
        LionShadow.GetComponent<RectTransform>().localScale = new Vector2(0.035f, 0.035f);
        LionShadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-49.72f, 0.2f);
    }


    /// <summary>
    /// Steps the static rotation to pick a variant. The third call resets it, so the next call
    /// plays Saying_No again. It always plays the NoSound voice line and sets Normal, so Saying_No
    /// returns to Idle. The other two variants go on through the idle rotation.
    /// </summary>
    public void WrongAnimationCall()
    {
        WrongAnim++;
        if (WrongAnim == 1)
        {
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Saying_No", false);
        }
        else if (WrongAnim == 2)
        {
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Saying_No_1", false);
        }
        else if (WrongAnim == 3)
        {
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Saying_No_2", false);
            WrongAnim = 0;
        }
        Singleton<LetterSounds>.Instance.LionSound("NoSound");
        IdelCount = 0;
        AnimationState = "Normal";
    }

    /// <summary>
    /// Runs on every animation end. The first branch that matches AnimationState handles it. Inside
    /// that branch, the finished animation's name, taken from state.ToString(), picks the next
    /// animation. Everything plays on track 0 after ClearTracks.
    /// </summary>
    void LionAnimationsCompleteCallbacks(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Cleared before any branch, so the end of any animation, not only a motivation one,
        // allows the next motivation.
        MotivationAnimRunning = false;
        if (AnimationState == "Normal")
        {
            // Compares the string form of the state with a single name. This relies on only track
            // 0 holding an animation.
            if (state.ToString().Equals("Magic_1"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
                IdelCount = 0;
                MagicCount++;
            }
            else if (state.ToString().Equals("Thinking"))
            {
                IsLionHintOn = false;
                Idle();
            }
            else if (state.ToString().Equals("Showing_Alphabets"))
            {
                Idle();
            }
            else if (state.ToString().Equals("Saying_No"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
            }
            else if(state.ToString().Equals("Dance_Step"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
                MotivationAnimRunning = false;
            }
            else if (state.ToString().Equals("Clapping"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
                MotivationAnimRunning = false;
            }
            else if (IdelCount <= 5)
            {
                IdelCount++;
                if (IdelCount < 3)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (IdelCount == 3)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Idle_EB", false);
                }
                else if (IdelCount == 4 && !isObjectiveMove)
                {
                    IdelCount = 0;
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Idle_New", false);
                }
                else if(isObjectiveMove)
                {
	                IdelCount = 0;
	                LionSkeletonAnimation.state.ClearTracks();
	                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
	                IdelCount = 0;
	                MagicCount++;
                }
            }
        }
        else if (AnimationState == "Complete")
        {
            if (state.ToString().Equals("Happy_Jumping"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
            }
            else if (IdelCount < 2)
            {
                if (IdelCount < 1)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
                }
                else if (IdelCount == 1)
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Idle_EB", false);
                }
                IdelCount++;
            }

            // Dance trace with DanceLoop at 0: Dance_Pose, then three Dance_Loop plays as
            // DanceLoop goes from 1 to 3. Next comes Dance_Loop_EB with DanceLoop reset to 0, and
            // then Dance_Loop again, repeating.
            if (state.ToString().Equals("Blowing_Whistle"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);
            }
            else if (DanceLoop <= 2)
            {
                DanceLoop++;
                if (state.ToString().Equals("Dance_Pose"))
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", false);
                }
                else if (state.ToString().Equals("Dance_Loop"))
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", false);
                }
                else if (state.ToString().Equals("Dance_Loop_EB"))
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", false);
                }
            }
            else if (state.ToString().Equals("Dance_Loop"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop_EB", false);
                DanceLoop = 0;
            }
        }
        else if (AnimationState == "Transacrion")
        {
            if (state.ToString().Equals("Running_Animation"))
            {
                Idle();
                gameObject.GetComponent<MeshRenderer>().sortingOrder = 5;
            }
            if (state.ToString().Equals("Fan_On_Head_Step_1"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Fan_On_Head_Step_2", false);
                StartCoroutine(PlayClip(VoiceWhileHelicopter, 0.12f));
            }
            else if (state.ToString().Equals("Fan_On_Head_Step_2"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Fan_On_Head_Step_3", false);
            }
            else if (state.ToString().Equals("Fan_On_Head_Step_3"))
            {
                Idle();
                gameObject.GetComponent<MeshRenderer>().sortingOrder = 5;
            }

            // Trace from 0: Skateboard_1 leads to Skateboard_2 with sound (count 1), then
            // Skateboard_2 again (count 2), then Skateboard_3, then Idle with the count reset.
            if (SketingCount < 2)
            {
                if (state.ToString().Equals("Skateboard_1"))
                {
                    SketingCount++;
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Skateboard_2", false);
                    StartCoroutine(PlayClip(SkateBoardSound, 0.0f));
                }
                else if (state.ToString().Equals("Skateboard_2"))
                {
                    SketingCount++;
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Skateboard_2", false);
                }
            }
            else if (state.ToString().Equals("Skateboard_2"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Skateboard_3", false);
            }
            else if (state.ToString().Equals("Skateboard_3"))
            {
                SketingCount = 0;
                Idle();
                gameObject.GetComponent<MeshRenderer>().sortingOrder = 5;
            }

        }


        else if (AnimationState == "StickerCollect")
        {
            // Only Clapping is handled here. It moves straight into the GiftCollect dance with the
            // counter reset.
            if (state.ToString().Equals("Clapping"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);
                DanceLoop = 0;
                AnimationState = "GiftCollect";
            }
        }
        else if (AnimationState == "GiftCollect")
        {
            if (state.ToString().Equals("Blowing_Whistle"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);
            }
            else if (DanceLoop <= 1)
            {
                DanceLoop++;
                if (state.ToString().Equals("Dance_Pose"))
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", false);
                }
                else if (state.ToString().Equals("Dance_Loop"))
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", false);
                }
            }
            else if (state.ToString().Equals("Dance_Loop"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                // Set to loop, so it repeats until another trigger replaces it. Its completions
                // fall through every branch here.
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop_EB", true);
            }
        }
    }

    /// <summary>
    /// Plays the clip as a one-shot on this object's AudioSource, so overlapping clips layer. A
    /// zero delay plays it in the same frame the coroutine starts.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0)
    {
        // Sound is checked once, before the delay. Turning sound off during the wait does not
        // cancel a clip already scheduled.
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

    public void StopSound()
    {
        // Clears the assigned clip as well as stopping playback.
        GetComponent<AudioSource>().clip = null;
        GetComponent<AudioSource>().Stop();
    }
}
