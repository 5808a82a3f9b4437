// Stand-in for NGUI's layout components (UIPanel, UIScrollView, UIDragScrollView, UIGrid,
// UITable, UIWrapContent, UIAnchor, UIRoot, UITextList), not NGUI itself: nothing is clipped or
// drawn; grids and tables place their children in order, the wrap content hands each row to
// onInitializeItem, and scroll views move their panel.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A clipping area holding widgets: keeps alpha, depth and the clip offset.</summary>
public class UIPanel : UIRect
{
    float mAlpha = 1f;
    int mDepth = 0;
    Vector2 mClipOffset = Vector2.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>Offset of the clip area; moves opposite to the panel when it scrolls.</summary>
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }
}

/// <summary>
/// A scrollable panel. MoveRelative moves the panel's object and shifts its clip offset back;
/// ResetPosition returns it to where it started. Drags reach it through UIDragScrollView
/// (Press/Drag), which raise onDragStarted, onDragFinished and onStoppedMoving.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;

    bool mHasStart = false;
    Vector3 mStartPosition;
    Vector2 mStartClipOffset;
    bool mPressed = false;

    /// <summary>The panel on the scroll view's object.</summary>
    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    /// <summary>Whether a drag is going on.</summary>
    public bool isDragging
    {
        get { return mPressed; }
    }

    protected virtual void Awake()
    {
        RememberStart();
    }

    void RememberStart()
    {
        if (mHasStart) return;
        mHasStart = true;
        mStartPosition = transform.localPosition;
        UIPanel p = panel;
        mStartClipOffset = p != null ? p.clipOffset : Vector2.zero;
    }

    /// <summary>Moves the content by the offset (the panel's object moves, its clip offset moves back).</summary>
    public virtual void MoveRelative(Vector3 relative)
    {
        RememberStart();
        transform.localPosition = transform.localPosition + relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
    }

    /// <summary>Moves the content to an absolute local position.</summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        MoveRelative(absolute - transform.localPosition);
    }

    /// <summary>Scrolls back to the start of the content.</summary>
    public void ResetPosition()
    {
        RememberStart();
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        MoveAbsolute(mStartPosition);
        UIPanel p = panel;
        if (p != null) p.clipOffset = mStartClipOffset;
    }

    /// <summary>Starts (true) or ends (false) a drag.</summary>
    public void Press(bool pressed)
    {
        if (pressed == mPressed) return;
        mPressed = pressed;
        if (pressed)
        {
            SpringPanel sp = GetComponent<SpringPanel>();
            if (sp != null) sp.enabled = false;
            if (onDragStarted != null) onDragStarted();
        }
        else
        {
            if (onDragFinished != null) onDragFinished();
            if (onStoppedMoving != null) onStoppedMoving();
        }
    }

    /// <summary>Drags the content by the given screen delta along the allowed axes.</summary>
    public void Drag(Vector2 delta)
    {
        Vector3 vMove = new Vector3(delta.x, delta.y, 0f);
        if (movement == Movement.Horizontal) vMove.y = 0f;
        else if (movement == Movement.Vertical) vMove.x = 0f;
        MoveRelative(vMove);
    }
}

/// <summary>Passes the drags of the object it sits on to the scroll view above it.</summary>
public class UIDragScrollView : MonoBehaviour
{
    UIScrollView mScroll;

    /// <summary>The scroll view the drags go to: set, or the nearest one up the hierarchy.</summary>
    public UIScrollView scrollView
    {
        get
        {
            if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
            return mScroll;
        }
        set { mScroll = value; }
    }

    public void OnPress(bool pressed)
    {
        UIScrollView sv = scrollView;
        if (sv != null && sv.enabled) sv.Press(pressed);
    }

    public void OnDrag(Vector2 delta)
    {
        UIScrollView sv = scrollView;
        if (sv != null && sv.enabled) sv.Drag(delta);
    }
}

/// <summary>
/// Places its children in cells of cellWidth by cellHeight, in order (by name unless sorting
/// says otherwise), maxPerLine per row or column. Reposition does it now; repositionNow does it
/// on the next Update.
/// </summary>
public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
        CellSnap,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public delegate void OnReposition();

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.Alphabetic;
    /// <summary>Cells per row (horizontal) or column (vertical); 0 for one line.</summary>
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>Whether inactive children are left out of the layout.</summary>
    public bool hideInactive = true;
    /// <summary>Set to have the grid repositioned on its next Update.</summary>
    public bool repositionNow = false;
    public OnReposition onReposition;

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>The children the grid lays out, in layout order.</summary>
    public List<Transform> GetChildList()
    {
        return ChildList(transform, hideInactive, (int)sorting);
    }

    /// <summary>The children of t (the active ones if hideInactive) in the order a Sorting value of either
    /// container gives (both list None, Alphabetic, Horizontal, Vertical, Custom).</summary>
    internal static List<Transform> ChildList(Transform t, bool hideInactive, int iSorting)
    {
        List<Transform> vList = new List<Transform>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf) vList.Add(child);
        }
        switch ((Sorting)iSorting)
        {
            case Sorting.Alphabetic:
                vList = vList.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList();
                break;
            case Sorting.Horizontal:
                vList = vList.OrderBy(c => c.localPosition.x).ToList();
                break;
            case Sorting.Vertical:
                vList = vList.OrderByDescending(c => c.localPosition.y).ToList();
                break;
        }
        return vList;
    }

    /// <summary>Makes the transform a child of the grid and lays the grid out again.</summary>
    public void AddChild(Transform trans)
    {
        AddChild(trans, true);
    }

    public void AddChild(Transform trans, bool sort)
    {
        if (trans == null) return;
        trans.parent = transform;
        Reposition();
    }

    /// <summary>Places the children in their cells now.</summary>
    public virtual void Reposition()
    {
        List<Transform> vList = GetChildList();
        int x = 0;
        int y = 0;
        for (int i = 0; i < vList.Count; i++)
        {
            Transform t = vList[i];
            float z = t.localPosition.z;
            if (arrangement == Arrangement.Vertical)
            {
                t.localPosition = new Vector3(cellWidth * y, -cellHeight * x, z);
            }
            else if (arrangement == Arrangement.Horizontal)
            {
                t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
            }
            else
            {
                continue;
            }
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        if (onReposition != null) onReposition();
    }
}

/// <summary>
/// Stacks its children (by name unless sorting says otherwise) in columns: each row as high as
/// its tallest widget plus padding. Reposition does it now; repositionNow on the next Update.
/// </summary>
public class UITable : UIWidgetContainer
{
    public enum Direction
    {
        Down,
        Up,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public delegate void OnReposition();

    /// <summary>Cells per row; 0 for a single column.</summary>
    public int columns = 0;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.Alphabetic;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    /// <summary>Set to have the table repositioned on its next Update.</summary>
    public bool repositionNow = false;
    public OnReposition onReposition;

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void LateUpdate()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>The children the table lays out, in layout order.</summary>
    public List<Transform> GetChildList()
    {
        return UIGrid.ChildList(transform, hideInactive, (int)sorting);
    }

    /// <summary>Places the children now.</summary>
    public void Reposition()
    {
        List<Transform> vList = GetChildList();
        int iColumns = columns > 0 ? columns : 1;
        float fSign = direction == Direction.Down ? -1f : 1f;
        float fY = 0f;
        for (int iRowStart = 0; iRowStart < vList.Count; iRowStart += iColumns)
        {
            float fX = 0f;
            float fRowHeight = 0f;
            for (int i = iRowStart; i < iRowStart + iColumns && i < vList.Count; i++)
            {
                Transform t = vList[i];
                UIWidget w = t.GetComponent<UIWidget>();
                float fW = w != null ? w.width : 0f;
                float fH = w != null ? w.height : 0f;
                t.localPosition = new Vector3(fX + padding.x, fSign * (fY + padding.y), t.localPosition.z);
                fX += fW + padding.x * 2f;
                if (fH > fRowHeight) fRowHeight = fH;
            }
            fY += fRowHeight + padding.y * 2f;
        }
        if (onReposition != null) onReposition();
    }
}

/// <summary>
/// Recycles a few row objects for a long list. Its children are laid out itemSize apart along
/// the scroll view's axis (downward for a vertical one) and each is handed to onInitializeItem
/// with its child index (wrapIndex) and its list index (realIndex: position / itemSize, so 0,
/// -1, -2... down a vertical list, 0, 1, 2... along a horizontal one).
/// </summary>
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    /// <summary>Distance between two rows.</summary>
    public int itemSize = 100;
    /// <summary>Whether rows outside the panel are deactivated (nothing is outside headless).</summary>
    public bool cullContent = true;
    /// <summary>Lowest and highest realIndex the list covers; equal for no limit.</summary>
    public int minIndex = 0;
    public int maxIndex = 0;
    /// <summary>Fills a row for its index.</summary>
    public OnInitializeItem onInitializeItem;

    List<Transform> mChildren = new List<Transform>();
    bool mHorizontal = true;

    protected virtual void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
    }

    void FindAxis()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (minIndex < 0 && maxIndex <= 0) mHorizontal = false;    // a negative index range runs downward
        else mHorizontal = sv == null || sv.movement != UIScrollView.Movement.Vertical;
    }

    void CollectChildren()
    {
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; i++) mChildren.Add(transform.GetChild(i));
    }

    /// <summary>Orders the rows by their place along the scroll axis, lays them out again and refills them.</summary>
    public void SortBasedOnScrollMovement()
    {
        FindAxis();
        CollectChildren();
        if (mHorizontal) mChildren = mChildren.OrderBy(c => c.localPosition.x).ToList();
        else mChildren = mChildren.OrderByDescending(c => c.localPosition.y).ToList();
        ResetChildPositions();
    }

    /// <summary>Orders the rows by name, lays them out again and refills them.</summary>
    public void SortAlphabetically()
    {
        FindAxis();
        CollectChildren();
        mChildren = mChildren.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList();
        ResetChildPositions();
    }

    void ResetChildPositions()
    {
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            float z = t.localPosition.z;
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, z) : new Vector3(0f, -i * itemSize, z);
            UpdateItem(t, i);
        }
    }

    /// <summary>Hands every row to onInitializeItem for the list index at its position.</summary>
    public void WrapContent()
    {
        if (mChildren.Count != transform.childCount)
        {
            SortBasedOnScrollMovement();
            return;
        }
        for (int i = 0; i < mChildren.Count; i++) UpdateItem(mChildren[i], i);
    }

    /// <summary>Calls onInitializeItem for one row.</summary>
    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem == null || item == null) return;
        float fPos = mHorizontal ? item.localPosition.x : item.localPosition.y;
        int realIndex = itemSize == 0 ? (mHorizontal ? index : -index) : Mathf.RoundToInt(fPos / itemSize);
        onInitializeItem(item.gameObject, index, realIndex);
    }
}

/// <summary>Keeps an object at a side of the screen; headless the screen has no sides, so it only keeps its settings.</summary>
public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Side side = Side.Center;
    public bool runOnlyOnce = true;
    public Vector2 relativeOffset = Vector2.zero;
    public Vector2 pixelOffset = Vector2.zero;
}

/// <summary>The root of the UI, which scales it to the screen; keeps its height settings.</summary>
public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        Flexible,
        Constrained,
        ConstrainedOnMobiles,
    }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    /// <summary>Height the UI is laid out for.</summary>
    public int activeHeight
    {
        get { return manualHeight; }
    }
}

/// <summary>
/// A scrolling text log: keeps the lines added (at most paragraphHistory) and shows them on the
/// object's UILabel, one per line.
/// </summary>
public class UITextList : MonoBehaviour
{
    public int paragraphHistory = 100;

    List<string> mParagraphs = new List<string>();

    /// <summary>The lines kept, oldest first.</summary>
    public List<string> paragraphs
    {
        get { return mParagraphs; }
    }

    public void Add(string text)
    {
        mParagraphs.Add(text ?? "");
        while (paragraphHistory > 0 && mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
        Show();
    }

    public void Clear()
    {
        mParagraphs.Clear();
        Show();
    }

    void Show()
    {
        UILabel lbl = GetComponent<UILabel>();
        if (lbl != null) lbl.text = string.Join("\n", mParagraphs.ToArray());
    }
}
