/*
 * Plays scene particle effects in response to game events. Start subscribes handlers to
 * EventManager events, and each handler plays one particle system assigned in the Inspector. Both
 * level-up events share one handler, and all five win events share the confetti handler.
 */
using UnityEngine;

public class EffectsManager : MonoBehaviourSingleton<EffectsManager>
{
    [SerializeField]
    private ParticleSystem _ConfettiParticleEffect;

    [SerializeField]
    private ParticleSystem _LvlUpParticleEffect;

    [SerializeField]
    private ParticleSystem _PlayerDeathParticleEffect;

    [SerializeField]
    private ParticleSystem _PlayerFollowTrailEffect;

    /// <summary>
    /// Played only by Evt_PlayPresentParticleEffect, which Start does not subscribe to any event.
    /// </summary>
    [SerializeField]
    private ParticleSystem _DiamondBoxParticleEffect;

    [SerializeField]
    private ParticleSystem _SkullSmokeParticleEffect;

    #region Standart Implementation
    /// <summary>
    /// Each particle field must be assigned before its event fires, since the handlers call Play on
    /// it directly.
    /// </summary>
    void Start ()
    {
        EventManager.LvlUpEvent += EventManager_LvlUpEvent;

        EventManager.LvlUpOnGameModeEvent += EventManager_LvlUpEvent;

        EventManager.PlayerIsDeadEvent += EventManager_PlayerIsDeadEvent;
        EventManager.PlayerIsSavedEvent += EventManager_PlayerIsSavedEvent;

        EventManager.PlayerWonPracticeLevelEvent += Evt_LaunchWorldConfetti;
        EventManager.PlayerWonAvoidRedLevelEvent += Evt_LaunchWorldConfetti;
        EventManager.PlayerWonStayInWhiteLevelEvent += Evt_LaunchWorldConfetti;
        EventManager.PlayerWonStayInGreenLevelEvent += Evt_LaunchWorldConfetti;
        EventManager.PlayerWonChallengeEvent += Evt_LaunchWorldConfetti;

        EventManager.WildSkullAppearedEvent += Evt_WildSkullAppeared;
    }

    private void Evt_WildSkullAppeared()
    {
        _SkullSmokeParticleEffect.Play();
    }

    private void EventManager_PlayerIsSavedEvent()
    {
    }

    private void EventManager_PlayerIsDeadEvent()
    {
        _PlayerDeathParticleEffect.Play();
    }

    private void EventManager_LvlUpEvent()
    {
        _LvlUpParticleEffect.Play();
    }
    #endregion

    #region Events

    public void Evt_LaunchWorldConfetti()
    {
        _ConfettiParticleEffect.Play();
    }

    public void Evt_PlayPresentParticleEffect()
    {
        _DiamondBoxParticleEffect.Play();
    }
    #endregion
}
