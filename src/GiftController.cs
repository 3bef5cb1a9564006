/*
 * Runs the diamond gift panel. There is a timed free gift whose wait and diamond range step up
 * with a persisted gift counter, and there are fixed-amount gifts for ads and challenges. Start
 * fills the tier tables and subscribes to EventManager, and Init restores the last free-gift time
 * from six stored date parts once data is initialized. While the end panel is shown, Update counts
 * down to the next free gift and toggles its button; otherwise it spins the glow. ShowGiftPanel
 * records the gift type, which Evt_OpenFreeGift later reads to pick the reward, save the time and
 * advance the counter before the reveal coroutine runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GiftController : MonoBehaviourSingleton<GiftController>
{

	public int[] _FreeGiftTimeBetweenInMinutes;
	[SerializeField]
	private GameObject _Gift;
	[SerializeField]
	private GameObject _GiftButton;
	[SerializeField]
	private GameObject _BackBigButton;
	[SerializeField]
	private Button _FreeGiftButtonInEndPanel;
	[SerializeField]
	private Text _RewardFromGiftText;
	[SerializeField]
	private Text _ThankYouForWatching;
	[SerializeField]
	private Text _TimeToNextGiftText;

	public int timeInMinutes;

	public int[] _FreeGiftDiamondsMin = new int[6]; //lowest amount of diamonds in gift
	public int[] _FreeGiftDiamondsMax = new int[6]; //highest amount of diamonds in gift
	/// <summary>
	/// Local time of the last opened free gift; Update subtracts it from DateTime.Now every frame
	/// the end panel is active.
	/// </summary>
	System.DateTime _dateTimeLastGift;

	[SerializeField]
	private SpriteRenderer _giftGlow;
	[SerializeField]
	private GameObject _GiftGlowAndBlackBGElement;

	private int _freeGiftCounter;
	private System.DateTime _dateTimeLastFreeGift;

	private GIFT _giftType;

	// Use this for initialization
	void Start()
	{
		// Start replaces these arrays, including any inspector values, with five-entry tables, and
		// the tier getters clamp the counter to the last entry.
		_FreeGiftTimeBetweenInMinutes = new int[5];
		_FreeGiftDiamondsMin = new int[5];
		_FreeGiftDiamondsMax = new int[5];
		
		// Wait before each successive free gift, for example counter 2 gives 15 minutes, and
		// counter 7 is clamped to index 4, giving 360 minutes.
		_FreeGiftTimeBetweenInMinutes[0] = 0;
		_FreeGiftTimeBetweenInMinutes[1] = 5;
		_FreeGiftTimeBetweenInMinutes[2] = 15;
		_FreeGiftTimeBetweenInMinutes[3] = 60;
		_FreeGiftTimeBetweenInMinutes[4] = 360;

		_FreeGiftDiamondsMin[0] = 100;
		_FreeGiftDiamondsMin[1] = 50;
		_FreeGiftDiamondsMin[2] = 40;
		_FreeGiftDiamondsMin[3] = 30;
		_FreeGiftDiamondsMin[4] = 20;

		_FreeGiftDiamondsMax[0] = 150;
		_FreeGiftDiamondsMax[1] = 100;
		_FreeGiftDiamondsMax[2] = 80;
		_FreeGiftDiamondsMax[3] = 60;
		_FreeGiftDiamondsMax[4] = 40;

		EventManager.ShowGiftPanelEvent += ShowGiftPanel;
		EventManager.HideGiftPanelEvent += HideGiftPanel;
		EventManager.DataWasInitializedEvent += Init;
		MonoBehaviourSingleton<EventManager>.Instance.ClassWasInitialized(gameObject.name);
	}

	void Init()
	{
		//data init
		if (MonoBehaviourSingleton<DataController>.Instance.GetFreeGiftTime(0) == 0)
		{
			// A stored year of 0 means no free gift has been saved yet. Setting the time two hours
			// back makes the tier-0 wait of 0 minutes already elapsed, so the first gift is
			// available at once.
			_dateTimeLastGift = System.DateTime.Now - new System.TimeSpan(2, 0, 0);
		}
        else {
			// Parts are read in the index order setTimeForGift writes them: year, month, day,
			// hour, minute, second.
			_dateTimeLastGift = new System.DateTime(MonoBehaviourSingleton<DataController>.Instance.GetFreeGiftTime(0), MonoBehaviourSingleton<DataController>.Instance.GetFreeGiftTime(1), MonoBehaviourSingleton<DataController>.Instance.GetFreeGiftTime(2), MonoBehaviourSingleton<DataController>.Instance.GetFreeGiftTime(3), MonoBehaviourSingleton<DataController>.Instance.GetFreeGiftTime(4), MonoBehaviourSingleton<DataController>.Instance.GetFreeGiftTime(5));
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (MonoBehaviourSingleton<EndPanelController>.Instance.gameObject.activeSelf)
		{
			System.TimeSpan differenceFromLastGift = System.DateTime.Now - _dateTimeLastGift;
			System.TimeSpan timeToNextGift = System.TimeSpan.FromSeconds(FreeGiftTimeBetweenInSeconds) - differenceFromLastGift;

			// With a 300 s wait, the button stays disabled while 299 s or less has elapsed and is
			// enabled from just past 299 s.
			if (differenceFromLastGift.TotalSeconds <= FreeGiftTimeBetweenInSeconds - 1)
			{
				_FreeGiftButtonInEndPanel.interactable = false;
				// Waits of an hour or more, such as the 360-minute tier, use the format that keeps
				// hours; shorter remaining times drop the hours field.
				if (timeToNextGift.Hours > 0)
				{
					_TimeToNextGiftText.text = timeToNextGift.StripMilliseconds();
				}
				else
				{
					_TimeToNextGiftText.text = timeToNextGift.StripHoursAndMilliseconds();
				}
			}
			else
			{
				_TimeToNextGiftText.text = string.Empty;
				_FreeGiftButtonInEndPanel.interactable = true;
			}
		}
		else if (_GiftGlowAndBlackBGElement.activeSelf)
		{
			_giftGlow.gameObject.transform.RotateAround(_giftGlow.gameObject.transform.position, Vector3.forward, 10 * Time.deltaTime);
		}
	}

	public int FreeGiftTimeBetweenInMinutes
	{
		get
		{
			// Each tier getter rereads the persisted counter and caches the clamped value in
			// _freeGiftCounter, which IncreaseCounter then reads.
			_freeGiftCounter = MonoBehaviourSingleton<DataController>.Instance.GetGiftCounter();
			if (_freeGiftCounter >= _FreeGiftTimeBetweenInMinutes.Length)
			{
				_freeGiftCounter = _FreeGiftTimeBetweenInMinutes.Length - 1;
			}
			return _FreeGiftTimeBetweenInMinutes[_freeGiftCounter];
		}
	}

	public int FreeGiftTimeBetweenInSeconds
	{
		get
		{
			return FreeGiftTimeBetweenInMinutes * 60;
		}
	}

	public int FreeGiftTimeBetweenInHours
	{
		get
		{
			// Integer division, so 90 minutes gives 1 and 15 minutes gives 0.
			return FreeGiftTimeBetweenInMinutes / 60;
		}
	}

	int FreeGiftDiamondsMin
	{
		get
		{
			_freeGiftCounter = MonoBehaviourSingleton<DataController>.Instance.GetGiftCounter();
			if (_freeGiftCounter >= _FreeGiftDiamondsMin.Length)
			{
				_freeGiftCounter = _FreeGiftDiamondsMin.Length - 1;
			}
			return _FreeGiftDiamondsMin[_freeGiftCounter];
		}
	}

	int FreeGiftDiamondsMax
	{
		get
		{
			_freeGiftCounter = MonoBehaviourSingleton<DataController>.Instance.GetGiftCounter();
			if (_freeGiftCounter >= _FreeGiftDiamondsMax.Length)
			{
				_freeGiftCounter = _FreeGiftDiamondsMax.Length - 1;
			}
			return _FreeGiftDiamondsMax[_freeGiftCounter];
		}
	}

	void IncreaseCounter()
	{
		// Reads the counter as last cached by a tier getter; in Evt_OpenFreeGift the getters run
		// before this call.
		if (_freeGiftCounter < _FreeGiftTimeBetweenInMinutes.Length)
		{
			MonoBehaviourSingleton<DataController>.Instance.IncrementGiftCounter();
		}
	}

	public int GetRandomDiamondsCount()
	{
		// The integer Random.Range excludes its upper bound, hence the +1; tier 0 gives 100 to 150
		// inclusive.
		int randDiamondsForGift = Random.Range(FreeGiftDiamondsMin, FreeGiftDiamondsMax + 1);
		return randDiamondsForGift;
	}

	void setTimeForGift()
	{
		// Uses local time, matching the DateTime.Now comparisons in Update.
		_dateTimeLastGift = System.DateTime.Now;
		MonoBehaviourSingleton<DataController>.Instance.SetFreeGiftTime(0, _dateTimeLastGift.Year);
		MonoBehaviourSingleton<DataController>.Instance.SetFreeGiftTime(1, _dateTimeLastGift.Month);
		MonoBehaviourSingleton<DataController>.Instance.SetFreeGiftTime(2, _dateTimeLastGift.Day);
		MonoBehaviourSingleton<DataController>.Instance.SetFreeGiftTime(3, _dateTimeLastGift.Hour);
		MonoBehaviourSingleton<DataController>.Instance.SetFreeGiftTime(4, _dateTimeLastGift.Minute);
		MonoBehaviourSingleton<DataController>.Instance.SetFreeGiftTime(5, _dateTimeLastGift.Second);
	}

	void ShowGiftPanel(GIFT giftType)
	{
		_giftType = giftType;
		_RewardFromGiftText.gameObject.SetActive(false);
		_ThankYouForWatching.gameObject.SetActive(false);
		_GiftButton.SetActive(true);
		_Gift.FadeIn(this, 0.4f);
		_Gift.SetActive(true);
		_BackBigButton.SetActive(false);

		// Alpha is forced back to 1 because Evt_OpenFreeGift fades this text out on the previous
		// opening.
		Color tempColor = _ThankYouForWatching.color;
		tempColor.a = 1;
		if (_giftType == GIFT.ad)
		{
			_ThankYouForWatching.gameObject.SetActive(true);
			_ThankYouForWatching.color = tempColor;
			_ThankYouForWatching.text = "Thank you!";
		}
		else if (_giftType == GIFT.challenge)
		{
			_ThankYouForWatching.gameObject.SetActive(true);
			_ThankYouForWatching.color = tempColor;
			// The integer Range excludes 4, so cases 0 to 3 cover every result.
			switch (Random.Range(0, 4))
			{
				case 0:
					_ThankYouForWatching.text = "Congratulations!";
					break;
				case 1:
					_ThankYouForWatching.text = "You made it!";
					break;
				case 2:
					_ThankYouForWatching.text = "Bravo!";
					break;
				case 3:
					_ThankYouForWatching.text = "Awesome!";
					break;
			}
		}
	}

	void HideGiftPanel()
	{
		_GiftGlowAndBlackBGElement.SetActive(false);
	}

	public void Evt_OpenFreeGift()
	{
		int giftDiamonds = 0;

		//free gift
		if (_giftType == GIFT.free)
		{
			// Only free gifts draw from the tier range and restart the timer. The draw happens
			// before IncreaseCounter, so it uses the current tier.
			giftDiamonds = Random.Range(FreeGiftDiamondsMin, FreeGiftDiamondsMax + 1);
			setTimeForGift();
		}
		else if (_giftType == GIFT.ad)
		{ //gift for watching ad 
			giftDiamonds = 30;
			_ThankYouForWatching.FadeOut(this, 0.5f);
		}
		else
		{ //gift for completing challenge
			giftDiamonds = 100;
			_ThankYouForWatching.FadeOut(this, 0.5f);

		}
		_RewardFromGiftText.text = giftDiamonds.ToString(); //set reward text to value from gift
		_Gift.GetComponent<Animator>().SetBool("clicked", true); //start opening animation for gift
		// The delay is the length of the layer-0 clip reported at this call, in the same frame the
		// "clicked" bool is set.
		StartCoroutine(ShowGotedDiamondsFromGift(_Gift.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.length));
		_GiftButton.SetActive(false);

		if (_giftType == GIFT.free)
		{
			// Ad and challenge gifts leave the counter alone, so they do not lengthen the next
			// free-gift wait.
			IncreaseCounter();
		}
		AnimateDiamonds(giftDiamonds);

		MonoBehaviourSingleton<AudioManager>.Instance.Evt_PlayWarmupBox();
	}



	void AnimateDiamonds(int _diamondsCount)
	{
		StartCoroutine(MonoBehaviourSingleton<DiamondController>.Instance.AnimateDiamondsInGiftPanel(_diamondsCount));
	}

	IEnumerator ShowGotedDiamondsFromGift(float timeDelay)
	{
		// With a 1 s clip, the flash and reward appear at 0.8 s, the gift fades at 1.1 s, and the
		// back button shows at 2.8 s.
		yield return new WaitForSeconds(timeDelay * 0.8f);
		MonoBehaviourSingleton<UI>.Instance.WhiteFlash();
		_GiftGlowAndBlackBGElement.SetActive(true);
		_RewardFromGiftText.gameObject.SetActive(true);

		yield return new WaitForSeconds(timeDelay * 0.3f);
		_Gift.FadeOut(this, 0.1f);
		yield return new WaitForSeconds((timeDelay * 0.7f) + 1f);
		_BackBigButton.SetActive(true);
	}



}
