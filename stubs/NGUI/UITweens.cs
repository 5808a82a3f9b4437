// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenColor, TweenPosition, TweenRotation,
// TweenScale, TweenWidth) and springs (SpringPosition, SpringPanel), not NGUI itself: each one
// advances in Update over its duration (after its delay) on the stand-in engine's frame time,
// reaches its end value, then disables itself and runs onFinished once.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the tweens. Play/PlayForward/PlayReverse enable it; Update moves the factor from 0 to
/// 1 (or back) in <see cref="duration"/> seconds after <see cref="delay"/>, and hands the eased
/// factor to <see cref="OnUpdate"/>, which subclasses override to set their value.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    /// <summary>The tween whose onFinished is running.</summary>
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    /// <summary>Seconds to wait after Play before moving.</summary>
    public float delay = 0f;
    /// <summary>Seconds from start to end value.</summary>
    public float duration = 1f;
    /// <summary>Whether the tween runs at real speed while Time.timeScale slows the game.</summary>
    public bool ignoreTimeScale = true;
    /// <summary>Lets several tweens on one object be told apart.</summary>
    public int tweenGroup = 0;
    /// <summary>Run once each time the tween reaches its end.</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted = false;
    float mDelayLeft = 0f;
    float mFactor = 0f;
    float mDirection = 1f;

    /// <summary>Factor change per second, signed by the direction.</summary>
    public float amountPerDelta
    {
        get
        {
            if (duration <= 0f) return 1000f * mDirection;
            return mDirection / duration;
        }
    }

    /// <summary>Where the tween is, 0 (start) to 1 (end).</summary>
    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    /// <summary>+1 when playing forward, -1 in reverse.</summary>
    public float direction
    {
        get { return mDirection; }
    }

    protected virtual void Start()
    {
        Update();
    }

    protected virtual void Update()
    {
        float fDelta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
            // The frame that starts the tween doesn't move it yet.
            fDelta = 0f;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= fDelta;
            if (mDelayLeft > 0f) return;
            fDelta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += amountPerDelta * fDelta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor += Mathf.Ceil(-mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mDirection = -mDirection;
            }
        }

        if (style == Style.Once && (duration <= 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (current != this)
            {
                UITweener before = current;
                current = this;
                try
                {
                    EventDelegate.Execute(onFinished);
                }
                finally
                {
                    current = before;
                }
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>Adds to onFinished unless it is there already.</summary>
    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void AddOnFinished(EventDelegate del)
    {
        EventDelegate.Add(onFinished, del);
    }

    /// <summary>Sets the value for a factor: eases it, then calls OnUpdate.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
                break;
            case Method.EaseOut:
                val = Mathf.Sin(0.5f * Mathf.PI * val);
                break;
            case Method.EaseInOut:
                val = val - Mathf.Sin(2f * Mathf.PI * val) / (2f * Mathf.PI);
                break;
        }
        OnUpdate(val, isFinished);
    }

    /// <summary>Plays from the current factor towards the end.</summary>
    public void PlayForward()
    {
        Play(true);
    }

    /// <summary>Plays from the current factor back towards the start.</summary>
    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>Plays in the given direction; the tween runs from the next frame.</summary>
    public virtual void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Puts the tween at the start of its current direction, delay included.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    /// <summary>Sets the tweened value for an eased factor (0 = from, 1 = to).</summary>
    protected virtual void OnUpdate(float factor, bool isFinished)
    {
    }
}

/// <summary>Tweens the alpha of the object's widget or panel.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;

    public float value
    {
        get
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            return mRect != null ? mRect.alpha : 1f;
        }
        set
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            if (mRect != null) mRect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}

/// <summary>Tweens the colour of the object's widget.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    UIWidget mWidget;

    public Color value
    {
        get
        {
            if (mWidget == null) mWidget = GetComponent<UIWidget>();
            return mWidget != null ? mWidget.color : Color.white;
        }
        set
        {
            if (mWidget == null) mWidget = GetComponent<UIWidget>();
            if (mWidget != null) mWidget.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }
}

/// <summary>Tweens the object's local (or world) position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace = false;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set
        {
            if (worldSpace) transform.position = value;
            else transform.localPosition = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }
}

/// <summary>Tweens the object's local rotation between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor),
            Mathf.Lerp(from.y, to.y, factor),
            Mathf.Lerp(from.z, to.z, factor)));
    }
}

/// <summary>Tweens the object's local scale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }
}

/// <summary>Tweens the width of the object's widget.</summary>
public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    UIWidget mWidget;

    public int value
    {
        get
        {
            if (mWidget == null) mWidget = GetComponent<UIWidget>();
            return mWidget != null ? mWidget.width : 0;
        }
        set
        {
            if (mWidget == null) mWidget = GetComponent<UIWidget>();
            if (mWidget != null) mWidget.width = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.RoundToInt(from * (1f - factor) + to * factor);
    }
}

/// <summary>
/// Moves the object towards <see cref="target"/> a fraction per frame (faster with a higher
/// strength); once there it snaps, disables itself and calls onFinished.
/// </summary>
public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    /// <summary>The spring whose onFinished is running.</summary>
    public static SpringPosition current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace = false;
    public bool ignoreTimeScale = false;
    public OnFinished onFinished;

    protected virtual void Update()
    {
        float fDelta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

        Vector3 vNow = worldSpace ? transform.position : transform.localPosition;
        Vector3 vNext = Vector3.Lerp(vNow, target, NGUITools.SpringFactor(strength, fDelta));
        bool bDone = (vNext - target).sqrMagnitude < 0.01f;
        if (bDone) vNext = target;
        if (worldSpace) transform.position = vNext;
        else transform.localPosition = vNext;

        if (bDone)
        {
            enabled = false;
            if (onFinished != null)
            {
                current = this;
                try
                {
                    onFinished();
                }
                finally
                {
                    current = null;
                }
            }
        }
    }

    /// <summary>Starts (or retargets) the object's spring.</summary>
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        if (!sp.enabled) sp.enabled = true;
        return sp;
    }
}

/// <summary>
/// Scrolls a panel to a position with a spring: the panel's object moves towards the target and
/// its clip offset moves the other way, as dragging the scroll view would.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    /// <summary>The spring whose onFinished is running.</summary>
    public static SpringPanel current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    protected virtual void Update()
    {
        Vector3 vNow = transform.localPosition;
        Vector3 vNext = Vector3.Lerp(vNow, target, NGUITools.SpringFactor(strength, Time.unscaledDeltaTime));
        bool bDone = (vNext - target).sqrMagnitude < 0.01f;
        if (bDone) vNext = target;

        UIScrollView vScroll = GetComponent<UIScrollView>();
        Vector3 vMove = vNext - vNow;
        if (vScroll != null) vScroll.MoveRelative(vMove);
        else
        {
            transform.localPosition = vNext;
            UIPanel vPanel = GetComponent<UIPanel>();
            if (vPanel != null) vPanel.clipOffset = vPanel.clipOffset - new Vector2(vMove.x, vMove.y);
        }

        if (bDone)
        {
            enabled = false;
            if (onFinished != null)
            {
                current = this;
                try
                {
                    onFinished();
                }
                finally
                {
                    current = null;
                }
            }
            if (vScroll != null && vScroll.onStoppedMoving != null) vScroll.onStoppedMoving();
        }
    }

    /// <summary>Starts (or retargets) the spring that scrolls the panel on <paramref name="go"/>.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
