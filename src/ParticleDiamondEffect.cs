/*
 * Plays the present particle effect and box-opening sound together when Evt_PresentOpen is
 * invoked.
 */
using UnityEngine;

public class ParticleDiamondEffect : MonoBehaviour
{
    public void Evt_PresentOpen()
    {
        MonoBehaviourSingleton<EffectsManager>.Instance.Evt_PlayPresentParticleEffect();
        MonoBehaviourSingleton<AudioManager>.Instance.Evt_PlayOpenBox();
    }
}
