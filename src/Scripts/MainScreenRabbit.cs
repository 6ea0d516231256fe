/*
 * Shows a rabbit greeting on the main menu. Either coroutine plays the Main_Menu_Hi animation
 * once, guarded by a static flag so that only one greeting runs at a time. It adds the greeting
 * clip only when the top screen is MainScreen. The animation's completion destroys the rabbit and
 * clears the flag.
 */
using UnityEngine;
using System.Collections;

public class MainScreenRabbit : MonoBehaviour
{
    private Spine.Unity.SkeletonAnimation RabbitSkeletonAnimation;
    public static bool IsRabbitInScree;
    public static MainScreenRabbit instance = null;
    public AudioClip Rabbit_Hi;
    void Awake()
    {
        // The first instance to wake keeps the static reference, and later ones leave it
        // unchanged.
        if (instance == null)
            instance = this;
    }
    void Start()
    {
        RabbitSkeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();
        RabbitSkeletonAnimation.state.Complete += RabbitAnimationsCompleteCallbacks;
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so clearing the flag after it still takes
    /// effect.
    /// </summary>
    void RabbitAnimationsCompleteCallbacks(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (state.ToString().Equals("Main_Menu_Hi"))
        {
            Destroy(gameObject);
            IsRabbitInScree = false;
        }
    }

    public IEnumerator RabbitBehindTree()
    {
        if (!IsRabbitInScree)
        {
            IsRabbitInScree = true;
            // Yields once before the animation starts. The greeting sound is delayed 0.55 s to
            // match it.
            yield return new WaitForSeconds(0f);
            RabbitSkeletonAnimation.state.ClearTracks();
            RabbitSkeletonAnimation.state.SetAnimation(0, "Main_Menu_Hi", false);
            if (Singleton<StackManager>.Instance.PeekScreen().name == "MainScreen")
            {
                StartCoroutine(Singleton<MainMenu>.Instance.PlayClip(Rabbit_Hi,0.55f));
            }
        }
    }
    public IEnumerator RebbitBehindHome()
    {
        if (!IsRabbitInScree)
        {
            IsRabbitInScree = true;
            yield return new WaitForSeconds(0f);
            RabbitSkeletonAnimation.state.ClearTracks();
            RabbitSkeletonAnimation.state.SetAnimation(0, "Main_Menu_Hi", false);
            if (Singleton<StackManager>.Instance.PeekScreen().name == "MainScreen")
            {
                StartCoroutine(Singleton<MainMenu>.Instance.PlayClip(Rabbit_Hi,0.55f));
            }
        }
    }
}
