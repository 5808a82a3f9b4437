// Stand-in for NGUI's input controls (UIWidgetContainer, UIButtonColor, UIButton, UIEventListener,
// UIToggle, UIInput, UIProgressBar, UISlider), not NGUI itself. There is no touch input: a tap is
// the OnClick/OnPress/OnDrag/... message sent to the tapped object (gameObject.SendMessage), and
// each control reacts to it as NGUI's would: buttons run onClick, toggles flip, listeners call
// their delegates.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of the controls that hold widgets.</summary>
public abstract class UIWidgetContainer : MonoBehaviour
{
}

/// <summary>Base of UIButton; colour tinting of the pressed state is not shown headless.</summary>
public class UIButtonColor : UIWidgetContainer
{
}

/// <summary>
/// A clickable button: OnClick (the tap message) runs the onClick delegates when the button is
/// enabled. The sprite names of its states are kept; the normal one is shown on the button's
/// own UISprite.
/// </summary>
public class UIButton : UIButtonColor
{
    /// <summary>The button whose onClick is running.</summary>
    public static UIButton current;

    /// <summary>What the button calls when tapped.</summary>
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Game addition: whether the button plays its tap tween (kept, nothing is shown headless).</summary>
    public bool mb_bTween = true;
    /// <summary>Game addition: whether the button's tween is allowed (kept, nothing is shown headless).</summary>
    public bool enableTween = true;

    bool mIsEnabled = true;
    string mNormalSprite;
    string mHoverSprite;
    string mPressedSprite;
    string mDisabledSprite;

    /// <summary>Whether taps reach onClick: the component must be enabled and the button not switched off.</summary>
    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set
        {
            mIsEnabled = value;
            ShowSprite(value ? mNormalSprite : mDisabledSprite);
        }
    }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            if (mIsEnabled) ShowSprite(value);
        }
    }

    public string hoverSprite
    {
        get { return mHoverSprite; }
        set { mHoverSprite = value; }
    }

    public string pressedSprite
    {
        get { return mPressedSprite; }
        set { mPressedSprite = value; }
    }

    public string disabledSprite
    {
        get { return mDisabledSprite; }
        set
        {
            mDisabledSprite = value;
            if (!mIsEnabled) ShowSprite(value);
        }
    }

    void ShowSprite(string sSprite)
    {
        if (string.IsNullOrEmpty(sSprite)) return;
        UISprite vSprite = GetComponent<UISprite>();
        if (vSprite != null) vSprite.spriteName = sSprite;
    }

    /// <summary>The tap message: runs onClick when the button is enabled.</summary>
    public virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }
}

/// <summary>
/// Per-object input delegates: UIEventListener.Get(go).onClick = handler. The delegates run
/// when the object receives the matching message (OnClick, OnPress(bool), OnDrag(Vector2), ...).
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);

    /// <summary>Any value the caller wants to keep with the listener.</summary>
    public object parameter;

    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public VoidDelegate onDragStart;
    public VectorDelegate onDrag;
    public VoidDelegate onDragOver;
    public VoidDelegate onDragOut;
    public VoidDelegate onDragEnd;
    public ObjectDelegate onDrop;

    public void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    public void OnClick() { if (onClick != null) onClick(gameObject); }
    public void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    public void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    public void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    public void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
    public void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    public void OnDragOver() { if (onDragOver != null) onDragOver(gameObject); }
    public void OnDragOut() { if (onDragOut != null) onDragOut(gameObject); }
    public void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }
    public void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }

    /// <summary>The object's listener, added on first use.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

/// <summary>
/// A checkbox or tab: keeps its value and runs onChange when it changes. Toggles that share a
/// non-zero group are exclusive: checking one unchecks the others, and unless optionCanBeNone
/// the checked one can't be unchecked directly. A tap (OnClick) flips the value.
/// </summary>
public class UIToggle : UIWidgetContainer
{
    /// <summary>Every enabled toggle, for the groups.</summary>
    public static List<UIToggle> list = new List<UIToggle>();
    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    /// <summary>Toggles with the same non-zero group are exclusive.</summary>
    public int group = 0;
    /// <summary>Value the toggle starts with.</summary>
    public bool startsActive = false;
    /// <summary>Whether a group may end up with no toggle checked.</summary>
    public bool optionCanBeNone = false;
    /// <summary>Called whenever the value changes.</summary>
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = false;
    bool mStarted = false;

    /// <summary>
    /// Checked state. Before Start it only sets the starting value; afterwards unchecking a
    /// grouped toggle is ignored unless optionCanBeNone.
    /// </summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    protected virtual void OnEnable()
    {
        if (!list.Contains(this)) list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }

    protected virtual void Start()
    {
        if (mStarted) return;
        mStarted = true;
        mIsActive = !startsActive;
        Set(startsActive);
    }

    /// <summary>The tap message: flips the value.</summary>
    public virtual void OnClick()
    {
        if (!enabled) return;
        if (!mStarted) Start();
        value = !value;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;

        if (state && group != 0)
        {
            // Uncheck the others of the group first.
            for (int i = 0; i < list.Count; i++)
            {
                UIToggle other = list[i];
                if (other != this && other != null && other.group == group && other.mIsActive)
                {
                    other.Set(false);
                }
            }
        }

        mIsActive = state;
        if (current == null)
        {
            UIToggle before = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = before;
            }
        }
    }
}

/// <summary>
/// A text input: keeps its value (what the player typed) and runs onChange when it changes;
/// Submit runs onSubmit.
/// </summary>
public class UIInput : MonoBehaviour
{
    /// <summary>The input whose delegates are running.</summary>
    public static UIInput current;
    /// <summary>The input that has the focus.</summary>
    public static UIInput selection;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";

    /// <summary>The label that shows the text (GUIClanNotJoinedCreate reads the slogan from it): when unset,
    /// the input's first child label.</summary>
    public UILabel label;

    /// <summary>The text; null is kept as "". The label shows it.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (v == mValue) return;
            mValue = v;
            if (label == null) label = GetComponentInChildren<UILabel>();
            if (label != null) label.text = v;
            Run(onChange);
        }
    }

    /// <summary>Whether the input has the focus.</summary>
    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value) selection = this;
            else if (selection == this) selection = null;
        }
    }

    /// <summary>Runs onSubmit, as pressing Enter would.</summary>
    public void Submit()
    {
        Run(onSubmit);
    }

    /// <summary>The submit message (Enter pressed while selected).</summary>
    public void OnSubmit()
    {
        Submit();
    }

    void Run(List<EventDelegate> vList)
    {
        if (current != null) return;
        current = this;
        try
        {
            EventDelegate.Execute(vList);
        }
        finally
        {
            current = null;
        }
    }
}

/// <summary>A progress bar: keeps its value (0 to 1, optionally in steps) and runs onChange when it changes.</summary>
public class UIProgressBar : UIWidgetContainer
{
    /// <summary>The bar whose onChange is running.</summary>
    public static UIProgressBar current;

    /// <summary>Number of steps the value snaps to; 0 or 1 for a smooth bar.</summary>
    public int numberOfSteps = 0;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            float before = this.value;
            mValue = v;
            if (before != this.value && current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }
}

/// <summary>A progress bar the player can drag; headless it only keeps its value.</summary>
public class UISlider : UIProgressBar
{
}
