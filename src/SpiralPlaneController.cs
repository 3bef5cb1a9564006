/*
 * Drives a spiral shader on this object's material. It picks a random pattern at start and feeds a
 * looping timer every frame. After every fourth level-up or post-death event that arrives while
 * the player is not boosted, it moves to the next pattern. It also slides the ripple's vertical
 * position between three preset heights: game-mode ready events move it to the middle and the
 * post-death event moves it back to the top.
 */
using System.Collections;
using UnityEngine;

public enum SPIRALPOSITION
{
    top,
    mid,
    bot

}
public class SpiralPlaneController : MonoBehaviourSingleton<SpiralPlaneController>
{
    /// <summary>
    /// Starts at the enum default, top, which matches the initial posY of 0.22 (topPosY), so a
    /// first request for top starts no movement.
    /// </summary>
    private SPIRALPOSITION currentPosition;
    #region Shader stuff
    private const short NUMBER_OF_SPIRAL_PATTERNS = 5;
    private Material _spiralMaterialShader;
    private int _spiralType;
    /// <summary>
    /// Counts qualifying change events since the last pattern switch; it resets to 0 on each
    /// switch.
    /// </summary>
    private int _spiralChangeCounter;
    private float _spiralTimer;
    #endregion
    private float topPosX = 0.5f;
    private float topPosY = 0.22f;

    private float midPosX = 0.5f;
    private float midPosY = 0.5f;


    private float botPosX = 0.5f;
    private float botPosY = 0.78f;

    private float posX = 0.5f;
    /// <summary>
    /// Current ripple height last sent to the shader; the move coroutine reads and overwrites it.
    /// </summary>
    private float posY = 0.22f;

    private void Start()
    {
        // Reading Renderer.material gives this renderer its own material instance, and every later
        // SetInt/SetFloat targets that instance.
        _spiralMaterialShader = GetComponent<Renderer>().material;

        EventManager.EndlessReadyToStartEvent += ReadyToStart;
        EventManager.ChallengeReadyToStartEvent += ReadyToStart;
        EventManager.PracticeReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.AvoidRedReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.StayInWhiteReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.StayInGreenReadyToStartEvent += EventManager_PracticeReadyToStartEvent;

        EventManager.WhileAfterPlayersDeadEvent += EventManager_WhileAfterPlayersDeadEvent;

        EventManager.LvlUpEvent += EventManager_ChangeSpiral;
        // The post-death event has two handlers, so one such event both moves the ripple to the
        // top and counts toward a pattern change.
        EventManager.WhileAfterPlayersDeadEvent += EventManager_ChangeSpiral;

        // The int overload of Random.Range excludes its upper bound, giving a pattern index from 0
        // to 4.
        _spiralType = Random.Range(0, NUMBER_OF_SPIRAL_PATTERNS);
        _spiralMaterialShader.SetInt("_SpiralType", _spiralType);
    }

    private void EventManager_WhileAfterPlayersDeadEvent()
    {
        TransformSpiralPosition(SPIRALPOSITION.top);
    }

    /// <summary>
    /// The int argument from these mode events is ignored; all of them lead to the middle position.
    /// </summary>
    private void EventManager_PracticeReadyToStartEvent(int unused)
    {
        ReadyToStart();
    }

    private void Update()
    {
        _spiralTimer += Time.deltaTime;
        // The timer restarts at 0 once it passes 6.3 seconds, so the shader sees a value that
        // repeatedly climbs from 0 to just over 6.3.
        if(_spiralTimer > 6.3)
        {
            _spiralTimer = 0;
        }
        _spiralMaterialShader.SetFloat("_Timer", _spiralTimer);
    }
    private void EventManager_ChangeSpiral()
    {
        // While the player is boosted, events are not counted at all. Example: with the counter at
        // 3 and _spiralType at 4, the next unboosted event raises the type to 5, which wraps to 0.
        if (!Player.Instance.IsBoosted)
        {
            _spiralChangeCounter = _spiralChangeCounter + 1;
            if (_spiralChangeCounter >= 4)
            {//Each spiral will stay for 4 pattern change
                _spiralType = _spiralType + 1;
                if (_spiralType >= NUMBER_OF_SPIRAL_PATTERNS)
                {
                    _spiralType = 0;
                }
                _spiralChangeCounter = 0;
                _spiralMaterialShader.SetInt("_SpiralType", _spiralType);
            }
        }
    }
    private void ReadyToStart()
    {
        TransformSpiralPosition(SPIRALPOSITION.mid);
    }


    /// <summary>
    /// Each case only starts a move when the target differs from the recorded position, and the
    /// position is recorded as soon as the move starts. The default branch treats any other value
    /// as top.
    /// </summary>
    public void TransformSpiralPosition(SPIRALPOSITION desiredPosition)
    {
        switch (desiredPosition)
        {
            case SPIRALPOSITION.top:
                if (currentPosition != SPIRALPOSITION.top)
                {
                    StartCoroutine(MoveSpiralToPositionY(topPosY));
                    currentPosition = SPIRALPOSITION.top;
                }
                break;
            case SPIRALPOSITION.mid:
                if (currentPosition != SPIRALPOSITION.mid)
                {
                    StartCoroutine(MoveSpiralToPositionY(midPosY));
                    currentPosition = SPIRALPOSITION.mid;
                }
                break;
            case SPIRALPOSITION.bot:
                if (currentPosition != SPIRALPOSITION.bot)
                {
                    StartCoroutine(MoveSpiralToPositionY(botPosY));
                    currentPosition = SPIRALPOSITION.bot;
                }
                break;
            default:
                if (currentPosition != SPIRALPOSITION.top)
                {
                    StartCoroutine(MoveSpiralToPositionY(topPosY));
                    currentPosition = SPIRALPOSITION.top;
                }
                break;
        }
    }
    private IEnumerator MoveSpiralToPositionY(float desiredPositionY)
    {
        float elapsedTime = 0;
        if (posY < desiredPositionY)
        {
            while (posY < desiredPositionY)
            {
                // Lerp clamps its fraction to 1, so after half a second of accumulated time posY
                // lands exactly on the target and the loop ends.
                posY = Mathf.Lerp(posY, desiredPositionY, elapsedTime / .5f);
                _spiralMaterialShader.SetFloat("_RippleWaveY", posY);
                elapsedTime += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
            elapsedTime = 0;
        }
        else if (posY > desiredPositionY)
        {
            while (posY > desiredPositionY)
            {
                posY = Mathf.Lerp(posY, desiredPositionY, elapsedTime / .5f);
                _spiralMaterialShader.SetFloat("_RippleWaveY", posY);
                elapsedTime += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
        }
        // Snapping to the target also covers the case where posY already equals it, since neither
        // loop runs then.
        posY = desiredPositionY;
        _spiralMaterialShader.SetFloat("_RippleWaveY", posY);
        yield return null;
    }
    /// <summary>
    /// Sets the shader pattern directly without touching _spiralType, so the next automatic change
    /// continues from the stored index.
    /// </summary>
    public void ChangeSpiral(int spiralType)
    {
        _spiralMaterialShader.SetInt("_SpiralType", spiralType);
    }
}
