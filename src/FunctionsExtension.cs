/*
 * Animation and UI helpers for Unity objects, plus a few TimeSpan, list and panel utilities. Each
 * public Fade, Pulse and Blink extension only starts the matching coroutine on the MonoBehaviour
 * passed in, so the effect runs as that component's coroutine. Sprite fades are paced by Time.time
 * and end of frame, while Text, CanvasGroup and scale effects advance one step per
 * WaitForFixedUpdate. Two effects started on the same target run side by side, each writing the
 * same color, alpha or scale every step.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public static class FunctionsExtension
{
    #region Extensions

    public static void FadeOutSprite(this SpriteRenderer renderer, MonoBehaviour mono, float duration)
    {
        // The caller's MonoBehaviour owns the coroutine, so deactivating or destroying its
        // GameObject ends the fade part-way and leaves the sprite at its last alpha.
        mono.StartCoroutine(FadeOutSpriteCoroutine(renderer, duration));
    }

    public static void FadeInSprite(this SpriteRenderer renderer, MonoBehaviour mono, float duration)
    {
        mono.StartCoroutine(FadeInSpriteCoroutine(renderer, duration));
    }

    public static void FadeToSprite(this SpriteRenderer renderer, MonoBehaviour mono, float spriteAlpha, Sprite sprite, float duration)
    {
        mono.StartCoroutine(FadeToSpriteCoroutine(renderer, spriteAlpha, sprite, duration));
    }

    public static void FadeIn(this Text target, MonoBehaviour mono, float fadeInTime = 1f, float delay = 0)
    {
        mono.StartCoroutine(FadeIn_Transparency_Text(target, fadeInTime, delay));
    }

    public static void FadeOut(this Text target, MonoBehaviour mono, float fadeOutTime = 1f, float delay = 0)
    {
        mono.StartCoroutine(FadeOut_Transparency_Text(target, fadeOutTime, delay));
    }

    public static void FadeIn(this CanvasGroup target, MonoBehaviour mono, float fadeInTime = 0.15f, float delay = 0)
    {
        mono.StartCoroutine(FadeIn_Transparency_CanvasGroup(target, fadeInTime, delay));
    }

    public static void FadeOut(this CanvasGroup target, MonoBehaviour mono, float fadeOutTime = 0.15f, float delay = 0)
    {
        mono.StartCoroutine(FadeOut_Transparency_CanvasGroup(target, fadeOutTime, delay));
    }

    public static void FadeIn(this GameObject target, MonoBehaviour mono, float fadeInTime = 0.4f, float delay = 0)
    {
        mono.StartCoroutine(FadeIn_Scale_GameObject(target, fadeInTime, delay));
    }

    public static void FadeOut(this GameObject target, MonoBehaviour mono, float fadeOutTime = 0.4f, float delay = 0)
    {
        mono.StartCoroutine(FadeOut_Scale_GameObject(target, fadeOutTime, delay));
    }

    public static void FadeInToCurrentScale(this GameObject target, MonoBehaviour mono, float fadeInSpeed = 0.3f, float delay = 0)
    {
        mono.StartCoroutine(FadeIn_Scale_GameObject_To_Current(target, fadeInSpeed, delay));
    }

    /// <summary>
    /// These defaults are the ones that take effect, since the private coroutine is reached only
    /// through this wrapper.
    /// </summary>
    public static void PulseGameObject(this GameObject target, MonoBehaviour mono, int pulseCount = 2, float pulseSpeed = 0.05f, float pulsePower = 1.5f)
    {
        mono.StartCoroutine(Pulse_GameObject(target, pulseCount, pulseSpeed, pulsePower));
    }

    /// <summary>
    /// Only the Hours component, 0 to 23, is shown, so whole days are dropped: 1 day 2 h 3 min 4 s
    /// formats as "2:03:04".
    /// </summary>
    public static string StripMilliseconds(this System.TimeSpan time)
    {
        string durationFormat = string.Format("{0:D1}:{1:D2}:{2:D2}",
                                                time.Hours,
                                                time.Minutes,
                                                time.Seconds);
        return durationFormat;
    }

    /// <summary>
    /// Days and hours are both dropped: 1 h 5 min 7 s gives "05:07".
    /// </summary>
    public static string StripHoursAndMilliseconds(this System.TimeSpan time)
    {
        string durationFormat = string.Format("{0:D2}:{1:D2}",
                                                time.Minutes,
                                                time.Seconds);
        return durationFormat;
    }

    /// <summary>
    /// Calls the static two-parameter BlinkRed overload below, chosen by its parameter list, not
    /// this method itself.
    /// </summary>
    public static void BlinkRed(this SpriteRenderer renderer, MonoBehaviour mono, float duration)
    {
        mono.StartCoroutine(BlinkRed(renderer, duration));
    }

    /// <summary>
    /// Shuffles the list in place: each position n is swapped with a random index from n up to the
    /// last.
    /// </summary>
    public static void FisherYatesCardDeckShuffle<T>(this List<T> list)
    {
        var rand = new System.Random();
        var count = list.Count;

        for (var n = 0; n < count; n++)
        {
            // NextDouble is below 1, so k stays in [n, count-1]. For example, count 4, n 1 and a
            // draw of 0.9 give k = 1 + (int)2.7 = 3. Drawing n itself leaves that element in
            // place.
            var k = n + (int)(rand.NextDouble() * (count - n));
            var temp = list[k];
            list[k] = list[n];
            list[n] = temp;
        }
    }
    #endregion

    #region Effects
    /// <summary>
    /// A single generator shared by every RandomElement call.
    /// </summary>
    static System.Random rng = new System.Random();

	public static T RandomElement<T>(this IList<T> list)
	{
		// Random.Next(0) returns 0, so an empty list fails on the index with an out-of-range
		// exception.
		return list[rng.Next(list.Count)];
	}

	/// <summary>
	/// Instant counterpart of the CanvasGroup FadeOut: the panel becomes invisible, click-through,
	/// non-interactive and inactive in one step.
	/// </summary>
	public static void HidePanel(this CanvasGroup panel)
	{
		panel.alpha = 0.0f;
		panel.blocksRaycasts = false;
		panel.interactable = false;
		panel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Instant counterpart of the CanvasGroup FadeIn, setting all four states at once.
	/// </summary>
	public static void ShowPanel(this CanvasGroup panel)
	{
		panel.alpha = 1f;
		panel.blocksRaycasts = true;
		panel.interactable = true;
		panel.gameObject.SetActive (true);
	}
    /// <summary>
    /// Alpha falls linearly from 1 whatever the sprite's alpha was. For example, 0.25 s into a 1 s
    /// fade it is 0.75. Steps wait for end of frame, so pacing follows real frame times.
    /// </summary>
    public static IEnumerator FadeOutSpriteCoroutine(SpriteRenderer renderer, float duration)
    {
        float start = Time.time;
        while (Time.time <= start + duration)
        {
            Color color = renderer.color;
            color.a = 1 - Mathf.Clamp01((Time.time - start) / duration);
            renderer.color = color;
            yield return new WaitForEndOfFrame();
        }
        // The last frame inside the loop can leave alpha a little above 0, so the end value is
        // forced here.
        Color colorFinish = renderer.color;
        colorFinish.a = 0f;
        renderer.color = colorFinish;
    }

    public static IEnumerator FadeInSpriteCoroutine(SpriteRenderer renderer, float duration)
    {
        float start = Time.time;
        while (Time.time <= start + duration)
        {
            Color color = renderer.color;
            color.a = Mathf.Clamp01((Time.time - start) / duration);
            renderer.color = color;
            yield return new WaitForEndOfFrame();
        }

        // Same forced end value as the fade-out, here full opacity.
        Color colorFinish = renderer.color;
        colorFinish.a = 1f;
        renderer.color = colorFinish;
    }



    /// <summary>
    /// Cross-fades to a new sprite in two phases. Alpha falls from spriteAlpha at one unit per
    /// duration until it hits 0, the sprite is swapped, and alpha then rises from 0 at the same
    /// rate up to spriteAlpha. For example, spriteAlpha 0.6 with a duration of 1 s takes about 0.6
    /// s for each phase.
    /// </summary>
    public static IEnumerator FadeToSpriteCoroutine(SpriteRenderer renderer, float spriteAlpha, Sprite sprite, float duration)
    {
        float start = Time.time;
        while (Time.time <= start + duration)
        {
            Color color = renderer.color;
            color.a = spriteAlpha - Mathf.Clamp01((Time.time - start) / duration);
            renderer.color = color;
            // Reaching 0 ends the first phase early instead of waiting out the whole duration.
            if (color.a <= 0f)
            {
                color.a = 0;
                renderer.color = color;
                break;
            }

            yield return new WaitForEndOfFrame();
        }

        // The sprite is swapped while the renderer is fully transparent, so the change is not
        // visible.
        renderer.sprite = sprite;
        start = Time.time;
        while (Time.time <= start + duration)
        {
            Color color = renderer.color;
            // Abs(start - Time.time) is the time elapsed since the second phase began.
            color.a = Mathf.Clamp01(Mathf.Abs(start - Time.time) / duration);
            // Capping at spriteAlpha ends the fade-in as soon as the target alpha is reached.
            if (color.a >= spriteAlpha)
            {
                color.a = spriteAlpha;
                renderer.color = color;
                break;
            }
            renderer.color = color;
            yield return new WaitForEndOfFrame();
        }
    }


     static IEnumerator FadeIn_Transparency_Text(Text target, float fadeInTime = 1f, float delay = 0)
    {
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }

        // Starts from fully transparent regardless of the text's current alpha.
        Color c = target.color;
        c.a = 0;
        target.color = c;

        // The step count is fadeInTime times 100, and each step waits one fixed update, so the
        // real length depends on the fixed timestep rather than on fadeInTime in seconds; 1 s
        // gives 100 steps. Below 0.01 the count is 0 and alphaChange is infinite, but the loop is
        // skipped and the final lines snap to full alpha.
        int times = (int)(fadeInTime * 100);
        float alphaChange = 1f / times;

        for (int i = 0; i < times; i++)
        {
            yield return new WaitForFixedUpdate();
            // The last step, i = times-1, gives times × alphaChange, which reaches 1.
            c.a = (i + 1) * alphaChange;
            target.color = c;
        }

        c.a = 1;
        target.color = c;
    }

    static IEnumerator FadeOut_Transparency_Text(Text target, float fadeOutTime = 1f, float delay = 0)
    {
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }

        Color c = target.color;
        // Starts from fully opaque whatever the current alpha.
        c.a = 1;
        target.color = c;

        int times = (int)(fadeOutTime * 100);
        float alphaChange = 1f / times;

        for (int i = times; i > 0; i--)
        {
            yield return new WaitForFixedUpdate();
            c.a = (i - 1) * alphaChange;
            target.color = c;
        }

        c.a = 0;
        target.color = c;
    }

     static IEnumerator FadeOut_Transparency_CanvasGroup(CanvasGroup target, float fadeOutTime = 0.15f, float delay = 0)
    {
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }

        // Input is switched off before the fade begins, so the panel cannot be clicked while it
        // disappears.
        target.alpha = 1;
        target.interactable = false;
        target.blocksRaycasts = false;

        int times = (int)(fadeOutTime * 100);
        float alphaChange = 1f / times;

        for (int i = 0; i < times; i++)
        {
            yield return new WaitForFixedUpdate();
            target.alpha = 1 - ((i + 1) * alphaChange);
        }

        target.alpha = 0;
        // Deactivated only after alpha reaches 0, so ShowPanel or FadeIn must reactivate it.
        target.gameObject.SetActive(false);
    }

     static IEnumerator FadeIn_Transparency_CanvasGroup(CanvasGroup target, float fadeInTime = 0.15f, float delay = 0)
    {
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }

        target.alpha = 0;
        // Activated at alpha 0 so it appears only through the fade; interaction is enabled only
        // after the loop.
        target.gameObject.SetActive(true);

        int times = (int)(fadeInTime * 100);
        float alphaChange = 1f / times;

        for (int i = 0; i < times; i++)
        {
            yield return new WaitForFixedUpdate();
            target.alpha = (i + 1) * alphaChange;
        }

        target.interactable = true;
        target.blocksRaycasts = true;
        target.alpha = 1;
    }

     static IEnumerator FadeOut_Scale_GameObject(GameObject target, float fadeOutTime = 0.4f, float delay = 0)
    {
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }

        // The original scale is saved so the object can reappear at its own size; the shrink
        // itself always runs from Vector3.one down to 0.
        var currentScale = target.transform.localScale;
        target.transform.localScale = Vector3.one;
        int times = (int)(fadeOutTime * 100);
        float scaleChange = 1f / times;

        for (int i = 0; i < times; i++)
        {
            yield return new WaitForFixedUpdate();
            target.transform.localScale = Vector3.one * (1 - ((i + 1) * scaleChange));
        }

        target.SetActive(false);
        // Restored after SetActive(false), so the hidden object keeps its previous scale for the
        // next show.
        target.transform.localScale = currentScale;
    }

     static IEnumerator FadeIn_Scale_GameObject(GameObject target, float fadeInTime = 0.2f, float delay = 0)
    {
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }

        // Grows from almost nothing to Vector3.one, not to the object's earlier scale;
        // FadeInToCurrentScale keeps the earlier scale instead.
        target.transform.localScale = Vector3.one * 0.0001f;
        target.SetActive(true);

        int times = (int)(fadeInTime * 100);
        float scaleChange = 1f / times;

        for (int i = 0; i < times; i++)
        {
            yield return new WaitForFixedUpdate();
            target.transform.localScale = Vector3.one * ((i + 1) * scaleChange);
        }
    }

     static IEnumerator FadeIn_Scale_GameObject_To_Current(GameObject target, float fadeInSpeed = 0.3f, float delay = 0)
    {
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }

        var currentScale = target.transform.localScale;
        target.transform.localScale = Vector3.one * 0.0001f;
        target.SetActive(true);

        // Progress is compared by vector magnitude. MoveTowards moves fadeInSpeed units per fixed
        // step, so growing from near zero to (1,1,1), a distance of about 1.73, at 0.3 takes 6
        // steps.
        while (target.transform.localScale.magnitude < currentScale.magnitude)
        {
            yield return new WaitForFixedUpdate();
            target.transform.localScale = Vector3.MoveTowards(target.transform.localScale, currentScale, fadeInSpeed);
        }

    }

     /// <summary>
     /// Resets the scale to Vector3.one first, so any other scale the object had is lost.
     /// </summary>
     static IEnumerator Pulse_GameObject(GameObject target, int pulseCount = 5, float pulsingSpeed = 0.3f, float pulsingPower = 1.5f)
    {
        var currentScale = Vector3.one;
        target.transform.localScale = Vector3.one;

        for (int i = 0; i < pulseCount; i++)
        {
            // Each pulse grows to pulsingPower and shrinks back to 1, moving pulsingSpeed units of
            // vector length per fixed step. With 1.5 and 0.05, the distance of about 0.87 takes 18
            // steps each way. A pulsingPower of 1 or less skips both loops.
            while (target.transform.localScale.x < currentScale.x * pulsingPower)
            {
                yield return new WaitForFixedUpdate();
                target.transform.localScale = Vector3.MoveTowards(target.transform.localScale, currentScale * pulsingPower, pulsingSpeed);
            }
    

             while (target.transform.localScale.x > currentScale.x)
            {
                yield return new WaitForFixedUpdate();
                target.transform.localScale = Vector3.MoveTowards(target.transform.localScale, currentScale, pulsingSpeed);
            }
        }
    }
    #endregion

    #region Special

    public static IEnumerator BlinkRed(SpriteRenderer renderer, float duration)
    {
        // Ends on plain white, not on the color the sprite had before the blink.
        Color startColor = new Color(1, 1, 1);
        Color redColor = new Color(0.8f, 0f, 0);
        renderer.color = redColor;
        yield return new WaitForSeconds(duration);
        renderer.color = startColor;
    }
    #endregion
}
