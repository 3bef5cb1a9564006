/*
 * Each late update, turns toward a point 100 units past the player along its own forward axis;
 * ResetEye stops this and restores the starting rotation.
 */
using UnityEngine;

public class SkullLookAtPlayer : MonoBehaviour
{
    private Quaternion _startRot;
    bool hasChange=false;

    void Start ()
    {
        _startRot = transform.rotation;
    }

    void LateUpdate()
    {
        transform.LookAt(Player.Instance.transform.position+transform.forward*100);
    }

    public void ResetEye()
    {
        enabled = false;
        transform.rotation = _startRot;
    }
}
