/*
 * Every frame, counter-rotates two glow objects and rocks two hearts back and forth, reversing the
 * hearts' spin each time the accumulated time passes two seconds.
 */
using UnityEngine;

public class RateUsAnimationpanelController : MonoBehaviour {
    #region Serialized Fields

    [SerializeField] private GameObject[] Glows;

    [SerializeField] private GameObject[] Hearts;

    #endregion

    #region Private Fields

    /// <summary>
    /// Seconds since the hearts last reversed; reset to zero once it exceeds timerOverflow.
    /// </summary>
    private float timer;

    private float timerOverflow = 2f;

    private bool side = true;
    #endregion

    #region Unity Methods

    private void Update()
    {
        Glows[0].transform.Rotate(Vector3.forward, 0.1f);
        Glows[1].transform.Rotate(-Vector3.forward, 0.1f);

        timer += Time.deltaTime;

        // Each leg lasts just over two seconds, so at 60 fps a heart turns about 120 frames times
        // 0.5, roughly 60 degrees, before reversing.
        if (side)
        {
            Hearts[0].transform.Rotate(-Vector3.forward, 0.5f);
            Hearts[1].transform.Rotate(Vector3.forward, 0.5f);

            if (timer > timerOverflow)
            {
                timer = 0f;
                side = !side;
            }
        }
        else
        {
            Hearts[0].transform.Rotate(Vector3.forward, 0.5f);
            Hearts[1].transform.Rotate(-Vector3.forward, 0.5f);
            if (timer > timerOverflow)
            {
                timer = 0f;
                side = !side;
            }
        }
    }

    #endregion
}
