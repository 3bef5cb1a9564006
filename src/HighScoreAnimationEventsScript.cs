/*
 * Public methods that play every assigned particle system, start the high-score sound through the
 * AudioManager singleton, or disable this object's Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreAnimationEventsScript : MonoBehaviour
{
    #region Serialized Fields

    [SerializeField] private ParticleSystem[] _ParticleSystem;

    #endregion

    #region Animation Events

    public void Evt_ShootUIConfetti()
    {
        for (int i = 0; i < _ParticleSystem.Length; i++)
        {
            _ParticleSystem[i].Play();
        }
    }

    public void Evt_SoundStart()
    {
        AudioManager.Instance.Evt_PlayHighScoreAnim();
    }
    public void Evt_DisableAnimator()
    {
        GetComponent<Animator>().enabled = false;
    }

    #endregion
}
