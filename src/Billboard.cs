/*
 * Each frame, gives this object the main camera's rotation so it stays aligned with the view.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    private void Update()
    {
        transform.LookAt(Camera.main.transform.position, -Vector3.up);
        transform.rotation = Camera.main.transform.rotation;
    }
}
