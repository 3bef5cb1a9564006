/*
 * Handles the diamond currency: pickups spawned in the level, their flight to the on-screen
 * counter, and the stored total. A pool of ten pickups is reused round-robin and placed in a ring
 * around a center object at each start or level-up. Collected pickups fly along a curved path to
 * the counter's world position and then credit one or two diamonds. All counts go through
 * ChangeDiamondsCount, which reads and writes DataController and refreshes the text, and callers
 * broadcast the new total. A separate pool of forty larger diamonds plays the gift-panel
 * animation, stepping the counter text up as each one lands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiamondController : MonoBehaviourSingleton<DiamondController>
{
    [SerializeField]
    private GameObject _Center;
    [SerializeField]
    private GameObject _DiamondPrefab;
    [SerializeField]
    private RectTransform _PointForDiamonds;
    [SerializeField]
    private GameObject _DiamondImage;
    [SerializeField]
    private Text _DiamondCounterText;
    [SerializeField]
    private GameObject _DiamondGlow;
    [SerializeField]
    private GameObject _DiamondsParentFormGame;
    [SerializeField]
    private GameObject _DiamondsParentFormGift;
    [SerializeField]
    private RectTransform _StartPosForDiamondsInGiftPanel;

    /// <summary>
    /// Reusable level pickups; slots are hidden rather than destroyed.
    /// </summary>
    GameObject[] _diamonds = new GameObject[DIAMONDS_COUNT];
    /// <summary>
    /// Forty gift-panel diamonds, filled by InitializeDiamondsInGift.
    /// </summary>
    GameObject[] _diamondsInGift = new GameObject[40];
    const int DIAMONDS_COUNT = 10;
    private int _countOfDiamonds;
    /// <summary>
    /// Mirrors the stored amount after each ChangeDiamondsCount call.
    /// </summary>
    private int _diamondCounter;
    /// <summary>
    /// Round-robin cursor into _diamonds. It wraps at DIAMONDS_COUNT and is not reset between
    /// spawns.
    /// </summary>
    private int _nrOfCurrentDiamond;
    private bool _isDoubleDiamonds;
    /// <summary>
    /// Stops more than one counter-icon pulse from running at once.
    /// </summary>
    private bool _isCounterIconPulsing;
    private Vector3 _endPosition;
    float timeToTravel = 0.8f;
    private void Start() {
        // Converts the counter's screen position to a world point, using the negated camera z as
        // the distance from the camera. The flying diamonds aim for this point.
        _endPosition = Camera.main.ScreenToWorldPoint(new Vector3(_PointForDiamonds.transform.position.x, _PointForDiamonds.transform.position.y, -Camera.main.transform.position.z));
        _DiamondGlow.transform.position = _endPosition;
        // Places the glow slightly off the counter position in local space.
        _DiamondGlow.transform.localPosition += new Vector3(1f, 0, 8);
        for(int i = 0; i < DIAMONDS_COUNT; i++) {
            _diamonds[i] = Instantiate(_DiamondPrefab, transform.position, transform.rotation);
            _diamonds[i].SetActive(false);
            _diamonds[i].transform.SetParent(_DiamondsParentFormGame.transform);
        }
        EventManager.EndlessReadyToStartEvent += ActivateDiamonds;
        EventManager.LvlUpEvent += RespawnDiamonds;
        EventManager.DiamondsUsedEvent += DiamondsWasUsed;
        EventManager.DataWasInitializedEvent += Init;
        EventManager.PurchaseWasCompletedEvent += EventManager_PurchaseWasCompletedEvent;
        EventManager.WhileAfterPlayersDead_HideElementsEvent += RemoveDiamonds;
        InitializeDiamondsInGift();
        MonoBehaviourSingleton<EventManager>.Instance.ClassWasInitialized(this.name);
    }
    private void InitializeDiamondsInGift() {
        // Places the gift diamonds' parent at the gift start point, slightly lower on screen (y
        // times 0.97) and 200 units from the camera.
        _DiamondsParentFormGift.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(_StartPosForDiamondsInGiftPanel.transform.position.x, _StartPosForDiamondsInGiftPanel.transform.position.y * 0.97f, 200));
        for(int i = 0; i < _diamondsInGift.Length; i++) {
            _diamondsInGift[i] = Instantiate(_DiamondPrefab);
            _diamondsInGift[i].SetActive(false);
            _diamondsInGift[i].transform.localScale *= 1.5f;
            _diamondsInGift[i].transform.SetParent(_DiamondsParentFormGift.transform);
            // All gift diamonds start at their parent's origin and are reset there before each
            // run.
            _diamondsInGift[i].transform.localPosition = Vector3.zero;
        }
    }
    private void Init() {
        // Adding 0 loads the stored amount into the counter field and text without changing it.
        ChangeDiamondsCount(0);
        MonoBehaviourSingleton<EventManager>.Instance.DiamondsCountHasChanged(_diamondCounter);
    }
    void Update() {
        for(int i = 0; i < DIAMONDS_COUNT; i++) {
            if(_diamonds[i].activeSelf) {
                // Spins each visible pickup about an axis taken from its own up vector, at 100
                // degrees per second.
                _diamonds[i].transform.RotateAround(_diamonds[i].transform.position, transform.TransformDirection(_diamonds[i].transform.up), Time.deltaTime * 100);
            }
        }
    }
    private void EventManager_PurchaseWasCompletedEvent() {
        // A completed purchase adds 1000 diamonds and turns on doubling for pickups collected
        // afterwards.
        ChangeDiamondsCount(1000);
        ActivateDoubleDiamonds();
    }
    private void HideDiamonds() {
        for(int i = 0; i < DIAMONDS_COUNT; i++) {
            _diamonds[i].SetActive(false);
        }
    }
    private void RemoveDiamonds() {
        // Defers the reset through Invoke with zero delay instead of running it inside the event
        // call.
        Invoke("InvokeRemoveDiamonds", 0f);
    }
    private void InvokeRemoveDiamonds() {
        for(int i = 0; i < DIAMONDS_COUNT; i++) {
            // Restores each slot to the controller's transform. The next spawn applies its tilt
            // and ring rotation from this neutral pose.
            _diamonds[i].transform.position = transform.position;
            _diamonds[i].transform.rotation = transform.rotation;
            _diamonds[i].transform.localScale = transform.localScale;
            _diamonds[i].SetActive(false);
        }
        _countOfDiamonds = 0;
    }
    private void ActivateDiamondsForMode(int lvl) {
        // lvl is not used; the count comes from GameStateManager's level.
        ActivateDiamonds();
    }
    private void ActivateDiamonds() {
        int Lvl = MonoBehaviourSingleton<GameStateManager>.Instance.Lvl;
        if(Lvl <= 5) {
            // Integer Range gives 0 to Lvl+1, so level 3 spawns up to 4 diamonds. Above level 5
            // the cap is 6.
            _countOfDiamonds = UnityEngine.Random.Range(0, Lvl + 2);
        } else {
            _countOfDiamonds = UnityEngine.Random.Range(0, 7);
        }
        for(int i = 0; i < _countOfDiamonds; i++) {
            // A slot that is still visible is skipped but still uses up an iteration, so fewer
            // diamonds than rolled may appear.
            if(!_diamonds[_nrOfCurrentDiamond].activeSelf) {
                _diamonds[_nrOfCurrentDiamond].transform.position = transform.position;
                _diamonds[_nrOfCurrentDiamond].SetActive(true);
                _diamonds[_nrOfCurrentDiamond].transform.Rotate(new Vector3(-60, 0, 0));
                // Spaces diamonds evenly around the center with one gap, using integer degrees.
                // With 3 diamonds the angles are 90, 180 and 270.
                _diamonds[_nrOfCurrentDiamond].transform.RotateAround(_Center.transform.position, Vector3.forward, 360 * (i + 1) / (_countOfDiamonds + 1));
            }
            _nrOfCurrentDiamond++;
            if(_nrOfCurrentDiamond == DIAMONDS_COUNT) {
                _nrOfCurrentDiamond = 0;
            }
        }
    }
    public void DiamondCollected(GameObject collectedDiamond) {
        StartCoroutine(MoveDiamondToDiamondCounter(collectedDiamond, false));
    }
    private void RespawnDiamonds() {
        ActivateDiamonds();
    }
    public int GetDiamondCount() {
        return MonoBehaviourSingleton<DataController>.Instance.GetDiamondAmount();
    }
    private void ChangeDiamondsCount(int HowMuch) {
        // Reads the stored amount every time, so changes made elsewhere are kept. A negative
        // HowMuch subtracts, and nothing stops the total going below zero.
        _diamondCounter = MonoBehaviourSingleton<DataController>.Instance.GetDiamondAmount();
        _diamondCounter += HowMuch;
        MonoBehaviourSingleton<DataController>.Instance.SetDiamondAmount(_diamondCounter);
        _DiamondCounterText.text = _diamondCounter.ToString();
    }
    private void DiamondsWasUsed(int howMuch) {
        ChangeDiamondsCount(-howMuch);
        MonoBehaviourSingleton<EventManager>.Instance.DiamondsCountHasChanged(_diamondCounter);
    }
    public bool CheckIfPossibleAndPayAmount(int amount) {
        // With 50 stored, paying 30 leaves 20 and returns true. Asking for 60 changes nothing and
        // returns false.
        if(MonoBehaviourSingleton<DataController>.Instance.GetDiamondAmount() >= amount) {
            DiamondsWasUsed(amount);
            return true;
        }
        return false;
    }
    public void Add30Diamonds() {
        ChangeDiamondsCount(30);
    }
    public void ActivateDoubleDiamonds() {
        _isDoubleDiamonds = true;
    }
    public void DeactivateDoubleDiamonds() {
        _isDoubleDiamonds = false;
    }
    public void SetActiveGlowForDiamond( bool isActive){
        _DiamondGlow.SetActive(isActive);
    }
    public bool IsGlowForDiamondIsActive(){
        return _DiamondGlow.activeSelf;
    }
    public IEnumerator MoveDiamondToDiamondCounter(GameObject travelingDiamond, bool isGift, int countOfDiamonds = 0) {
        float timeStamp = Time.time;
        Vector3 _startPosition = travelingDiamond.transform.position;
        Vector3 _bending = Vector3.zero;
        // Turns the collider off during the flight so the pickup cannot be collected twice; it is
        // turned back on before the object is hidden.
        travelingDiamond.GetComponent<SphereCollider>().enabled = false;
        // Level pickups bow 40 units along their own down vector.
        _bending = -travelingDiamond.transform.up * 40;
        if(isGift) {
            float nX = UnityEngine.Random.Range(0, 2);
            float nY = UnityEngine.Random.Range(0, 2);
            float nZ = UnityEngine.Random.Range(0, 2);
            Vector3 plusMinus = new Vector3(nX, nY, nZ);
            // Gift diamonds each bend along a random mix of the x, y and z axes: each axis is 0 or
            // 1, scaled by 20 to 59.
            _bending = plusMinus * UnityEngine.Random.Range(20, 60);
        }
        Quaternion diamondQuat = travelingDiamond.transform.rotation;
        Vector3 currentPos = Vector3.zero;
        while(Time.time < timeStamp + timeToTravel){
            // The target is recalculated every step, so the diamond follows the counter even if
            // the camera moves.
            _endPosition = Camera.main.ScreenToWorldPoint(new Vector3(_PointForDiamonds.transform.position.x, _PointForDiamonds.transform.position.y, -Camera.main.transform.position.z));
            currentPos = Vector3.Lerp(_startPosition, _endPosition, (Time.time - timeStamp) / timeToTravel);
            // The sine term is zero at both ends and peaks at mid-flight. At t = 0.5 the full bend
            // offset is added, which gives the curved path.
            currentPos.x += _bending.x * Mathf.Sin( Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
            currentPos.y += _bending.y * Mathf.Sin( Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
            currentPos.z += _bending.z * Mathf.Sin( Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
            travelingDiamond.transform.rotation = Quaternion.Lerp( diamondQuat, Quaternion.identity, (Time.time - timeStamp) / timeToTravel );
            travelingDiamond.transform.position = currentPos;
            yield return new WaitForFixedUpdate();
        }
        // Snaps to the target, since the loop can end just short of it.
        travelingDiamond.transform.position = _endPosition;
        if(!isGift) {
            if(_isDoubleDiamonds) {
                // Only level pickups are credited here; gift diamonds are paid in bulk by
                // AnimateDiamondsInGiftPanel.
                ChangeDiamondsCount(2);
            } else {
                ChangeDiamondsCount(1);
            }
            MonoBehaviourSingleton<EventManager>.Instance.DiamondsCountHasChanged(_diamondCounter);
        }
        travelingDiamond.GetComponent<SphereCollider>().enabled = true;
        travelingDiamond.SetActive(false);
        MonoBehaviourSingleton<AudioManager>.Instance.Evt_DiamondsCountHasChangedEvent();
        if(isGift) {
            travelingDiamond.SetActive(false);
            // Shows the running total this gift diamond carries instead of the stored amount.
            _DiamondCounterText.text = countOfDiamonds.ToString();
        }
        if(!_isCounterIconPulsing){
            _isCounterIconPulsing = true;
            StartCoroutine(AnimateCollectedDiamond(_DiamondImage, 20));
        }
    }
    private IEnumerator AnimateCollectedDiamond(GameObject diamond, int speed = 20)
    {
        Vector3 distScale = Vector3.one;
        diamond.transform.localScale = distScale;
        // Vector3.one has magnitude √3, so the icon grows at 20 units per second until its scale
        // magnitude reaches 2√3, then shrinks back to 1.
        while (diamond.transform.localScale.magnitude < distScale.magnitude *2){
            diamond.transform.localScale = Vector3.MoveTowards(diamond.transform.localScale, distScale  * 2, Time.deltaTime * 20);
            yield return new WaitForFixedUpdate();
        }
        while (diamond.transform.localScale.magnitude > distScale.magnitude){
            diamond.transform.localScale = Vector3.MoveTowards(diamond.transform.localScale, distScale, Time.deltaTime * 20);
            yield return new WaitForFixedUpdate();
        }
        diamond.transform.localScale = Vector3.one;
        _isCounterIconPulsing = false;
    }
    public IEnumerator AnimateDiamondsInGiftPanel(int rngDiamonds) {
        yield return new WaitForSeconds(1f);
        // Base amount is read before any gift diamonds are credited.
        int countOfDiamonds = GetDiamondCount();
        for(int i = 0; i < _diamondsInGift.Length; i++) {
            _diamondsInGift[i].transform.localPosition = Vector3.zero;
            _diamondsInGift[i].transform.localRotation = Quaternion.identity;
            _diamondsInGift[i].SetActive(true);
            // Each diamond carries the base plus its share of the gift in integer steps. With base
            // 50 and 100 gifted, diamond 1 shows 52, diamond 20 shows 100 and diamond 40 shows
            // 150.
            StartCoroutine(MoveDiamondToDiamondCounter(_diamondsInGift[i], true, countOfDiamonds + ((rngDiamonds * ( i + 1)) / _diamondsInGift.Length)));
            yield return new WaitForFixedUpdate();
        }
        // The full gift is stored as soon as all flights have been started, before they finish;
        // the one-second wait covers the last flights before the total is broadcast.
        ChangeDiamondsCount(rngDiamonds);
        yield return new WaitForSeconds(1f);
        MonoBehaviourSingleton<EventManager>.Instance.DiamondsCountHasChanged(_diamondCounter);
        MonoBehaviourSingleton<EventManager>.Instance.ShowBackPanel();
    }
}
