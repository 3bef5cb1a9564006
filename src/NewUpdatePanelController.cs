/*
 * Every frame, turns two glow objects in opposite directions and three stars at rising speeds
 * about their local z-axes.
 */
using UnityEngine;

public class NewUpdatePanelController : MonoBehaviour {

    #region Serialized Fields

    [SerializeField] private GameObject[] Glows;
    [SerializeField] private GameObject[] Stars;

    #endregion

    #region Unity Methods

    /// <summary>
    /// Angles are degrees per frame, not scaled by deltaTime, so the spin speed follows the frame
    /// rate.
    /// </summary>
    private void Update()
    {
        Glows[0].transform.Rotate(Vector3.forward, 0.1f);
        Glows[1].transform.Rotate(-Vector3.forward, 0.1f);

        Stars[0].transform.Rotate(Vector3.forward, 1f);
        Stars[1].transform.Rotate(-Vector3.forward, 2f);
        Stars[2].transform.Rotate(Vector3.forward, 3f);
    }

    #endregion
}
