/*
 * Turns the first touch into a static forward, backward or stop direction each frame: touches on
 * the right half of the screen mean forward, touches on the left mean backward, and no touch means
 * stop. Other scripts read the result through the static properties.
 */
using UnityEngine;

public class TwoButtonsControl : MonoBehaviour
{
    public static PlayerDirection PressedDirection
    {
        get
        {
            return _pressedDirection;
        }
    }
    /// <summary>
    /// True if either flag is set; the two Down methods always clear the opposite flag.
    /// </summary>
    public static bool Pressed
    {
        get
        {
            return _pressedForward || _pressedBackward;
        }
    }

    private static PlayerDirection _pressedDirection;
    private static bool _pressedForward;
    private static bool _pressedBackward;



    public void Evt_ForwardDown()
    {
        _pressedForward = true;
        _pressedBackward = false;
    }

    public void Evt_BackwardDown()
    {
        _pressedBackward = true;
        _pressedForward = false;
    }
    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Screen.width / 2 is integer division. Example: at width 1080, a touch at x 540 or
            // more counts as forward.
            if (Input.GetTouch(0).position.x >= (Screen.width / 2))
            {
                Evt_ForwardDown();
            }
            else
            {
                Evt_BackwardDown();
            }
        }
        else
        {
            // With no touches, both flags clear, so any flag set earlier through the Evt methods
            // lasts only until the next frame without a touch.
            _pressedForward = false;
            _pressedBackward = false;
        }

        if (!_pressedBackward && _pressedForward)
        {
            _pressedDirection = PlayerDirection.FORWARD;
        }
        else if (_pressedBackward && !_pressedForward)
        {
            _pressedDirection = PlayerDirection.BACKWARD;
        }
        else
        {
            _pressedDirection = PlayerDirection.STOP;
        }
    }

    /// <summary>
    /// The state is static and shared, so each enable resets it to stop.
    /// </summary>
    private void OnEnable()
    {
        _pressedDirection = PlayerDirection.STOP;
        _pressedBackward = false;
        _pressedForward = false;
    }
}
