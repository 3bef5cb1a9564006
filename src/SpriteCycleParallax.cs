/*
 * Drives a SpriteCycle as a parallax layer from a target, by default the main camera. The target's
 * x times factor.x scrolls the strip, and the target's y times factor.y sets this object's local
 * height.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteCycle))]
public class SpriteCycleParallax : MonoBehaviour {

    public Transform target;
    public Vector2 factor;

    private SpriteCycle spriteCycle;

    void Awake()
    {
        spriteCycle = GetComponent<SpriteCycle>();
    }

    void Start()
    {
        if (!target && Camera.main)
            target = Camera.main.transform;
    }

    void Update()
    {
        if (target && spriteCycle)
        {
            spriteCycle.position = target.position.x * factor.x;

            Vector3 targetPosition = transform.localPosition;
            targetPosition.y = target.position.y * factor.y;
            transform.localPosition = targetPosition;
        }
    }


}
