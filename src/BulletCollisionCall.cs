/*
 * Counts Enemy-tagged colliders inside this trigger and drives the player's emotion. Every entry
 * sets scared, and an exit that leaves the count at zero restores normal.
 */
using UnityEngine;

public class BulletCollisionCall : MonoBehaviour
{
    private int _bulletsNearPlayer = 0;

    private void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Enemy"))
        {
            _bulletsNearPlayer++;
            Player.Instance.ChangePlayerEmotion(ZenonEmotionController.PlayerState.scared);
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("Enemy"))
        {
            // Clamping at zero means an exit without a matching entry, such as one after
            // ResetValues, cannot drive the count negative.
            if (_bulletsNearPlayer > 0)
                _bulletsNearPlayer--;
            if (_bulletsNearPlayer <= 0)
                Player.Instance.ChangePlayerEmotion(ZenonEmotionController.PlayerState.normal);
        }
    }

    public void ResetValues()
    {
        _bulletsNearPlayer = 0;
    }
}
