/*
 * Flags each Enemy-tagged collider leaving this trigger as off screen via its BulletController.
 */
using UnityEngine;

public class GameAreaControler : MonoBehaviour
{
    private void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("Enemy"))
        {
            c.GetComponent<BulletController>().SetIsOnScreenToFalse();
        }
    }
}
