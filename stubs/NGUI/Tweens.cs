// Stand-in for the NGUI widget kit's tweens: while enabled, a tween moves its value from `from` to `to`
// over `duration` seconds of scaled time, then disables itself.
using UnityEngine;

public enum PlayDirection
{
    Forward,
    Reverse
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float elapsed;

    public void PlayForward()
    {
        elapsed = 0;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        elapsed = 0;
        Sample(0);
    }

    protected void Update()
    {
        elapsed += Time.deltaTime;
        float factor = duration > 0 ? Mathf.Clamp(elapsed / duration, 0, 1) : 1;
        Sample(factor);
        if (factor >= 1)
            enabled = false;
    }

    protected abstract void Sample(float factor);
}

// Moves its own transform's localPosition.
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

// Its own alpha.
public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;
    public float value = 1;

    protected override void Sample(float factor) => value = from + (to - from) * factor;
}
