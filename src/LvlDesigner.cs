/*
 * Holds the tuning values for one bullet pattern: spawner rotation mode and speed, bullet speed
 * and starting size, per-wave bullet counts, wave timing, and mutators for pulsing, turning and
 * acceleration. The [System.Serializable] attribute lets Unity store an instance of this plain
 * class inside whatever component or asset declares a field of its type, and show it in the
 * Inspector grouped under the Header labels. Each property reads or writes its backing field
 * directly, with no checks, so any range rule must be kept by the code that fills or reads these
 * values.
 */
using UnityEngine;

[System.Serializable]
public class LvlDesigner
{
    #region Spawner Mods 

    [Header("Spawner Mods :")]

    [SerializeField, Tooltip("Difficulty level of the bullets pattern, from 0 upward")]
    protected DifficultyLevel _DifficultyLevel;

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
    /// Arrays are reference types, so BulletsCount hands out this same array, and changing its
    /// elements through the property changes the stored values.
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
    /// Also handed out by reference through ChangeDirAngle, so edits to its elements reach this
    /// instance's data.
    /// </summary>
    [SerializeField, Tooltip("What angle are we changing the bullet travel (after time assigned above)")]
    protected int[] changeDirAngle;

    [SerializeField, Tooltip("Is the bullet accelerating? How much?")]
    protected float _AccelerationPower;

    /// <summary>
    /// The initializer gives 1 to a newly created instance; a value Unity has already serialized
    /// for this field replaces it on load.
    /// </summary>
    [SerializeField, Tooltip("Magic.")]
    protected int _BulletsTimeRatio = 1;

    #endregion

    /// <summary>
    /// Each property below reads or writes exactly one serialized field, and a setter changes only
    /// this instance.
    /// </summary>
    public DifficultyLevel DifficultyLevel 
    { 
        get { return _DifficultyLevel; }
        set { _DifficultyLevel = value; }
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
    /// The name differs from its field: BulletsInWave reads and writes _BulletsTimeRatio.
    /// </summary>
    public int BulletsInWave 
    { 
        get { return _BulletsTimeRatio; }
        set { _BulletsTimeRatio = value; }
    }
    /// <summary>
    /// Likewise PauseInWave reads and writes _PauseTimeRatio, which appears in the Inspector under
    /// the Timing header.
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
