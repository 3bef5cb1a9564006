using UnityEngine;

/// <summary>
/// Moves a bullet forward under external control; UpdateArtificial must be called each frame,
/// because the bullet has no Update of its own.
/// </summary>
public class BulletController : MonoBehaviour
{

	float _maxPulsingSpeed = 0; //how fast will change current scale (on max it will make only a single cycle)
	float _pulsingPower = 0; //how muuch up or down will scale change
	Vector3 _maxScale; //used for pulsing
	Vector3 _startScale; //used for pulsing
	Vector3 _targetScale; //used for pulsing
	float _scaleStep = 1; //size between start and end (when incoming bullet with 0 scale was coming to shoot, we don't need to increase its size that much, as when it was comming to shoot from maximum scale)

	float _sizeChange = 0;
	float _changeDirTimer = 0;
	float _maxChangeDirTimer = 0;
	int[] _changeDirAngle;
	int _changeDirCounter;
	int _changeDirSide = 1;

	float _speed = 0;
	float _accelerationPower = 0;
	bool _isOnScreen;

	public bool IsOnScreen
	{
		get
		{
			return _isOnScreen;
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// Resets the per-flight state for reuse without new parameters; speed, scales and angles are
	/// kept from the last Init.
	/// </summary>
	public void UpdateStart()
	{
		_changeDirTimer = _maxChangeDirTimer;
		_accelerationPower = 0;
		_isOnScreen = true;
		_changeDirSide = 1;
		_changeDirCounter = 0;
	}

	public void UpdateArtificial()
	{
		if (_isOnScreen)
		{
            if (_accelerationPower != 0)
			{
				// Acceleration is cumulative, so speed grows linearly over time and can pass zero
				// when the power is negative.
				_speed += Time.deltaTime * _accelerationPower;
			}

			transform.position += transform.forward * Time.deltaTime * _speed;

			if(_pulsingPower != 0 ) {
                // Multiplying by _scaleStep makes one half-cycle take about maxPulsingSpeed
                // seconds whatever the distance, e.g. a step of 2 at speed 1/0.5 moves 4 units per
                // second.
                transform.localScale = Vector3.MoveTowards(transform.localScale, _targetScale, Time.deltaTime * _maxPulsingSpeed * _scaleStep);

                //when we reach target we change our target and go in other direction
                if (Vector3.Distance(transform.localScale, _targetScale) < 0.01f)
                {
                    if (_targetScale == _maxScale)
                    {
                        _targetScale = _startScale;
                    }
                    else
                    {
                        _targetScale = _maxScale;
                    }
                }
            }

			if (_changeDirAngle != null && _maxChangeDirTimer != 0)
			{
				_changeDirTimer += Time.deltaTime;
				if (_changeDirTimer >= _maxChangeDirTimer)
				{
					// Turns alternate sides, so angles {30} zigzag at +30, -30 and so on, cycling
					// through the array.
					transform.Rotate(0, _changeDirSide * _changeDirAngle[_changeDirCounter], 0);
					_changeDirSide *= -1;
					_changeDirTimer = 0;
					_changeDirCounter++;
					if (_changeDirCounter == _changeDirAngle.Length)
					{
						_changeDirCounter = 0;
					}
				}

			}
		}
        

	}

	public void Init(float pulsingPower, float maxPulsingSpeed, float maxChangeDirTimer, int[] changeDirAngle, float speed, float accelerationPower )
	{
		_isOnScreen = true;
		if (changeDirAngle != null)
		{
			_changeDirAngle = changeDirAngle;
			_maxChangeDirTimer = maxChangeDirTimer;
			// The timer starts full, so the first turn happens on the first update.
			_changeDirTimer = maxChangeDirTimer;
		}
		else
		{
			_changeDirAngle = null;
			_maxChangeDirTimer = 0;
		}
		_speed = speed;
		_accelerationPower = accelerationPower;
		_pulsingPower = pulsingPower;
		if (_pulsingPower != 0)
		{
			// maxPulsingSpeed is taken as a duration and inverted; it must not be 0 when pulsing
			// is on.
			_maxPulsingSpeed = 1f / maxPulsingSpeed;
			_startScale = transform.localScale; //remember your starting size
			_maxScale = Vector3.one * _pulsingPower;
			_targetScale = _maxScale; //our first aim will be to increase our size
			_scaleStep = (_maxScale - _startScale).magnitude;
		}

		gameObject.SetActive(true);
	}

	public void SetIsOnScreenToFalse()
	{
		_isOnScreen = false;
	}

}
