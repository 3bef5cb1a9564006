using UnityEngine;

/// <summary>
/// Plays the music on MusicSource[0] and every other sound as a one-shot on _SoundsSource.
/// Sounds come either from the EventManager events it subscribes to or from direct calls of its
/// Evt_ methods. Music is switched by SettingsController through the volume alone; sounds through
/// StopSounds and ResumeSounds.
/// </summary>
public class AudioManager : MonoBehaviourSingleton<AudioManager>
{
    [Header("Sources")]
    public AudioSource[] MusicSource;
    [SerializeField] private AudioSource _SoundsSource;

    [Header("Sounds")]
    [SerializeField] private AudioClip _SkullLaugh;
    [SerializeField] private AudioClip _ButtonNormal;
    [SerializeField] private AudioClip _ButtonBack;
    [SerializeField] private AudioClip _DiamondCollected;
    [SerializeField] private AudioClip _DiamondsCounter;
    [SerializeField] private AudioClip _CurtainClose;
    [SerializeField] private AudioClip _OpenBox;
    [SerializeField] private AudioClip _WarmupBox;
    [SerializeField] private AudioClip _HighScore;
    [SerializeField] private AudioClip _PlayerGoingForward;
    [SerializeField] private AudioClip _PlayerGoingBackward;
    [SerializeField] private AudioClip _PlayerBoosted;
    [SerializeField] private AudioClip _FlyingSkullStart;
    [SerializeField] private AudioClip _FlyingSkullFinished;

    private bool _soundsStopped;
    private int _diamondsCount;

    /// <summary>
    /// Subscribes here like the other scripts, so it must start before DiamondController raises
    /// its first count (when the data is initialized).
    /// </summary>
    void Start()
    {
        EventManager.PlayerIsDeadSkullLaughEvent += EventManager_PlayerIsDeadSkullLaughEvent;
        EventManager.ButtonNormalPressedEvent += EventManager_ButtonNormalPressedEvent;
        EventManager.ButtonBackPressedEvent += EventManager_ButtonBackPressedEvent;
        EventManager.DiamondCollectedEvent += EventManager_DiamondCollectedEvent;
        EventManager.DiamondsCountHasChangedEvent += EventManager_DiamondsCountHasChangedEvent;
        EventManager.HideCurtainPanelEvent += EventManager_HideCurtainPanelEvent;

        MusicSource[0].loop = true;
        MusicSource[0].Play();
    }

    /// <summary>
    /// Cuts the one-shot playing now and keeps every later one silent until ResumeSounds.
    /// </summary>
    public void StopSounds()
    {
        _soundsStopped = true;
        _SoundsSource.Stop();
    }

    public void ResumeSounds()
    {
        _soundsStopped = false;
    }

    private void PlaySound(AudioClip clip)
    {
        if (!_soundsStopped)
        {
            _SoundsSource.PlayOneShot(clip);
        }
    }

    private void EventManager_PlayerIsDeadSkullLaughEvent()
    {
        PlaySound(_SkullLaugh);
    }

    private void EventManager_ButtonNormalPressedEvent()
    {
        PlaySound(_ButtonNormal);
    }

    private void EventManager_ButtonBackPressedEvent()
    {
        PlaySound(_ButtonBack);
    }

    private void EventManager_DiamondCollectedEvent()
    {
        PlaySound(_DiamondCollected);
    }

    /// <summary>
    /// A rise is already heard as each diamond lands on the counter (Evt_DiamondsCountHasChangedEvent)
    /// and the first count, given when the data loads, is silent; so only spending plays here.
    /// </summary>
    private void EventManager_DiamondsCountHasChangedEvent(int currentDiamondsCount)
    {
        if (currentDiamondsCount < _diamondsCount)
        {
            PlaySound(_DiamondsCounter);
        }
        _diamondsCount = currentDiamondsCount;
    }

    private void EventManager_HideCurtainPanelEvent()
    {
        PlaySound(_CurtainClose);
    }

    /// <summary>
    /// Called by DiamondController as each diamond, from play or from a gift, lands on the counter.
    /// </summary>
    public void Evt_DiamondsCountHasChangedEvent()
    {
        PlaySound(_DiamondsCounter);
    }

    /// <summary>
    /// Called by UI a moment after the boost starts, not through PlayerIsBoostedEvent.
    /// </summary>
    public void EventManager_PlayerIsBoostedEvent()
    {
        PlaySound(_PlayerBoosted);
    }

    public void Evt_PlayOpenBox()
    {
        PlaySound(_OpenBox);
    }

    public void Evt_PlayWarmupBox()
    {
        PlaySound(_WarmupBox);
    }

    public void Evt_PlayHighScoreAnim()
    {
        PlaySound(_HighScore);
    }

    public void Evt_PlayPlayerGoingForward()
    {
        PlaySound(_PlayerGoingForward);
    }

    public void Evt_PlayPlayerGoingBackward()
    {
        PlaySound(_PlayerGoingBackward);
    }

    public void Evt_PlayFlyingSkullStart()
    {
        PlaySound(_FlyingSkullStart);
    }

    public void Evt_PlayFlyingSkullFinished()
    {
        PlaySound(_FlyingSkullFinished);
    }
}
