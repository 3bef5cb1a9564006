/*
 * Lays a list of sprites end to end and scrolls them as a looping strip. Setting position divides
 * the value by the x scale and re-lays each valid sprite from x = 0. It then shifts the sprites by
 * position modulo the total width, wraps any that leave either end, and finally shifts them left
 * by offset times the width. Awake and inspector edits reset the strip to position 0.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SpriteCycle : MonoBehaviour {

    [Range(0, 1)]
    public float offset;

    public List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();


    private float totalWidth = 1;

    private float mPosition;
    public float position
    {
        get
        {
            return mPosition;
        }
        set
        {
            float scaleFactor = transform.localScale.x;

            mPosition = value;

            // Dividing by the scale makes the strip move the given distance in parent space; a
            // non-positive scale skips this.
            if (scaleFactor > 0)
                mPosition /= scaleFactor;

            Vector3 offsetPositionSpot = Vector3.zero;

            totalWidth = 0;

            for (int i = 0; i < spriteRenderers.Count; i++) {

                SpriteRenderer renderer = spriteRenderers[i];

                if (renderer && renderer.sprite)
                {
                    renderer.transform.localPosition = offsetPositionSpot;
                    offsetPositionSpot.x += renderer.sprite.bounds.size.x;
                    totalWidth += renderer.sprite.bounds.size.x;
                }
            }

            // Example: sprites 2 and 3 wide give totalWidth 5, and position 7 gives a shift of 2.
            float offsetPosition = mPosition % totalWidth;

            for (int i = 0; i < spriteRenderers.Count; i++) {

                SpriteRenderer renderer = spriteRenderers[i];

                if (renderer && renderer.sprite)
                {
                    Vector3 spritePosition = renderer.transform.localPosition +
                        Vector3.right * offsetPosition;

                    // A sprite lying wholly left of 0 moves to the right end, and one starting
                    // past totalWidth moves to the left end.
                    if (spritePosition.x <= -renderer.sprite.bounds.size.x)
                        spritePosition.x += totalWidth;
                    else if (spritePosition.x > totalWidth)
                        spritePosition.x -= totalWidth;

                    spritePosition.x -= offset * totalWidth;

                    renderer.transform.localPosition = spritePosition;
                }
            }
        }
    }

    void Awake()
    {
        position = 0;
    }

    void OnValidate()
    {
        position = 0;
    }


}
