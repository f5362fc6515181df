// Stand-in for the LeanTween tween library (no registry serves it): moves and scales over the
// frames on scaled time, ends on the target exactly, then calls the completion.
using System;
using System.Collections;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeOutBounce
}

public class LTDescr
{
    internal Action onComplete;
    internal LeanTweenType ease;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }
}

public static class LeanTween
{
    public static LTDescr move(RectTransform rectTransform, Vector3 to, float time) =>
        Tween(rectTransform, rectTransform.anchoredPosition, value => rectTransform.anchoredPosition = value, to, time);

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Tween(gameObject, gameObject.transform.localScale, value => gameObject.transform.localScale = value, to, time);

    static LTDescr Tween(UnityEngine.Object target, Vector3 from, Action<Vector3> set, Vector3 to, float time)
    {
        LTDescr tween = new LTDescr();
        Engine.Run(target, Steps(tween, from, set, to, time));
        return tween;
    }

    static IEnumerator Steps(LTDescr tween, Vector3 from, Action<Vector3> set, Vector3 to, float time)
    {
        for (float passed = 0; passed < time; )
        {
            yield return null;
            passed += Time.deltaTime;
            float done = Math.Min(passed / time, 1);
            set(from + (to - from) * (tween.ease == LeanTweenType.easeOutBounce ? Bounce(done) : done));
        }
        set(to);
        tween.onComplete?.Invoke();
    }

    // Rises to the end, then bounces on it three times, each bounce smaller.
    static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d)
        {
            return n * t * t;
        }
        if (t < 2 / d)
        {
            return n * (t -= 1.5f / d) * t + .75f;
        }
        return t < 2.5f / d ? n * (t -= 2.25f / d) * t + .9375f : n * (t -= 2.625f / d) * t + .984375f;
    }
}
