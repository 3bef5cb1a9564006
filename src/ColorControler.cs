/*
 * Recolours the scene's materials and UI to a palette index on each level-up-style event, unless
 * the player is boosted. Each recolour fades from prevColor to currColor over 101 fixed-update
 * steps, then both indices advance cyclically. The Color and Gradient arrays are parallel, and
 * indices wrap at PlaneColor.Length, so every array needs at least that many entries. Every fourth
 * counted event also cycles the spiral pattern, fading the spiral out and back in and swapping it
 * at the midpoint.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ColorControler : MonoBehaviourSingleton<ColorControler>
{
    [SerializeField]
    private Material _PlaneMat, _PlayerMat, _SkullMat, _bulletsMat, _HatsMat;

    [SerializeField]
    private MeshRenderer _Spiral;

    [SerializeField]
    private ParticleSystem[] _LvlUpParticles, _PlayerDeadParticles;

    [SerializeField]
    private TrailRenderer _PlayerTrailRenderer;

    [SerializeField]
    private Image _ScoreGlow, _HighScoreGlow, _Circle, _FillingCircle, _DailyGlowImage;
   
    public Color[] PlaneColor, SpiralColor, PlayerColor, SkullColor, HatsColor, CircleColor, FillingCircleColor, ScoreGlowColor;
  
   
    public Gradient[] TrailRendererGradient;

    /// <summary>
    /// prevColor starts at 0 and currColor at 1, and they stay one apart modulo PlaneColor.Length.
    /// </summary>
    private int prevColor, currColor = 1;

    private const int NUMBER_OF_SPIRAL_PATTERNS = 4;
    /// <summary>
    /// Counts level-ups toward the next spiral change, while _spiralType cycles through 0 to 3.
    /// </summary>
    private int _spiralChangeCounter = 0;
    private int _spiralType = 0;
    private bool _spiralChange = false;

    private void Start()
    {
        EventManager.LvlUpEvent += EventManager_LvlUpEvent;
        EventManager.LvlUpOnGameModeEvent += EventManager_LvlUpEvent;
        EventManager.PlayerWonStayInWhiteLevelEvent += EventManager_LvlUpEvent;
        // Passing (0, 0, true) applies palette 0 within a single call without yielding.
        StartCoroutine(ChangeBackgroundColorCoroutine(0, 0, true));
    }

    private void EventManager_LvlUpEvent()
    {
        if (!Player.Instance.IsBoosted)
        {
            // Events one to three only recolour. On the fourth, _spiralType becomes 1 and
            // _spiralChange is set.
            _spiralChangeCounter++;
            if (_spiralChangeCounter >= NUMBER_OF_SPIRAL_PATTERNS)
            {
                _spiralType++;
                if(_spiralType >= NUMBER_OF_SPIRAL_PATTERNS)
                {
                    _spiralType = 0;
                }
                _spiralChangeCounter= 0;
                _spiralChange = true;
            }
            
            // The coroutine receives the indices before they advance. With three palettes,
            // successive fades are (0,1), (1,2), then (2,0).
            StartCoroutine(ChangeBackgroundColorCoroutine(prevColor, currColor));
            if ((prevColor = prevColor + 1) == PlaneColor.Length) prevColor = 0;
            if ((currColor = currColor + 1) == PlaneColor.Length) currColor = 0;
        }
    }

    private IEnumerator ChangeBackgroundColorCoroutine(int prevNumber, int currNumber, bool instant = false)
    {
        Color skullColor = Color.white, hatsColor = Color.white , circleColor = Color.white, fillingCircleColor = Color.white ;
        int counter = 100;
        // Particles, glows and the trail switch to the target palette at once; only the materials
        // and circle images are blended.
        foreach (ParticleSystem particle in _LvlUpParticles)
        {
            var main = particle.main;
            main.startColor = PlayerColor[currNumber];
        }
        foreach (ParticleSystem particle in _PlayerDeadParticles)
        {
            var main = particle.main;
            main.startColor = PlayerColor[currNumber];
        }
        _ScoreGlow.color = ScoreGlowColor[currNumber];
        _HighScoreGlow.color = ScoreGlowColor[currNumber];
        _DailyGlowImage.color = ScoreGlowColor[currNumber];
        _PlayerTrailRenderer.colorGradient = TrailRendererGradient[currNumber];
        
        // i runs from 0 to 100 inclusive, so the blend reaches t = 1 exactly and the final colours
        // equal the target. When not instant, each step waits one fixed update.
        for (int i = 0; i <= counter; i++)
        {
            if (!instant)
            {
                yield return new WaitForFixedUpdate();
            }            
            var planeColor = Color.Lerp(PlaneColor[prevNumber], PlaneColor[currNumber], i * 1f / counter);
            var playerColor = Color.Lerp(PlayerColor[prevNumber], PlayerColor[currNumber], i * 1f / counter);
            skullColor = Color.Lerp(SkullColor[prevNumber], SkullColor[currNumber], i * 1f / counter);
            hatsColor = Color.Lerp(HatsColor[prevNumber], HatsColor[currNumber], i * 1f / counter);
            fillingCircleColor = Color.Lerp(FillingCircleColor[prevNumber], FillingCircleColor[currNumber], i * 1f / counter);
            circleColor = Color.Lerp(CircleColor[prevNumber], CircleColor[currNumber], i * 1f / counter);
            var spiralColor = Color.Lerp(SpiralColor[prevNumber], SpiralColor[currNumber], i * 1f / counter);

            if(_spiralChange)
            {
                // Alpha is |(i - 50) * 2 / 100|, which is 1 at i=0, 0 at i=50 and 1 at i=100. The
                // pattern swaps at i=50, while the spiral is invisible.
                spiralColor.a = Mathf.Abs((i - counter / 2) * 2f / counter);
                if (i == counter / 2)
                {
                    SpiralPlaneController.Instance.ChangeSpiral(_spiralType);
                }
            }
            
            _PlaneMat.color = planeColor;
            _Spiral.materials[0].color = spiralColor;
            _PlayerMat.color = playerColor;
            _SkullMat.color = skullColor;
            // Bullets share the skull colour.
            _bulletsMat.color = skullColor;
            _HatsMat.color = hatsColor;
            _FillingCircle.color = fillingCircleColor;
            _Circle.color = circleColor;
        }
        // Cleared after the fade so the next recolour leaves the spiral's alpha and pattern alone.
        _spiralChange = false;

    }
}
