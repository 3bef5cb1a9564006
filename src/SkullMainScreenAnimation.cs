/*
 * Plays an occasional skull animation: while allowed, it waits a random 6 to 10 seconds, then
 * fires the next of two animator triggers in turn. Starting any mode blocks it, and endless or
 * challenge starts and switches to panels other than main menu or game also hide the skull and
 * hat; the main menu shows them and allows timing again. After each animation, timing resumes only
 * after both a switch to the game panel and a switch to the main menu, in either order.
 */
using UnityEngine;

public class SkullMainScreenAnimation : MonoBehaviour {

    /// <summary>
    /// Must equal the length of animationTriggerStrings, since the counter wraps at this value.
    /// </summary>
    private const short ANIMATION_COUNT = 2;

    #region Triggers
    [SerializeField] private GameObject skullGO;
    [SerializeField] private GameObject skullHatGO;
    private Animator skullAnimator;
    #endregion
    #region StringTexts
    private string[] animationTriggerStrings = { "PeekOut", "FlyThrough"};
    private short animationCounter;
    #endregion

    #region TimingVars
    public float timeTreshold;
    public float timeElapsed;
    #endregion
    #region IsPossibleAnimationVars
    public bool isPossibleAnimation = true;
    private bool wasInGameMode = true;
    #endregion
    private void Start()
    {
        // Integer overload with an exclusive maximum, so thresholds are whole seconds from 6 to
        // 10.
        timeTreshold = Random.Range(6, 11);

        skullAnimator = transform.GetComponent<Animator>();
        EventManager.EndlessReadyToStartEvent += DisableAnimationPossibility;
        EventManager.ChallengeReadyToStartEvent += DisableAnimationPossibility;
        EventManager.PracticeReadyToStartEvent += DisableAnimationPossibilityMission;
        EventManager.AvoidRedReadyToStartEvent += DisableAnimationPossibilityMission;
        EventManager.StayInWhiteReadyToStartEvent += DisableAnimationPossibilityMission;
        EventManager.StayInGreenReadyToStartEvent += DisableAnimationPossibilityMission;
        EventManager.PanelSwitchedEvent += PossibilityBasedOnPanel;
        // Reports this object's name to the EventManager singleton after all subscriptions are
        // made.
        EventManager.Instance.ClassWasInitialized(name);


    }

    private void PossibilityBasedOnPanel(PANELS panelType)
    {

        if (panelType == PANELS.mainMenu)
        {
            EnableAnimationPossibility();
        }
        else if (panelType == PANELS.game)
        {
            // Leaves visibility and isPossibleAnimation unchanged; it only sets the second
            // condition Update needs.
            wasInGameMode = true;
        }
        else
        {
            DisableAnimationPossibility();
        }
    }

    /// <summary>
    /// Mission starts stop the timer but, unlike other starts, keep the skull and hat visible.
    /// </summary>
    private void DisableAnimationPossibilityMission(int mission)
    {
        isPossibleAnimation = false;
    }

    private void DisableAnimationPossibility()
    {
        isPossibleAnimation = false;
        skullGO.SetActive(false);
        skullHatGO.SetActive(false);
        
    }

    private void EnableAnimationPossibility()
    {
        isPossibleAnimation = true;
        skullGO.SetActive(true);
        skullHatGO.SetActive(true);
    }

    
    void Update()
    {
        if (isPossibleAnimation && wasInGameMode)
        {
            // Elapsed time is kept while blocked, so partial progress carries over when timing
            // resumes.
            timeElapsed += Time.deltaTime; 

            if ( timeElapsed >= timeTreshold )
            {
                // Clearing both flags stops timing until the panel switches set them again.
                isPossibleAnimation = false;
                wasInGameMode = false;
                timeTreshold = Random.Range(6, 11);
                timeElapsed = 0.0f;
                ActivateAction();
            }
        }
    }

    public void ActivateAction()
    {
        // Index cycles 0, 1, 0, so triggers alternate between PeekOut and FlyThrough.
        skullAnimator.SetTrigger(animationTriggerStrings[animationCounter]);
        animationCounter++; 
        if (animationCounter >= ANIMATION_COUNT)
        {
            animationCounter = 0;
        }
    }
}
