// Replacement for the LeanTween tween library, which no package registry serves: written from its
// callers. After the Updates of each frame every tween advances by Time.deltaTime (scaled).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeInOutBack
}

public class LTDescr
{
    internal float from, to, time, passed;
    internal LeanTweenType ease;
    internal Action<float> onUpdate;
    internal Action onComplete;

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    static List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>
    /// The gameObject argument is ignored here, so no tween can be cancelled by its object.
    /// LeanTween ties each tween to that object.
    /// </summary>
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr tween = new LTDescr { from = from, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Scale(gameObject.transform, to, time);
    }

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
    {
        return Scale(rectTransform, to, time);
    }

    // From the scale the transform has when the tween begins.
    static LTDescr Scale(Transform transform, Vector3 to, float time)
    {
        Vector3 from = transform.localScale;
        return value(transform.gameObject, 0f, 1f, time).setOnUpdate((float val) => { transform.localScale = from + (to - from) * val; });
    }

    internal static void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            tween.passed += Time.deltaTime;
            float ratio = tween.time > 0f ? Math.Min(tween.passed / tween.time, 1f) : 1f;
            tween.onUpdate?.Invoke(tween.from + (tween.to - tween.from) * Ease(tween.ease, ratio));
            if (ratio >= 1f)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    internal static void Clear()
    {
        tweens.Clear();
    }

    // The back in-out curve overshoots by 1.70158 × 1.525 at each end.
    static float Ease(LeanTweenType ease, float t)
    {
        if (ease == LeanTweenType.linear)
        {
            return t;
        }
        float s = 1.70158f * 1.525f;
        t *= 2f;
        if (t < 1f)
        {
            return 0.5f * (t * t * ((s + 1f) * t - s));
        }
        t -= 2f;
        return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
    }
}
