/*
 * Shakes two configurable sets of objects in the XY plane: level-up shakes the small set with the
 * first duration and magnitude, while a skull appearing or the player dying shakes the big set
 * with the second. Start records rest positions once; each shake offsets objects from them and
 * restores them afterwards. Duration and magnitude are shared fields read every frame, so a new
 * event also retunes shakes already running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventCameraShake : MonoBehaviour
{
    [SerializeField]
    private float[] _DurationArray;
    [SerializeField]
    private float[] _MagnitudeArray;

    private float duration;
    private float magnitude;

    [SerializeField]
    private GameObject[] _MovableGOArraySmall;
    [SerializeField]
    private GameObject[] _MovableGOArrayBig;

    /// <summary>
    /// Any object passed to Shake must have an entry from Start, or the lookup throws; an object in
    /// both arrays keeps one entry.
    /// </summary>
    private readonly Dictionary<GameObject, Vector3> _restPositions = new Dictionary<GameObject, Vector3>();

    // Use this for initialization
    private void Start()
    {
        EventManager.LvlUpEvent += Evt_CameraShake;
        EventManager.WildSkullAppearedEvent += Evt_CameraShakeBig;
        EventManager.PlayerIsDeadEvent += Evt_CameraShakeBig;
        foreach (GameObject go in _MovableGOArraySmall) _restPositions[go] = go.transform.position;
        foreach (GameObject go in _MovableGOArrayBig) _restPositions[go] = go.transform.position;
    }

    private void OnDestroy()
    {
        EventManager.LvlUpEvent -= Evt_CameraShake;
        EventManager.WildSkullAppearedEvent -= Evt_CameraShakeBig;
        EventManager.PlayerIsDeadEvent -= Evt_CameraShakeBig;
    }
    private void Evt_CameraShake()
    {
        duration = _DurationArray[0];
        magnitude = _MagnitudeArray[0];
        StartCoroutine(Shake(_MovableGOArraySmall));
    }

    private void Evt_CameraShakeBig()
    {
        // Index 1 holds the big-shake settings, so both arrays need at least two entries.
        duration = _DurationArray[1];
        magnitude = _MagnitudeArray[1];
        StartCoroutine(Shake(_MovableGOArrayBig));
    }

    IEnumerator Shake(GameObject[] _shakableObjects)
    {
        float elapsed = 0.0f;
        // Rest positions are taken once at start and restored at the end, so a shake that begins
        // during another one still brings the objects back to where they rest.
        Vector3[] originalGOPos = new Vector3[_shakableObjects.Length];

        for (int i = 0; i < _shakableObjects.Length; i++)
        {
            originalGOPos[i] = _restPositions[_shakableObjects[i]];
        }

        // A duration of zero or less skips the loop and only restores rest positions.
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // Damper stays 1 for the first 75% of the shake, then falls linearly to 0; at 87.5%
            // complete, 4*0.875-3 = 0.5 gives 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            for (int i = 0; i < _shakableObjects.Length; i++)
            {
                _shakableObjects[i].transform.position = new Vector3(originalGOPos[i].x + x, originalGOPos[i].y + y, originalGOPos[i].z);
            }
            yield return null;
        }

        for (int a = 0; a < _shakableObjects.Length; a++)
        {
            _shakableObjects[a].transform.position = originalGOPos[a];
        }
    }
}
