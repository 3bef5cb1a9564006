/*
 * Drives a character's facial emotion through animator triggers and sprite-mesh frames, with a
 * lock that freezes the current emotion. ChangeSprite is the main entry: it ignores calls while
 * locked or for the state already shown, and the four end-of-action states (near finish, finished
 * circle, diamond collected, dead) set the lock themselves. The lock is cleared only by
 * LockEmotionState(false), Evt_OverrideCurrentZenonState or Evt_ResetSpritesToStandard.
 * Separately, Update fires a blink trigger on the eyes animator at random intervals while the
 * player is alive.
 */
using System;
using Anima2D;
using UnityEngine;

public class ZenonEmotionController : MonoBehaviour
{
    /// <summary>
    /// Values 0 to 5 also serve as frame indices in Evt_ChangeSprites.
    /// </summary>
    public enum PlayerState
    {
        normal,
        scared,
        nearfinish,
        finishedcircle,
        diamondcollect,
        dead,
        none = -1
    }

    [SerializeField] private SpriteMeshInstance _SpriteMeshInstance;
    [SerializeField] private SpriteMesh _ZenonHappy;
    [SerializeField] private SpriteMesh _ZenonScared;
    [SerializeField] private SpriteMesh _ZenonDeterminated;
    [SerializeField] private SpriteMesh _ZenonDead;

    [SerializeField] private Animator _ZenonMainAnimator;
    [SerializeField] private Animator _ZenonEyesAnimator;
    [SerializeField] private SpriteMeshAnimation[] _SpriteMeshSwitchers;

    /// <summary>
    /// Starts at its default, normal (0), so a first ChangeSprite(normal) sets no trigger.
    /// </summary>
    private PlayerState _CurrentZenonState;
    /// <summary>
    /// Seconds left until the next blink; the first comes after 3 s.
    /// </summary>
    private float _timeToBlink = 3.0f;
    private bool _emotionsLocked;
    public bool AreEmotionsLocked => _emotionsLocked;

    private void Update()
    {
        if (Player.Instance.IsPlayerAlive)
        {
            // The countdown pauses while the player is dead, so no blinks fire then.
            _timeToBlink -= Time.deltaTime;

            if (_timeToBlink < 0)
            {
                // Each later wait is random between 0 and 8 s.
                _timeToBlink = UnityEngine.Random.Range(0f, 8f);
                _ZenonEyesAnimator.SetTrigger("Blink");
            }
        }
    }

    public void LockEmotionState(bool bValue)
    {
        _emotionsLocked = bValue;
    }

    public void Evt_ChangeSprites(PlayerState type)
    {
        // Sets every switcher's frame to the enum value, for example scared gives frame 1 and dead
        // frame 5; this ignores the emotion lock.
        foreach (var spriteMesh in _SpriteMeshSwitchers) spriteMesh.frame = (int)type;
    }

    public void Evt_OverrideCurrentZenonState(PlayerState state)
    {
        _emotionsLocked = false;
        // Resetting the stored state to none means even the emotion already shown passes the
        // change check and re-triggers.
        _CurrentZenonState = PlayerState.none;
        ChangeSprite(state);
    }

    public void Evt_ResetSpritesToStandard()
    {
        // Only the sprite frames go back to frame 0; _CurrentZenonState and the animator are left
        // as they were.
        Evt_ChangeSprites(PlayerState.normal);
        _emotionsLocked = false;
    }

    public void ChangeSprite(PlayerState state)
    {
        if (_emotionsLocked) return;

        // Repeated requests for the current state are dropped, so each trigger fires once per
        // change.
        if (_CurrentZenonState != state)
            switch (state)
            {
                case PlayerState.normal:
                    _CurrentZenonState = PlayerState.normal;
                    _ZenonMainAnimator.SetTrigger("Happy");
                    break;
                case PlayerState.scared:
                    _CurrentZenonState = PlayerState.scared;
                    _ZenonMainAnimator.SetTrigger("Scared");
                    break;
                case PlayerState.nearfinish:
                    _CurrentZenonState = PlayerState.nearfinish;
                    _ZenonMainAnimator.SetTrigger("NearFinish");
                    // From here on, this and the later states lock emotions, so ChangeSprite
                    // ignores calls until the lock is cleared.
                    _emotionsLocked = true;
                    break;
                case PlayerState.finishedcircle:
                    _CurrentZenonState = PlayerState.finishedcircle;
                    _ZenonMainAnimator.SetTrigger("FinishedCircle");
                    _emotionsLocked = true;
                    break;
                case PlayerState.diamondcollect:
                    _CurrentZenonState = PlayerState.diamondcollect;
                    _ZenonMainAnimator.SetTrigger("DiamondCollected");
                    _emotionsLocked = true;
                    break;
                case PlayerState.dead:
                    _CurrentZenonState = PlayerState.dead;
                    _ZenonMainAnimator.SetTrigger("Dead");
                    _emotionsLocked = true;
                    break;
                case PlayerState.none:
                    // A none request changes neither the state nor the animator.
                    break;
                default:
                    // Only values cast from outside the enum reach this.
                    throw new ArgumentOutOfRangeException("state", state, null);
            }
    }
}
