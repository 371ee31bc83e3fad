// Replacement for the tween plug-in that the scripts use (TweenPosition, TweenRotation,
// TweenScale), which can't be had here: each moves one value of its object's transform from
// `from` to `to` over `duration` seconds of game time, then raises onFinished once.
using UnityEngine;
using UnityEngine.Events;

public abstract class TweenBase : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1;
    public UnityEvent onFinished = new UnityEvent();
    float elapsed;
    bool playing;

    protected abstract void Apply(Vector3 value);

    public void ResetToBeginning()
    {
        elapsed = 0;
        Apply(from);
    }

    public void PlayForward() => playing = true;

    void Update()
    {
        if (!playing)
            return;
        elapsed += Time.deltaTime;
        Apply(Vector3.Lerp(from, to, elapsed < duration ? elapsed / duration : 1));
        if (elapsed < duration)
            return;
        playing = false;
        onFinished.Invoke();
    }
}

public class TweenPosition : TweenBase
{
    protected override void Apply(Vector3 value) => transform.localPosition = value;
}

public class TweenRotation : TweenBase
{
    protected override void Apply(Vector3 value) => transform.localEulerAngles = value;
}

public class TweenScale : TweenBase
{
    protected override void Apply(Vector3 value) => transform.localScale = value;
}
