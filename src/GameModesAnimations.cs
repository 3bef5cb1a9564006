/*
 * Plays a repeating schedule of idle animations on five game-mode icons and shows the combined
 * count of finished levels. Start caches each icon's local position, sums the level counts of four
 * play modes and subscribes Init to the panel-shown event. Init restores every icon's transform,
 * refreshes the total text and rewinds the schedule. Update moves a timer through 0.3-second slots
 * and starts coroutines in alternate slots. The _isAnimating flag, shared by Update and
 * LeftRightShakeAnim, stops a slot from starting its coroutine again on every frame, and each
 * coroutine changes the transform once per fixed update.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameModesAnimations : MonoBehaviour {
	[SerializeField] GameObject DailyCrown;
	[SerializeField] GameObject PracticeDumbbell;
	[SerializeField] GameObject RedIcon;
	[SerializeField] GameObject WhiteIcon;
	[SerializeField] GameObject GreenIcon;
	[SerializeField] Text TotalLevelsFinishedText;
	private int currFinishedLvls;
	private int MaxLvls;
	/// <summary>
	/// Local positions captured in Start; Init uses them to undo the displacement the movement
	/// coroutines can leave behind.
	/// </summary>
	private Vector3 DailyCrownStartPos;
	private Vector3 PracticeDumbbellStartPos;
	private Vector3 RedIconStartPos;
	private Vector3 WhiteIconStartPos;
	private Vector3 GreenIconStartPos;
	/// <summary>
	/// Seconds since the schedule was last rewound; Update wraps it to 0 once it passes 20 slots.
	/// </summary>
	private float _timer;
	/// <summary>
	/// True means the current trigger slot has already started its coroutine; Update sets and
	/// clears it, and LeftRightShakeAnim also writes it.
	/// </summary>
	private bool _isAnimating;
	/// <summary>
	/// Length in seconds of one schedule slot; 20 slots make a cycle of 6 seconds.
	/// </summary>
	private float _slotTime = 0.3f;
	void Start () {
		DailyCrownStartPos = DailyCrown.transform.localPosition;
		PracticeDumbbellStartPos = PracticeDumbbell.transform.localPosition;
		RedIconStartPos = RedIcon.transform.localPosition;
		WhiteIconStartPos = WhiteIcon.transform.localPosition;
		GreenIconStartPos = GreenIcon.transform.localPosition;
		// Init is the only caller of ChangeTotal, so the total text updates only when this event
		// fires.
		EventManager.ShowGameModesPanelEvent += Init;
		// Denominator for the total text; it is computed once here, so level counts that change
		// later are not reflected.
		MaxLvls = GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.practice)
			+ GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.avoid_red)
			+ GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.stay_in_white)
			+ GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.stay_in_green);
    }
	void OnDestroy()
	{
		// Removing the handler stops the event from calling back into a destroyed component.
		EventManager.ShowGameModesPanelEvent -= Init;
	}
	void ChangeTotal()
	{
		// Example: 3, 2, 0 and 5 finished levels with MaxLvls 40 give the text "Total: 10/40".
		currFinishedLvls = DataController.Instance.GetAcquiredFinishedGameModeLevelsAmount(PLAY_MODE.practice)
			+ DataController.Instance.GetAcquiredFinishedGameModeLevelsAmount(PLAY_MODE.avoid_red)
			+ DataController.Instance.GetAcquiredFinishedGameModeLevelsAmount(PLAY_MODE.stay_in_white)
			+ DataController.Instance.GetAcquiredFinishedGameModeLevelsAmount(PLAY_MODE.stay_in_green);
		TotalLevelsFinishedText.text = "Total: " + currFinishedLvls + "/" + MaxLvls;
	}
    void Init()
    {
		ChangeTotal();
		// Position, rotation and scale are all reset because the coroutines can leave icons moved,
		// tilted or resized when they stop.
		DailyCrown.transform.localPosition = DailyCrownStartPos;
		PracticeDumbbell.transform.localPosition = PracticeDumbbellStartPos;
		RedIcon.transform.localPosition = RedIconStartPos;
		WhiteIcon.transform.localPosition = WhiteIconStartPos;
		GreenIcon.transform.localPosition = GreenIconStartPos;

        DailyCrown.transform.rotation = Quaternion.identity;
        PracticeDumbbell.transform.rotation = Quaternion.identity;
        RedIcon.transform.rotation = Quaternion.identity;
        WhiteIcon.transform.rotation = Quaternion.identity;
        GreenIcon.transform.rotation = Quaternion.identity;

        DailyCrown.transform.localScale = Vector3.one;
        PracticeDumbbell.transform.localScale = Vector3.one;
        RedIcon.transform.localScale = Vector3.one;
        WhiteIcon.transform.localScale = Vector3.one;
        GreenIcon.transform.localScale = Vector3.one;

        // Clearing the flag and the timer makes the next Update start again at the first slot.
        _isAnimating = false;
        _timer = 0;
    }
	IEnumerator LeftRightShakeAnim(GameObject o)
	{
		// Update also sets this flag before starting the coroutine; clearing it at the end means
		// this coroutine's length affects what Update reads.
		_isAnimating = true;
		for (int i = 0; i < 3; i++)
		{
			// Lerp with t = 1 returns the target exactly, so each step moves exactly one unit
			// left: three steps give -3 on x, which the last loop undoes.
			o.transform.localPosition = Vector3.Lerp(o.transform.localPosition, o.transform.localPosition + Vector3.left, 1);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				// With t = 1 the rotation snaps to -3 degrees about z, holds for five fixed steps,
				// then snaps to +3; ten rounds make the wobble. Rotation is set in world space,
				// while position is local.
				o.transform.rotation = Quaternion.Lerp(o.transform.rotation, Quaternion.Euler(-Vector3.forward * 3), 1);
				yield return new WaitForFixedUpdate();
			}
			for (int j = 0; j < 5; j++)
			{
				o.transform.rotation = Quaternion.Lerp(o.transform.rotation, Quaternion.Euler(Vector3.forward * 3), 1);
				yield return new WaitForFixedUpdate();
			}
		}
		for (int i = 0; i < 3; i++)
		{
			o.transform.localPosition = Vector3.Lerp(o.transform.localPosition, o.transform.localPosition - Vector3.left, 1);
			yield return new WaitForFixedUpdate();
		}
		_isAnimating = false;
	}
	IEnumerator UpDownShakeAnim(GameObject o)
	{
		// Rises five units, rocks, then drops five units back; this coroutine does not touch
		// _isAnimating.
		for (int i = 0; i < 5; i++)
		{
			o.transform.localPosition = Vector3.Lerp(o.transform.localPosition, o.transform.localPosition + Vector3.up, 1);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				// Lerp at 0.2 covers 20% of the remaining angle per step, so ten steps get about 1
				// - 0.8^10 ≈ 89% of the way to -10 degrees before swinging toward +10.
				o.transform.rotation = Quaternion.Lerp(o.transform.rotation, Quaternion.Euler(-Vector3.forward * 10), 0.2f);
				yield return new WaitForFixedUpdate();
			}
			for (int j = 0; j < 10; j++)
			{
				o.transform.rotation = Quaternion.Lerp(o.transform.rotation, Quaternion.Euler(Vector3.forward * 10), 0.2f);
				yield return new WaitForFixedUpdate();
			}
		}
		for (int i = 0; i < 5; i++)
		{
			o.transform.localPosition = Vector3.Lerp(o.transform.localPosition, o.transform.localPosition - Vector3.up, 1);
			yield return new WaitForFixedUpdate();
		}
	}
	IEnumerator HorseRidingAnim(GameObject o)
	{
		// Each hop climbs 5 units while moving 2.5 right, tilts, then descends 5 while moving 2.5
		// right: net +5 on x per hop, +20 after four.
		for (int j = 0; j < 10; j++)
		{
			o.transform.rotation = Quaternion.Lerp(o.transform.rotation, Quaternion.Euler(Vector3.forward * 10), 0.2f);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				o.transform.localPosition = Vector3.Lerp(o.transform.localPosition, o.transform.localPosition + (Vector3.up + Vector3.right / 2), 1);
				yield return new WaitForFixedUpdate();
			}
			for (int j = 0; j < 10; j++)
			{
				o.transform.rotation = Quaternion.Lerp(o.transform.rotation, Quaternion.Euler(-Vector3.forward * 10), 0.2f);
				yield return new WaitForFixedUpdate();
			}
			for (int j = 0; j < 5; j++)
			{
				o.transform.localPosition = Vector3.Lerp(o.transform.localPosition, o.transform.localPosition + (Vector3.down + Vector3.right / 2), 1);
				yield return new WaitForFixedUpdate();
			}
			for (int j = 0; j < 10; j++)
			{
				o.transform.rotation = Quaternion.Lerp(o.transform.rotation, Quaternion.Euler(Vector3.forward * 10), 0.2f);
				yield return new WaitForFixedUpdate();
			}
		}
		// After a 30-step pause, the mirrored hops carry the icon 20 units back left to its
		// starting x.
		for (int i = 0; i < 30; i++)
		{
			yield return new WaitForFixedUpdate();
		}
		for (int j = 0; j < 10; j++)
		{
			o.transform.rotation = Quaternion.Lerp(o.transform.rotation, Quaternion.Euler(-Vector3.forward * 10), 0.2f);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				o.transform.localPosition = Vector3.Lerp(o.transform.localPosition, o.transform.localPosition + (Vector3.up + Vector3.left / 2), 1);
				yield return new WaitForFixedUpdate();
			}
			for (int j = 0; j < 10; j++)
			{
				o.transform.rotation = Quaternion.Lerp(o.transform.rotation, Quaternion.Euler(Vector3.forward * 10), 0.2f);
				yield return new WaitForFixedUpdate();
			}
			for (int j = 0; j < 5; j++)
			{
				o.transform.localPosition = Vector3.Lerp(o.transform.localPosition, o.transform.localPosition + (Vector3.down + Vector3.left / 2), 1);
				yield return new WaitForFixedUpdate();
			}
			for (int j = 0; j < 10; j++)
			{
				o.transform.rotation = Quaternion.Lerp(o.transform.rotation, Quaternion.Euler(-Vector3.forward * 10), 0.2f);
				yield return new WaitForFixedUpdate();
			}
		}
	}
	/// <summary>
	/// MoveTowards moves at most maxDistanceDelta per step: the y-scale goes from 1 to 0.5 at 0.05
	/// in 10 steps and holds for the other 10, while 0.5 to 1.5 uses all 20.
	/// </summary>
	IEnumerator JellyJumpAnimation(GameObject o)
	{
		for (int i = 0; i < 20; i++)
		{
			o.transform.localScale = Vector3.MoveTowards(o.transform.localScale, new Vector3(1, 0.5f, 1), 0.05f);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			o.transform.localScale = Vector3.MoveTowards(o.transform.localScale, new Vector3(1, 1.5f, 1), 0.05f);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			// Scale returns from 1.5 to 1 in 17 steps at 0.03. The position target is 1.118 units
			// away along (0.5, 1), so each step moves one unit that way: +0.447 on x and +0.894 on
			// y.
			o.transform.localScale = Vector3.MoveTowards(o.transform.localScale, new Vector3(1, 1, 1), 0.03f);
			o.transform.localPosition = Vector3.MoveTowards(o.transform.localPosition, o.transform.localPosition + (Vector3.up + Vector3.right / 2), 1);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			// Twenty down-right steps cancel the rise and leave about +17.9 on x; the second half
			// mirrors this to the left.
			o.transform.localPosition = Vector3.MoveTowards(o.transform.localPosition, o.transform.localPosition + (Vector3.down + Vector3.right / 2), 1);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			o.transform.localScale = Vector3.MoveTowards(o.transform.localScale, new Vector3(1, 0.5f, 1), 0.05f);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			o.transform.localScale = Vector3.MoveTowards(o.transform.localScale, new Vector3(1, 1, 1), 0.05f);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 30; i++)
		{
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			o.transform.localScale = Vector3.MoveTowards(o.transform.localScale, new Vector3(1, 0.5f, 1), 0.05f);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			o.transform.localScale = Vector3.MoveTowards(o.transform.localScale, new Vector3(1, 1.5f, 1), 0.05f);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			o.transform.localScale = Vector3.MoveTowards(o.transform.localScale, new Vector3(1, 1, 1), 0.03f);
			o.transform.localPosition = Vector3.MoveTowards(o.transform.localPosition, o.transform.localPosition + (Vector3.up + Vector3.left / 2), 1);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			o.transform.localPosition = Vector3.MoveTowards(o.transform.localPosition, o.transform.localPosition + (Vector3.down + Vector3.left / 2), 1);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			o.transform.localScale = Vector3.MoveTowards(o.transform.localScale, new Vector3(1, 0.5f, 1), 0.05f);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			o.transform.localScale = Vector3.MoveTowards(o.transform.localScale, new Vector3(1, 1, 1), 0.05f);
			yield return new WaitForFixedUpdate();
		}
	}
	IEnumerator WindMillAnimation(GameObject o)
	{
		for (int i = 0; i < 20; i++)
		{
			// Lerp by 5% leaves 0.95^20 ≈ 36% of the gap, so the scale shrinks only to about 0.42,
			// not to 0.1.
			o.transform.localScale = Vector3.Lerp(o.transform.localScale, Vector3.one/10, 0.05f);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 36; i++)
		{
			// 36 turns of 10 degrees make one full revolution about the local z axis while the
			// scale grows toward 1.3.
			o.transform.localScale = Vector3.Lerp(o.transform.localScale, Vector3.one*1.3f, 0.05f);
			o.transform.Rotate(Vector3.forward,10);
			yield return new WaitForFixedUpdate();
		}
		for (int i = 0; i < 20; i++)
		{
			// Ten-percent steps bring the scale close to 1 but not exactly; Init sets it exactly.
			o.transform.localScale = Vector3.Lerp(o.transform.localScale, Vector3.one, 0.1f);
			yield return new WaitForFixedUpdate();
		}
	}
	void Update () {
		// Trigger slots are (0, 0.3], (0.6, 0.9], (1.2, 1.5] and (1.8, 2.1] seconds, each followed
		// by a slot that clears the flag. A frame longer than one slot can skip a trigger.
		_timer += Time.deltaTime;
		if (_timer <= _slotTime)
		{
			if (!_isAnimating)
			{
				// Set before starting so later frames in the same slot do not start another
				// coroutine.
				_isAnimating = true;
				StartCoroutine(LeftRightShakeAnim(PracticeDumbbell));
			}
		}
		else if (_timer <= 2*_slotTime)
		{
			_isAnimating = false;
		}
		else if (_timer <= 3 * _slotTime)
		{
			if (!_isAnimating)
			{
				_isAnimating = true;
				// Both coroutines start from one trigger and share the one flag.
				StartCoroutine(JellyJumpAnimation(WhiteIcon));
				StartCoroutine(WindMillAnimation(GreenIcon)) ;
			}
		}
		else if (_timer <= 4 * _slotTime)
		{
			_isAnimating = false;
		}
		else if (_timer <= 5 * _slotTime)
		{
			if (!_isAnimating)
			{
				_isAnimating = true;
				StartCoroutine(HorseRidingAnim(RedIcon));
			}
		}
		else if (_timer <= 6 * _slotTime)
		{
			_isAnimating = false;
		}
		else if (_timer <= 7 * _slotTime)
		{
			if (!_isAnimating)
			{
				_isAnimating = true;
				StartCoroutine(UpDownShakeAnim(DailyCrown));
			}
		}
		else if (_timer <= 20 * _slotTime)
		{
		}
		else
		{
			// Nothing starts from 2.1 to 6 seconds; past 6 seconds the timer wraps to 0 and the
			// slot checks begin again.
			_timer = 0;
		}
	}

}
