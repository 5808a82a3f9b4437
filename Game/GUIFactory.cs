/*
 * Places NGUI screens under a fixed set of scene anchors and manages their pooled lifetime. Init
 * must run first: it looks up the anchor objects in the scene once and stores them in static
 * fields of the nested GUIAnchors class, which every other member reads. AllocGUI takes an
 * instance from the prefab pool, or reuses the one the caller already holds, then chooses an
 * anchor from the prefab name and reparents the instance there. DeallocGUI returns an instance to
 * the pool and DestroyGUI destroys it; both clear the caller's reference. The scale properties
 * write a shared scale into the anchors' transforms.
 */
using UnityEngine;

public class GUIFactory
{
    /// <summary>
    /// Anchor slots a screen can be placed under. GetAnchorTransform maps every value to its own
    /// anchor, while ChangeGrid handles all of them except AT_CENTER and AT_NOTIFICATION.
    /// </summary>
    public enum AnchorType
    {
        AT_TUTORIAL,
        AT_TOPLEFT,
        AT_TOP,
        AT_TOPRIGHT,
        AT_LEFT,
        AT_CENTER,
        AT_RIGHT,
        AT_BOTTOMLEFT,
        AT_BOTTOM,
        AT_BOTTOMRIGHT,
        AT_FULLSCREEN,
        AT_NOTIFICATION,
    }

    private static GUIFactory instance;
    /// <summary>
    /// Created on first read. The factory's only instance state is mb_vCoverScreenScale; the
    /// anchors themselves live in GUIAnchors statics.
    /// </summary>
    public static GUIFactory Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GUIFactory();
            }
            return instance;
        }
    }

    /// <summary>
    /// Must run after the anchor objects exist in the scene and before any allocation or scale
    /// change. Those members dereference the anchor fields directly.
    /// </summary>
    public void Init()
    {
        GUIAnchors.InitGUIAnchors();
    }

    /// <summary>
    /// Performs the same allocation as AllocGUI but skips _initGrid, so the instance keeps whatever
    /// parent and active state the pool gives it. An instance already held in vGUI is reused in
    /// place through Reuse. If the pool returns nothing, or the object has no T component, vGUI
    /// stays null.
    /// </summary>
    public void AllocGUIEx<T>(string vName, ref T vGUI) where T : GUIBase
    {
        if (vGUI == null)
        {
            GameObject skGUIObject = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GUI, vName, null) as GameObject;
            if (skGUIObject != null)
            {
                vGUI = skGUIObject.GetComponent<T>();
                if (vGUI == null)
                {
                    return;
                }
            }
        }
        else
        {
            vGUI.Reuse();
        }
    }

    /// <summary>
    /// Fills vGUI only when it is null, so a caller that keeps its reference between shows gets
    /// Reuse on the same instance rather than a second pooled copy. vName serves as both the pool
    /// key and the anchor lookup key in _initGrid.
    /// </summary>
    public void AllocGUI<T>(string vName, ref T vGUI) where T : GUIBase
    {
        if (vGUI == null)
        {
            GameObject skGUIObject = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GUI, vName, null) as GameObject;
            if (skGUIObject != null)
            {
                vGUI = skGUIObject.GetComponent<T>();
                if (vGUI == null)
                {
                    return;
                }
            }
        }
        else
        {
            vGUI.Reuse();
        }

        // Also runs on reused instances, so a screen moved by ChangeGrid is put back under the
        // anchor for its name.
        _initGrid(vName, vGUI);
    }
    /// <summary>
    /// Works like AllocGUI, but after _initGrid the object is moved again under vParent, so vParent
    /// overrides the name-based anchor. Position, scale and rotation are then reset to identity
    /// relative to vParent.
    /// </summary>
    public void AllocGUI<T>(Transform vParent, string vName, ref T vGUI) where T : GUIBase
    {
        if (vGUI == null)
        {
            GameObject skGUIObject = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GUI, vName, null) as GameObject;
            if (skGUIObject != null)
            {
                vGUI = skGUIObject.GetComponent<T>();
                if (vGUI == null)
                {
                    return;
                }
            }
        }
        else
        {
            vGUI.Reuse();
        }

        _initGrid(vName, vGUI);
        vGUI.transform.parent = vParent;
        vGUI.transform.localPosition = Vector3.zero;
        vGUI.transform.localScale = Vector3.one;
        vGUI.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Hides the screen, hands its GameObject back to the pool, and clears the caller's field so
    /// the next AllocGUI call takes a new pool allocation instead of calling Reuse. A null
    /// reference does nothing.
    /// </summary>
    public void DeallocGUI<T>(ref T vGUI) where T : GUIBase
    {
        if (vGUI != null)
        {
            vGUI.Hide();
            GameObject skObject = vGUI.gameObject;
            ToolKitBasePrefabPoolManager.Instance.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GUI, skObject);
            vGUI = null;
        }
    }

    /// <summary>
    /// Unlike DeallocGUI, this calls GUIBase.Destroy on the component and then asks the pool to
    /// destroy the object rather than keep it. The caller's field is cleared last. A null reference
    /// does nothing.
    /// </summary>
    public void DestroyGUI<T>(ref T vGUI) where T : GUIBase
    {
        if (vGUI != null)
        {
            vGUI.Hide();
            vGUI.Destroy();
            GameObject skObject = vGUI.gameObject;
            ToolKitBasePrefabPoolManager.Instance.Destroy(ToolKitBasePrefabPoolManager.PrefabType.PT_GUI, skObject);
            vGUI = null;
        }
    }

    /// <summary>
    /// Moves an existing screen under another anchor. Assigning transform.parent keeps the world
    /// position, so only the local scale is reset. AT_CENTER and AT_NOTIFICATION have no case here,
    /// so for those values the screen is not moved.
    /// </summary>
    public void ChangeGrid(GUIBase vGUI, AnchorType eType)
    {
        if (vGUI == null)
        {
            return;
        }

        // The object is deactivated first, and this method does not reactivate it, even when no
        // anchor matches.
        NGUITools.SetActive(vGUI.gameObject, false);
        Transform parent = null;
        switch (eType)
        {
            case AnchorType.AT_TUTORIAL:
                parent = GUIAnchors.mb_skTutorial.transform;
                break;
            case AnchorType.AT_BOTTOM:
                parent = GUIAnchors.mb_skBottom.transform;
                break;
            case AnchorType.AT_BOTTOMLEFT:
                parent = GUIAnchors.mb_skBottomLeft.transform;
                break;
            case AnchorType.AT_BOTTOMRIGHT:
                parent = GUIAnchors.mb_skBottomRight.transform;
                break;
            case AnchorType.AT_FULLSCREEN:
                parent = GUIAnchors.mb_skFullScreen.transform;
                break;
            case AnchorType.AT_LEFT:
                parent = GUIAnchors.mb_skLeft.transform;
                break;
            case AnchorType.AT_RIGHT:
                parent = GUIAnchors.mb_skRight.transform;
                break;
            case AnchorType.AT_TOP:
                parent = GUIAnchors.mb_skTop.transform;
                break;
            case AnchorType.AT_TOPLEFT:
                parent = GUIAnchors.mb_skTopLeft.transform;
                break;
            case AnchorType.AT_TOPRIGHT:
                parent = GUIAnchors.mb_skTopRight.transform;
                break;
        }

        if (null != parent)
        {
            vGUI.transform.parent = parent;
            vGUI.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Starts from the center anchor so that a value without a case still yields a transform.
    /// </summary>
    public Transform GetAnchorTransform(AnchorType eType)
    {
        Transform ret = GUIAnchors.mb_skCenter.transform;
        switch (eType)
        {
            case AnchorType.AT_BOTTOM:
                ret = GUIAnchors.mb_skBottom.transform;
                break;
            case AnchorType.AT_BOTTOMLEFT:
                ret = GUIAnchors.mb_skBottomLeft.transform;
                break;
            case AnchorType.AT_BOTTOMRIGHT:
                ret = GUIAnchors.mb_skBottomRight.transform;
                break;
            case AnchorType.AT_FULLSCREEN:
                ret = GUIAnchors.mb_skFullScreen.transform;
                break;
            case AnchorType.AT_CENTER:
                ret = GUIAnchors.mb_skCenter.transform;
                break;
            case AnchorType.AT_LEFT:
                ret = GUIAnchors.mb_skLeft.transform;
                break;
            case AnchorType.AT_RIGHT:
                ret = GUIAnchors.mb_skRight.transform;
                break;
            case AnchorType.AT_TOP:
                ret = GUIAnchors.mb_skTop.transform;
                break;
            case AnchorType.AT_TOPLEFT:
                ret = GUIAnchors.mb_skTopLeft.transform;
                break;
            case AnchorType.AT_TOPRIGHT:
                ret = GUIAnchors.mb_skTopRight.transform;
                break;
            case AnchorType.AT_NOTIFICATION:
                ret = GUIAnchors.mb_skNotify.transform;
                break;
            case AnchorType.AT_TUTORIAL:
                ret = GUIAnchors.mb_skTutorial.transform;
                break;
        }

        return ret;
    }

    /// <summary>
    /// Returns the anchor's position relative to its own parent, not its world position.
    /// </summary>
    public Vector3 GetAnchorPosition(AnchorType eType)
    {
        Transform parent = GetAnchorTransform(eType);
        Vector3 ret = parent.localPosition;
        return ret;
    }

    /// <summary>
    /// Shared UI scale. Setting it rescales every anchor except the full-screen one, which is
    /// driven by FullScreenScale instead.
    /// </summary>
    public float Scale
    {
        get { return GUIAnchors.Scale; }
        set { GUIAnchors.Scale = value; }
    }

    /// <summary>
    /// Setting this also derives the cover scale, a uniform scale taken from the larger axis, so
    /// content scaled by it reaches at least the full-screen size on both axes. For (1.2, 0.9) the
    /// cover scale is (1.2, 1.2).
    /// </summary>
    public Vector2 FullScreenScale
    {
        get { return GUIAnchors.FullScreenScale; }
        set 
        { 
            GUIAnchors.FullScreenScale = value;
            mb_vCoverScreenScale = new Vector2(Mathf.Max(value.x, value.y), Mathf.Max(value.x, value.y));
        }
    }
    /// <summary>
    /// Public and writable; within this class it is assigned only by the FullScreenScale setter.
    /// </summary>
    public Vector2 mb_vCoverScreenScale;
    /// <summary>
    /// Divides by Scale because the normal anchors already carry that scale, so a child's effective
    /// scale is its local scale times Scale. With a cover of (1.2, 1.2) and Scale 0.5, this returns
    /// (2.4, 2.4), which times 0.5 gives back 1.2.
    /// </summary>
    public Vector2 CoverScreenScale
    {
        get { return mb_vCoverScreenScale / GUIAnchors.Scale; }
    }

    /// <summary>
    /// Maps a prefab name to its anchor. A name with no case leaves the parent unchanged, but the
    /// active state is still applied. A new screen name needs a case here, or the screen stays
    /// wherever the pool placed it.
    /// </summary>
    void _initGrid(string vName, GUIBase vGUI)
    {
        if (vGUI == null)
        {
            return ;
        }

        Transform skAnchor = null;
        switch (vName)
        {
            case "GUIMainTop":
                skAnchor = GUIAnchors.mb_skTop.transform;
                break;
            case "GUICardUpgrade":
            case "GUIMainMatch":
            case "GUIChestDialog":
            case "GUIPlayerUpgrade":
            case "GUIChestOpen":
                skAnchor = GUIAnchors.mb_skFullScreen.transform;
                break;
            case "GUIBattleBottom":
            case "GUIMainBottom":
            case "GUIAttackTutorial":
                skAnchor = GUIAnchors.mb_skBottom.transform;
                break;
            case "GUIBattleTopLeft":
            case "GUIMainTopLeft":
            case "GUIDebugLine":
                skAnchor = GUIAnchors.mb_skTopLeft.transform;
                break;
            case "GUIBattleTopRight":
            case "GUIMainTopRight":
                skAnchor = GUIAnchors.mb_skTopRight.transform;
                break;
            case "GUIDialog":
            case "GUICardLevelUpTutorial":
            case "GUIRenameDialog":
            case "GUIBuyEnergy":
                skAnchor = GUIAnchors.mb_skTutorial.transform;
                break;
            case "GUIWarning":
            case "GUIStuffTip":
                skAnchor = GUIAnchors.mb_skNotify.transform;
                break;
            case "GUIMainCenter":
            case "GUICard":
            case "GUIShop":
            case "GUICardInfo":
            case "GUIShopBuy":
            case "GUIRanking":
            case "GUIRankingPlayer":
            case "GUIBattleOpening":
            case "GUIBattleResult":
            case "GUIBattleCenter":
            case "GUIBadNetwork":
            case "GUIActivityLog":
            case "GUITrainingDialog":
            case "GUIBattleChat":
            case "GUIAttackAreaTutorial":
            case "GUIQuickTipTutorial":
            case "GUIGetChest":
            case "GUIFlyingIcon":
            case "GUISetting":
            case "GUIQuest":
            case "GUIProfile":
            case "GUITournament":
            case "GUIBattleScore":
            case "GUILogin":
            case "GUILoading":
            case "GUIExistingGame":
            case "GUIClanNotJoined":
            case "GUIClanInfo":
            case "GUIClanJoined":
            case "GUIClanRequestCard":
            case "GUIClanFriendlyBattleDialog":
            case "GUIClanApply":
            case "GUIClanSetting":
            case "GUIClanSelectLocation":
            case "GUIClanSelectFlag":
            case "GUIClanNotify":
            case "GUINotify":
            case "GUIClanFBResult":
            case "GUIFacebook":
            case "GUIArenaList":
            case "GUIFirstCharge":
            case "GUIActivity":
            case "GUIGift":
            case "GUISignIn":
            case "GUIGetReward":
            case "GUIScrollText":
            case "GUIINDRecharge":
            case "GUIPayWayChoice":
                skAnchor = GUIAnchors.mb_skCenter.transform;
                break;
            case "GUIMainLeft":
            case "GUIBattleReplayLeft":
                skAnchor = GUIAnchors.mb_skLeft.transform;
                break;
            case "GUIMainRight":
            case "GUIBattleRight":
                skAnchor = GUIAnchors.mb_skRight.transform;
                break;
            case "GUIFirstTutorial":
                skAnchor = GUIAnchors.mb_skBottomLeft.transform;
                break;
            default:
                break;
        }

        if (null != skAnchor)
        {
            // Assigning parent keeps the world position, so the prefab's local offset is saved and
            // restored. This keeps the same offset from the new anchor.
            Vector3 skPosition = vGUI.transform.localPosition;
            vGUI.transform.parent = skAnchor;
            vGUI.transform.localPosition = skPosition;
            vGUI.transform.localScale = Vector3.one;
            vGUI.transform.localRotation = Quaternion.identity;
        }

        // Active state follows IsVisibled, so allocation alone does not activate a screen whose
        // flag is false.
        NGUITools.SetActive(vGUI.gameObject, vGUI.IsVisibled);
    }

    /// <summary>
    /// Holds the anchor components found in the scene. All fields are static and stay null until
    /// InitGUIAnchors runs, and they remain null for any anchor name that is missing from the
    /// scene.
    /// </summary>
    class GUIAnchors
    {
        public static UIAnchor mb_skTopLeft;
        public static UIAnchor mb_skTop;
        public static UIAnchor mb_skTopRight;
        public static UIAnchor mb_skRight;
        public static UIAnchor mb_skBottomRight;
        public static UIAnchor mb_skBottom;
        public static UIAnchor mb_skBottomLeft;
        public static UIAnchor mb_skLeft;
        public static UIAnchor mb_skCenter;
        public static UIAnchor mb_skFullScreen;
        public static UIAnchor mb_skTutorial;
        public static UIAnchor mb_skNotify;

        /// <summary>
        /// Scale shared by all anchors except the full-screen one. It is also used as the z scale
        /// of the full-screen anchor.
        /// </summary>
        static float mb_fScale = 1.0f;

        /// <summary>
        /// Looks up each anchor by GameObject name. GameObject.Find only finds active objects, so
        /// the anchors must be active when this runs. Calling it again re-reads all twelve anchors.
        /// </summary>
        public static void InitGUIAnchors()
        {
            mb_skTopLeft = FindScaleNode("Anchor_TopLeft");
            mb_skTop = FindScaleNode("Anchor_Top");
            mb_skTopRight = FindScaleNode("Anchor_TopRight");
            mb_skRight = FindScaleNode("Anchor_Right");
            mb_skBottomRight = FindScaleNode("Anchor_BottomRight");
            mb_skBottom = FindScaleNode("Anchor_Bottom");
            mb_skBottomLeft = FindScaleNode("Anchor_BottomLeft");
            mb_skLeft = FindScaleNode("Anchor_Left");
            mb_skCenter = FindScaleNode("Anchor_Center");
            mb_skFullScreen = FindScaleNode("Anchor_FullScreen");
            mb_skTutorial = FindScaleNode("Anchor_Tutorial");
            mb_skNotify = FindScaleNode("Anchor_Notification");
        }

        public static float Scale
        {
            get
            {
                return mb_fScale;
            }
            set
            {
                mb_fScale = value;

                mb_skTopLeft.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
                mb_skTop.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
                mb_skTopRight.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
                mb_skRight.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
                mb_skBottomRight.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
                mb_skBottom.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
                mb_skBottomLeft.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
                mb_skLeft.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
                mb_skCenter.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
                mb_skTutorial.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
                mb_skNotify.transform.localScale = new Vector3(mb_fScale, mb_fScale, mb_fScale);
            }
        }

        public static Vector2 FullScreenScale
        {
            get
            {
                // The z component is dropped when the Vector3 converts to Vector2.
                return mb_skFullScreen.transform.localScale;
            }
            set
            {
                // x and y are set independently, so the full-screen anchor can stretch unevenly. z
                // comes from the shared scale.
                mb_skFullScreen.transform.localScale = new Vector3(value.x, value.y, mb_fScale);
            }
        }

        /// <summary>
        /// Returns null if the object is missing or has no UIAnchor component.
        /// </summary>
        private static UIAnchor FindScaleNode(string anchorName)
        {
            GameObject anchor = GameObject.Find(anchorName);
            if (anchor != null)
            {
                return anchor.GetComponent<UIAnchor>();
            }
            return null;
        }
    }
}
