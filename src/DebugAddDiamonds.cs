/*
 * Forwards to DiamondController.Instance.Add30Diamonds; that singleton must exist.
 */
using UnityEngine;

public class DebugAddDiamonds : MonoBehaviour
{
    public void AddDiamonds()
    {
        DiamondController.Instance.Add30Diamonds();
    }
}
