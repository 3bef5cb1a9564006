/*
 * A project asset, made from the ScriptableObject/Level entry of the Create menu, that holds the
 * same pattern tuning values as LvlDesigner. It also adds separate integer levels for the Avoid
 * red, Stay in white and Stay in green modes. Because it is a ScriptableObject, one saved asset
 * can be referenced by many objects at once, and all of them read the same values. Each property
 * reads or writes its serialized field directly, with no range checks or clamping.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/Level")]
public class ScriptableLvlDesign : ScriptableObject
{
    #region Spawner Mods 

    [Header("Spawner Mods :")]

    [SerializeField, Tooltip("Difficulty level of the bullets pattern, from 0 upward")]
    protected DifficultyLevel _DifficultyLevel;

    /// <summary>
    /// These three mode levels are plain ints, unlike _DifficultyLevel, which holds a
    /// DifficultyLevel enum value; no code in this class links them to that enum.
    /// </summary>
    [SerializeField, Tooltip("Difficulty level for Avoid red game mode")]
    protected int _avoidRedLevel;

    [SerializeField, Tooltip("Difficulty level for Stay in white game mode")]
    protected int _stayInWhiteLevel;

    [SerializeField, Tooltip("Difficulty level for Stay in green game mode")]
    protected int _stayInGreenLevel;

    [SerializeField, Tooltip("How fast the spawner (that shoots projectiles) is rotating around")]
    protected float _SpawnerSpeed;

    [SerializeField, Tooltip("Type of spawner rotation. 0 - none, 1 - rotate clockwise, 2 - rotate counterclockwise, 3 - aim at player, 4 - experimental")]
    protected RotationType spawnerRotation;


    #endregion

    #region Bullet Mods

    [Header("Bullet Mods :")]

    [SerializeField, Tooltip("How fast the bullet travels?")]
    protected float _BulletSpeed;

    [SerializeField, Tooltip("Starting size of the bullet")]
    protected float size;

    /// <summary>
    /// BulletsCount returns this array itself rather than a copy. Changing its elements changes the
    /// asset for every object using it, and in the Unity Editor changes made to an asset during
    /// Play mode remain after play stops.
    /// </summary>
    [SerializeField, Tooltip("How many bullets are shot per wave?")]
    protected int[] bulletsCount;

    #endregion

    #region Timing 

    [Header("Timing :")]

    [SerializeField, Tooltip("How long one wave continues?")]
    protected float _WaveTime;

    [SerializeField, Tooltip("Magic.")]
    protected int _PauseTimeRatio;

    #endregion

    #region Bullet Mutators

    [Header("Bullet Mutators :")]
    [SerializeField, Tooltip("How much time till getting to the desired size (assigned below)")]
    protected float pulsingSpeed;

    [SerializeField, Tooltip("Desired size after x time (assigned above)")]
    protected float pulsingPower;

    [SerializeField, Tooltip("How fast we change direction of bullet travel (magnitude assigned below)")]
    protected float changeDirSpeed;

    /// <summary>
    /// ChangeDirAngle likewise returns this array by reference, so element edits reach the shared
    /// asset.
    /// </summary>
    [SerializeField, Tooltip("What angle are we changing the bullet travel (after time assigned above)")]
    protected int[] changeDirAngle;

    [SerializeField, Tooltip("Is the bullet accelerating? How much?")]
    protected float _AccelerationPower;

    /// <summary>
    /// The initializer sets 1 only when the asset is first created; once saved, the stored value is
    /// loaded instead.
    /// </summary>
    [SerializeField, Tooltip("Magic.")]
    protected int _BulletsTimeRatio = 1;

    #endregion

    /// <summary>
    /// A setter changes the shared asset object, so a value written at run time is seen at once by
    /// every other holder of this asset.
    /// </summary>
    public DifficultyLevel DifficultyLevel 
    { 
        get { return _DifficultyLevel; }
        set { _DifficultyLevel = value; }
    }
    public int AvoidRedLevel
    {
        get { return _avoidRedLevel; } 
        set { _avoidRedLevel = value; }
    }
    public int StayInWhiteLevel
    {
        get { return _stayInWhiteLevel; }
        set { _stayInWhiteLevel = value; }
    }
    public int StayInGreenLevel
    {
        get { return _stayInGreenLevel; }
        set { _stayInGreenLevel = value; }
    }
    public float SpawnerSpeed
    {
        get { return _SpawnerSpeed; }
        set { _SpawnerSpeed = value; }
    }
    public RotationType SpawnerRotation
    {
        get { return spawnerRotation; }
        set { spawnerRotation = value; }
    }
    public float BulletSpeed
    {
        get { return _BulletSpeed; }
        set { _BulletSpeed = value; }
    }
    public float Size
    {
        get { return size; }
        set { size = value; }
    }
    public int[] BulletsCount
    {
        get { return bulletsCount; }
        set { bulletsCount = value; }
    }
    public float WaveTime
    {
        get { return _WaveTime; }
        set { _WaveTime = value; }
    }
    /// <summary>
    /// BulletsInWave is backed by _BulletsTimeRatio, not by a field named for bullets per wave.
    /// </summary>
    public int BulletsInWave 
    { 
        get { return _BulletsTimeRatio; }
        set { _BulletsTimeRatio = value; }
    }
    /// <summary>
    /// PauseInWave is backed by _PauseTimeRatio, shown in the Inspector under the Timing header.
    /// </summary>
    public int PauseInWave 
    { 
        get { return _PauseTimeRatio; }
        set { _PauseTimeRatio = value; }
    }
    public float PulsingSpeed
    {
        get { return pulsingSpeed; }
        set { pulsingSpeed = value; }
    }
    public float PulsingPower
    {
        get { return pulsingPower; }
        set { pulsingPower = value; }
    }
    public float ChangeDirSpeed
    {
        get { return changeDirSpeed; }
        set { changeDirSpeed = value; }
    }
    public int[] ChangeDirAngle
    {
        get { return changeDirAngle; }
        set { changeDirAngle = value; }
    }
    public float AccelerationPower
    {
        get { return _AccelerationPower; }
        set { _AccelerationPower = value; }
    }
}
