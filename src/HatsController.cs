using UnityEngine;

/// <summary>
/// Owns three instances of the chosen hat: one in play, one on the animating skull, and a shop
/// preview on _SkullBone.
/// </summary>
public class HatsController : MonoBehaviourSingleton<HatsController>
{

	GameObject _skullHat;
	GameObject _animatingSkullHat;
	GameObject _skullShopHat;
	[SerializeField]
	GameObject _SkullBone;
	[SerializeField]
	GameObject _AnimatingSkullBone;
    

	[SerializeField]
	private string _HatsNamesString; //string which contains hats names, which are used to sort _HatsPrefabs
	[SerializeField]
	GameObject[] _HatsPrefabsDebug; //just to get hats which have already been made. Don't use it in game into purpose, only for sorting!

	[SerializeField]
	private string _HatsNamesStringDebug; //string which contains hats names, which are used to sort _HatsPrefabs
	[SerializeField]
	private HatsDesigner[] _Hats;

	private int _hatSelected;

	public int GetHatsCount()
	{
		return _Hats.Length;
	}

	public GameObject GetHatPrefab(int nr)
	{
		return _Hats[nr].HatPrefab;
	}
	public string GetHatName(int nr)
	{
		return _Hats[nr].HatName;
	}
	public HAT_RARITY GetHatRarity(int nr)
	{
		return _Hats[nr].HatRarity;
	}
	public string GetHatID(int nr)
	{
		return _Hats[nr].HatID;
	}
	public int GetCurrentHat()
	{
		return _hatSelected;
	}
	public HAT_SOUND GetHatSound(int nr)
	{
		return _Hats[nr].HatSound;
	}
	// Use this for initialization
	void Start()
	{
		EventManager.EndlessStartEvent += ShowHatInPlay;
		EventManager.PracticeReadyToStartEvent += ShowHatInPlay;
		EventManager.AvoidRedStartEvent += ShowHatInPlay;
		EventManager.StayInWhiteStartEvent += ShowHatInPlay;
		EventManager.StayInWhiteReadyToStartEvent += ShowHatInPlay;
		EventManager.ChallengeReadyToStartEvent += ShowHatInPlay;
		EventManager.WhileAfterPlayersDeadEvent += HideHatAfterDead;
		EventManager.PlayerWonChallengeEvent += HideHatAfterDead; //can't move bulletsController into game lvl, because we have levels like freeplay which don't use the BulletController but shows hat which has to be hiden after player wins
		EventManager.PlayerWonPracticeLevelEvent += HideHatAfterDead;
		EventManager.PlayerWonAvoidRedLevelEvent  += HideHatAfterDead;
		EventManager.PlayerWonStayInWhiteLevelEvent  += HideHatAfterDead;
		EventManager.PlayerWonStayInGreenLevelEvent  += HideHatAfterDead;
		EventManager.ShowShopPanelEvent += ShowHatInShop;
		EventManager.HideShopPanelEvent += HideHatAfterShopExit;
		EventManager.DataWasInitializedEvent += DataWasInitialize;
		EventManager.PurchaseWasCompletedEvent += EventManager_PurchaseWasCompletedEvent;
		EventManager.PlayerWonAllPracticeLvlsEvent += EventManager_PlayerWonAllPracticeLvlsEvent;
		EventManager.PlayerWonAllAvoidRedLvlsEvent += EventManager_PlayerWonAllAvoidRedLvlsEvent;
		EventManager.PlayerWonAllStayInWhiteLvlsEvent += EventManager_PlayerWonAllStayInWhiteLvlsEvent;
		EventManager.PlayerWonAllStayInGreenLvlsEvent += EventManager_PlayerWonAllStayInGreenLvlsEvent;
		EventManager.PlayerIsBoostedEvent += ShowHatInPlay;
		EventManager.ShowCurtainPanelEvent += ShowCurtainPanelEvent;
        
		MonoBehaviourSingleton<EventManager>.Instance.ClassWasInitialized(gameObject.name);
	}

	void EventManager_PlayerWonAllPracticeLvlsEvent()
	{
		// Index 1 and indices 2 to 5 are fixed reward slots, so the hat order must keep them in
		// place.
		ChangeHat(GameStateManager.PRACTICE_HAT, true);
	}
	void EventManager_PlayerWonAllAvoidRedLvlsEvent()
	{
		ChangeHat(GameStateManager.AVOID_RED_HAT, true);
	}
	void EventManager_PlayerWonAllStayInWhiteLvlsEvent()
	{
		ChangeHat(GameStateManager.STAY_IN_WHITE_HAT, true);
	}
	void EventManager_PlayerWonAllStayInGreenLvlsEvent()
	{
		ChangeHat(GameStateManager.STAY_IN_GREEN_HAT, true);
	}

	void EventManager_PurchaseWasCompletedEvent ()
	{
		ChangeHat(1, true);
	}

	void DataWasInitialize()
	{
		ChangeHat(MonoBehaviourSingleton<DataController>.Instance.GetCurrentHat(), true);
		//delete hat in shop opportunity
		if (_skullShopHat != null)
		{
			_skullShopHat.SetActive(false);
		}
	}

	public void ShowHatInPlay()
	{ //used for endless etc.
		if (_skullHat != null)
		{
			_skullHat.SetActive(true);
		}
	}
	void ShowHatInPlay(int lvl)
	{ //used by bullets controllers
		if (_skullHat != null)
		{
			_skullHat.SetActive(true);
		}
	}
	public void HideHatAfterDead()
	{
		if (_skullHat != null)
		{
			_skullHat.SetActive(false);
		}
	}
	void ShowHatInShop(bool Boost, bool NextHat)
	{
		if (_skullShopHat != null)
		{
			_skullShopHat.SetActive(true);
		}
	}

	void HideHatAfterShopExit(bool goToCurtainPanelorGoBack)
	{
		if (_skullShopHat != null && goToCurtainPanelorGoBack == false)
		{
			_skullShopHat.SetActive(false);
		}
	}
	void ShowCurtainPanelEvent(){
		if (_skullShopHat != null)
		{
			// Restores the preview to the worn hat without touching the in-game copy.
			ChangeHat(MonoBehaviourSingleton<DataController>.Instance.GetCurrentHat(), false);
		}
	}

	/// <summary>
	/// Index 0 means no hat; negative indices are not rejected. With the flag set, the worn,
	/// animating and preview copies are rebuilt and the choice is saved.
	/// </summary>
	public void ChangeHat(int hatChosen, bool changeAlsoInGameHat = false)
	{
		if (hatChosen < GetHatsCount())
		{ //just in case someone put too big number for hat choose
			if (hatChosen == 0)
			{ //if it's without hat, then destroy the hats in game and in shop
				if (changeAlsoInGameHat)
				{
					if (_skullHat != null)
					{
						GameObject.Destroy(_skullHat);
					}
					if (_animatingSkullHat != null)
						GameObject.Destroy(_animatingSkullHat);
					_hatSelected = 0;
					MonoBehaviourSingleton<DataController>.Instance.SetCurrentHat(0);
					MonoBehaviourSingleton<DiamondController>.Instance.DeactivateDoubleDiamonds();
				}
				else if (_skullShopHat != null)
					GameObject.Destroy(_skullShopHat);
			}

			else
			{
				//destroy hat in shop
				if (_skullShopHat != null)
					GameObject.Destroy(_skullShopHat);
				//make hat in shop
				_skullShopHat = Instantiate(_Hats[hatChosen].HatPrefab, _SkullBone.transform.position, _SkullBone.transform.rotation);
				//check if player owns this hat, if not then remove materials which came with it and give sem dark color
				if (MonoBehaviourSingleton<DataController>.Instance.GetGotedHatFromTable(hatChosen) == false && hatChosen != 1)
				{ //because gold hat is always available. 
					ShopController.instance.GiveUnavailableHatMaterials(_skullShopHat.GetComponent<Renderer>());
					ShopController.instance.GiveUnavailableSkullMaterials();
				}
				else
				{
					ShopController.instance.GiveAvailableSkullMaterials();
					ShopController.instance.GiveAvailableHatMaterials(hatChosen);
				}
			

				_skullShopHat.transform.SetParent(_SkullBone.transform); //set parent to skull so when skull will rotate, hat too
				_skullShopHat.transform.localScale = Vector3.one;

				if (changeAlsoInGameHat)
				{
					//destroy current in game hat
					if (_skullHat != null)
						GameObject.Destroy(_skullHat);
					_skullHat = Instantiate(_Hats[hatChosen].HatPrefab, _SkullBone.transform.position, _SkullBone.transform.rotation);
					_skullHat.transform.SetParent(_SkullBone.transform); //set parent to skull so when skull will rotate, hat too
					_skullHat.transform.localScale = Vector3.one;

					if (_animatingSkullHat != null)
						GameObject.Destroy(_animatingSkullHat);
					_animatingSkullHat = Instantiate(_Hats[hatChosen].HatPrefab, _AnimatingSkullBone.transform.position, _AnimatingSkullBone.transform.rotation);
					_animatingSkullHat.transform.SetParent(_AnimatingSkullBone.transform); //set parent to skull so when skull will rotate, hat too
					_animatingSkullHat.transform.localScale = Vector3.one;

					_hatSelected = hatChosen;
					MonoBehaviourSingleton<DataController>.Instance.SetCurrentHat(hatChosen);
					// Wearing hat 1 turns double diamonds on, and any other hat turns them off.
					if (hatChosen == 1)
					{
						MonoBehaviourSingleton<DiamondController>.Instance.ActivateDoubleDiamonds();
					}
					else
					{
						MonoBehaviourSingleton<DiamondController>.Instance.DeactivateDoubleDiamonds();
					}
					// The in-game hat starts hidden and is shown by the play-start events.
					_skullHat.SetActive(false);
				}
			}
		}
	}

	void InitializeHats()
	{
		CreateHatsTable();
		SortHats();
		SetNamesForHatsFromString();
		MakeIdForHats();
		ChangeHatsNames();
		SetRarity();
	}

	void CreateHatsTable()
	{
	}

	/// <summary>
	/// Expects names that start with and are separated by single spaces, with a trailing space;
	/// each name between spaces fills the next slot, so " a b " gives slots 0 and 1.
	/// </summary>
	void SortHats()
	{
		bool found = false;
		int lastSpaceIndex = 0;
		int _currentHatprefabCounter = 0;
		string hatNameString = " ";
		for (int i = 0; i < _HatsNamesStringDebug.Length; i++)
		{
			if (_HatsNamesStringDebug[i] == ' ')
			{ //two " " in sequence means that the string is over, and the next index will be '\0'
				hatNameString = _HatsNamesStringDebug.Substring(lastSpaceIndex + 1, i - (lastSpaceIndex + 1));
				for (int j = 0; j < _HatsPrefabsDebug.Length; j++)
				{
					if (hatNameString == _HatsPrefabsDebug[j].name)
					{
						_Hats[_currentHatprefabCounter].HatPrefab = _HatsPrefabsDebug[j];
						found = true;
						break;
					}
				}
				// found is never reset, so after the first match this branch never runs.
				if (!found)
				{
					found = true;
				}

				lastSpaceIndex = i;
				_currentHatprefabCounter++;
			}
		}
	}

	void SetNamesForHatsFromString()
	{
		int lastSpaceIndex = 0;
		int _currentHatprefabCounter = 0;
		for (int i = 0; i < _HatsNamesString.Length; i++)
		{
			if (_HatsNamesString[i] == ' ')
			{
				_Hats[_currentHatprefabCounter].HatName = _HatsNamesString.Substring(lastSpaceIndex + 1, i - (lastSpaceIndex + 1));
				lastSpaceIndex = i;
				_currentHatprefabCounter++;
			}
		}
	}


	void MakeIdForHats()
	{
		for (int i = 0; i < _Hats.Length; i++)
		{
			// The ID is taken before underscores are replaced, so it keeps them, e.g. "Top_Hat"
			// becomes "top_hat".
			_Hats[i].HatID = _Hats[i].HatName.ToLower();
		}
	}

	void ChangeHatsNames()
	{
		string hatNameString = " ";
		for (int i = 0; i < _Hats.Length; i++)
		{
			for (int j = 0; j < _Hats[i].HatName.Length; j++)
			{
				if (_Hats[i].HatName[j] == '_')
				{
					// Replaces each underscore with a space; the length is unchanged, so the scan
					// stays valid.
					hatNameString = _Hats[i].HatName.Substring(0, j) + " " + _Hats[i].HatName.Substring(j + 1, _Hats[i].HatName.Length - j - 1);
					_Hats[i].HatName = hatNameString;
				}
			}
		}
	}

	void SetRarity()
	{
		//GOLD because it's only one gold one, rest is on/off with coins
		_Hats[1].HatRarity = HAT_RARITY.EPIC;
		// Slots 28 to 43 are rare and 44 onward uncommon; lower slots keep their Inspector rarity.
		for (int i = 28; i < _Hats.Length; i++)
		{
			if (i < 44)
			{
				_Hats[i].HatRarity = HAT_RARITY.RARE;
			}
			else
			{
				_Hats[i].HatRarity = HAT_RARITY.UNCOMMON;
			}
		}
	}

	public void Evt_Debug_ChangeHatToNext()
	{
		Destroy(_skullHat);
		_hatSelected = _hatSelected + 1;
		// Wraps to 1, skipping the no-hat slot.
		if (_hatSelected > GetHatsCount() - 1)
		{
			_hatSelected = 1;
		}
		_skullHat = Instantiate(_Hats[_hatSelected].HatPrefab, _SkullBone.transform.position, _SkullBone.transform.rotation);
		_skullHat.transform.SetParent(_SkullBone.transform); //set parent to skull so when skull will rotate, hat too
		_skullHat.transform.localScale = Vector3.one;

	}
}

[System.Serializable]
public class HatsDesigner
{
	[Tooltip("What's the hat model?")]
	[SerializeField]
	protected GameObject _HatPrefab;
	[SerializeField]
	protected HAT_RARITY _hatrarity;
	[SerializeField]
	protected string _hatName = string.Empty;
	[SerializeField]
	protected string _hatPrice = string.Empty;
	[SerializeField]
	protected string _hatID = string.Empty;

	[Tooltip("Number of the sound the 'hat' makes when player dies")]
	[SerializeField]
	protected HAT_SOUND _hatSound = HAT_SOUND.OPERA;

	////////////////////////////////////   PREFAB  /////////////////////////////////
	public GameObject HatPrefab
	{
		get
		{
			return _HatPrefab;
		}
		set
		{
			_HatPrefab = value;
		}
	}
	////////////////////////////////////   NAME  /////////////////////////////////
	public string HatName
	{
		get
		{
			return _hatName;
		}
		set
		{
			_hatName = value;
		}
	}
	////////////////////////////////////   PRICE  /////////////////////////////////
	public string HatPrice
	{
		get
		{
			return _hatPrice;
		}
		set
		{
			_hatPrice = value;
		}
	}
	////////////////////////////////////   RARITY  /////////////////////////////////
	public HAT_RARITY HatRarity //_hatRarity - common, uncommon, etc - needed for sound effects in shop buying process (and maybe for something diff)
	{
		get
		{
			return _hatrarity;
		}
		set
		{
			_hatrarity = value;
		}
	}
	////////////////////////////////////   HAT ID  /////////////////////////////////
	public string HatID
	{
		get
		{
			return _hatID;
		}
		set
		{
			_hatID = value;
		}
	}

	////////////////////////////////////   HAT SOUND  /////////////////////////////////
	public HAT_SOUND HatSound
	{
		get
		{
			return _hatSound;
		}
		set
		{
			_hatSound = value;
		}
	}

}
