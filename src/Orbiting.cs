/*
 * Turns the attached object every physics step in the mode held in _howToRotate. It can spin
 * steadily around the world origin, reverse while a touch or the Space key is held, face the
 * player, flip direction every half second, or follow a direction set from outside through
 * Alternator. ChangeRotation picks the mode and speed and restores the rotation saved in Start.
 * Static EventManager events pause rotation, resume it on unpause or on any game-mode start, and
 * switch it to NONE at zero speed after the player dies. That state lasts until ChangeRotation is
 * called again.
 */
using UnityEngine;


public class Orbiting : MonoBehaviour
{
    public static Orbiting instance = null;

    /// <summary>
    /// Angle in degrees per second passed to RotateAround. Inside FixedUpdate, Time.deltaTime
    /// equals the fixed step, so a speed of 30 with a 0.02 s step turns the object 0.6 degrees each
    /// step.
    /// </summary>
    private float _speed;
    public RotationType _howToRotate;
    /// <summary>
    /// Direction flag read by FOLLOWPLAYER and CRAZY: true rotates about Vector3.back, false about
    /// Vector3.forward, the opposite way.
    /// </summary>
    private bool _dir = true;
    private bool _canSteer = true;
    private bool _isPaused = false;
    private float _timerCrazy;
    [SerializeField] private bool _bClampRotation;
    private bool _alternator;
    private Quaternion _startRot;

    public float Speed { get => _speed; set => _speed = value; }
    public bool Alternator { get => _alternator; set => _alternator = value; }

    private void Start()
    {
        _startRot = transform.rotation;

        // Handlers are added in Start and removed in OnDestroy so the static events stop calling
        // this component once it is destroyed.
        EventManager.WhileAfterPlayersDeadEvent += DisableRotationAfterPlayerDead;
        EventManager.PauseEvent += PauseGame;

        EventManager.UnPauseEvent += UnPause;
        EventManager.PracticeStartEvent += UnPause;
        EventManager.AvoidRedStartEvent += UnPause;
        EventManager.StayInWhiteStartEvent += UnPause;
        EventManager.StayInGreenStartEvent += UnPause;
        EventManager.EndlessStartEvent += UnPause;
    }

    private void OnDestroy()
    {
        EventManager.WhileAfterPlayersDeadEvent -= DisableRotationAfterPlayerDead;
        EventManager.PauseEvent -= PauseGame;
        EventManager.UnPauseEvent -= UnPause;
        EventManager.PracticeStartEvent -= UnPause;
        EventManager.AvoidRedStartEvent -= UnPause;
        EventManager.StayInWhiteStartEvent -= UnPause;
        EventManager.StayInGreenStartEvent -= UnPause;
        EventManager.EndlessStartEvent -= UnPause;
    }

    private void FixedUpdate()
    {
        // While paused the whole switch is skipped, so the CRAZY timer also stops counting down.
        if(!_isPaused)
        {
            switch (_howToRotate)
            {
                case RotationType.NONE:
                    break;

                case RotationType.CLOCKWISE:
                    transform.RotateAround(Vector3.zero, Vector3.back, _speed * Time.deltaTime);
                    break;

                case RotationType.FOLLOWPLAYER:

                    // While a touch or Space is held the spin reverses, unless
                    // SetCanOrbiting(false) has been called. Because _dir is rewritten here every
                    // step, ChangeDir has no lasting effect in this mode.
                    if ((Input.touches.Length > 0 || Input.GetKey(KeyCode.Space)) && _canSteer)
                        _dir = false;
                    else
                        _dir = true;

                    if (_dir)
                        transform.RotateAround(Vector3.zero, Vector3.back, _speed * Time.deltaTime);
                    else
                        transform.RotateAround(Vector3.zero, Vector3.forward, _speed * Time.deltaTime);

                    break;

                case RotationType.LOOKATPLAYER:
                    // LookAt points the local forward axis at the player's position, and the extra
                    // 90 degree turn about local z sets the final facing.
                    transform.LookAt(Player.Instance.transform.position);
                    transform.Rotate(0, 0, 90);
                    break;

                case RotationType.CRAZY:
                    // The timer starts at 0, so the first step flips _dir at once. After that it
                    // flips about every 0.5 s, which is every 25 steps at a 0.02 s fixed step.
                    if (_timerCrazy <= 0)
                    {
                        _dir = !_dir;
                        _timerCrazy = 0.5f;
                    }
                    _timerCrazy -= Time.fixedDeltaTime;

                    if (_dir)
                        transform.RotateAround(Vector3.zero, Vector3.back, _speed * Time.deltaTime);
                    else
                        transform.RotateAround(Vector3.zero, Vector3.forward, _speed * Time.deltaTime);

                    break;

                case RotationType.ALTERNATING:

                    if (_alternator)
                        transform.RotateAround(Vector3.zero, Vector3.back, _speed * Time.deltaTime);
                    else
                        transform.RotateAround(Vector3.zero, Vector3.forward, _speed * Time.deltaTime);
                    break;

                default:
                    break;
            }
        }
    }

    public void ChangeRotation(RotationType whatRotation, float speed)
    {
        _howToRotate = whatRotation;
        this._speed = speed;
        // Restoring the rotation saved in Start makes each newly chosen mode begin from the same
        // orientation.
        transform.rotation = _startRot;

        // With clamping on, a speed of 80 becomes 50 and exactly 0 becomes 10, so the object keeps
        // moving. Negative speeds pass through unchanged.
        if (_bClampRotation)
        {
            if (_speed > 50)
                _speed = 50;
            else if (_speed == 0)
                _speed = 10;
        }
    }

    private void DisableRotationAfterPlayerDead()
    {
        // This stays in force until ChangeRotation sets a new mode and speed.
        _howToRotate = RotationType.NONE;
        _speed = 0;
    }

    public void SetCanOrbiting(bool value)
    {
        // This is read only in FOLLOWPLAYER mode; false stops input from reversing the spin.
        _canSteer = value;
    }

    public void ChangeDir(bool dir)
    {
        _dir = dir;
    }

    private void PauseGame()
    {
        _isPaused = true;
    }

    private void UnPause()
    {
        _isPaused = false;
    }
}
