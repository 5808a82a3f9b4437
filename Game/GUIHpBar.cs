/*
 * Draws a floating level tag and health bar over one active object. SetActiveObject binds the
 * object, reads its max HP and bar type, styles the bar through Init, and refreshes once.
 * UpdateShow then calls Refresh each update while an object is bound. Refresh hides the widget
 * when HP reaches zero, reveals the slider and HP number once the object has taken damage, and
 * moves the widget to the object's head position on screen plus an offset that depends on the bar
 * type. Hide unbinds the object, which stops further refreshes.
 */
using UnityEngine;

public class GUIHpBar : GUIBase
{
    public UILabel mb_vLevel;
    public UISlider mb_vHpSlider;

    public UILabel mb_vHpValue;

    //ui sprite 
    public UISprite mb_vLevelNormalBg;
    public UISprite mb_vLevelTowerBg;

    public UISprite mb_vHpSliderBg;
    public UISprite mb_vHpSliderFg;

    public UISprite mb_vHealthIcon;

    /// <summary>
    /// Null while nothing is bound, in which case UpdateShow skips Refresh.
    /// </summary>
    ActiveObjectBase mb_vActiveObject;
    /// <summary>
    /// Read once when an object is bound; the fill is current HP divided by this value.
    /// </summary>
    private int mb_vMaxHP;
    private GUIManager.AOHeadTagType mb_eType;
    

    /// <summary>
    /// Level label position used while the slider is hidden; Init sets both positions for each bar
    /// type.
    /// </summary>
    Vector3 mb_vLevelPositionCenter = Vector3.zero;
    /// <summary>
    /// Level label position used beside the visible slider.
    /// </summary>
    Vector3 mb_vLevelPositionDefault = Vector3.zero;

    GUIManager.HpBarType mb_eHpType;

    /// <summary>
    /// Latches true once the object has lost HP and stays true until the next Init.
    /// </summary>
    bool     mb_bHpBarIsActive;

    public override void Hide()
    {
        base.Hide();
        mb_vActiveObject = null;
    }

    public void Refresh()
    {
        // HP at or below zero hides the widget, and Hide unbinds the object, so UpdateShow stops
        // calling Refresh.
        if(0>=mb_vActiveObject.HP)
        {
            Hide();
            return;
        }

        if(mb_vActiveObject.HP < mb_vMaxHP && false == mb_bHpBarIsActive)
        {
            mb_bHpBarIsActive = true;
        }

        mb_vLevel.text = mb_vActiveObject.mb_iLevel.ToString();
        // Example: HP 300 of a 1200 maximum gives a slider value of 0.25.
        mb_vHpSlider.value = (float)mb_vActiveObject.HP / (float)mb_vMaxHP;
        mb_vHpValue.text = mb_vActiveObject.HP.ToString();

        // Enemy arena towers show the slider and HP number even at full health.
        if(GUIManager.HpBarType.ARENA_TOWER == mb_eHpType && GUIManager.AOHeadTagType.HT_ENEMY_BLOOD == mb_eType)
        {
            mb_bHpBarIsActive = true;
        }

        if(false == mb_bHpBarIsActive)
        {
            mb_vLevel.transform.localPosition = mb_vLevelPositionCenter;
            mb_vHpSlider.gameObject.SetActive(false);
            mb_vHpValue.gameObject.SetActive(false);
        }
        else
        {
            mb_vLevel.transform.localPosition = mb_vLevelPositionDefault;
            mb_vHpSlider.gameObject.SetActive(true);
            mb_vHpValue.gameObject.SetActive(true);
        }

        Vector3 vPosition = mb_vActiveObject.gameObject.transform.position;
        // Raises the anchor by the object's head height before it is projected to the screen.
        vPosition.y += mb_vActiveObject.CurrentHeader;

        Vector3 vScreenPos = new Vector3();
        ShadingHelper.TransWorldPosToScreenPos(vPosition, out vScreenPos);

        float iOffsetY = 0;
        // Offsets are in UI units: normal bars move up 20, arena towers up 50 on either side, king
        // towers up 80 for enemies and down 105 for friends. Any other bar type returns here, so
        // the widget is not moved.
        switch(mb_eHpType)
        {
                case GUIManager.HpBarType.NORAML_SMALL:
                case GUIManager.HpBarType.NORAML_MEDIUM:
                case GUIManager.HpBarType.NORMAL_LARGE:    
                    iOffsetY = 20;
                    break;
                case GUIManager.HpBarType.ARENA_TOWER:

                    if (GUIManager.AOHeadTagType.HT_ENEMY_BLOOD == mb_eType)
                        iOffsetY = 50;
                    else if (GUIManager.AOHeadTagType.HT_FRIEND_BLOOD == mb_eType)
                        iOffsetY = 50;

                    break;
                case GUIManager.HpBarType.KING_TOWER:

                    if (GUIManager.AOHeadTagType.HT_ENEMY_BLOOD == mb_eType)
                        iOffsetY = 80;
                    else if (GUIManager.AOHeadTagType.HT_FRIEND_BLOOD == mb_eType)
                        iOffsetY = -105;

                    break;
                default:
                    return;
        }

        // The screen position divided by the GUI scale gives the local position; for example, a
        // screen position of (400, 300) at scale 2 becomes (200, 150), and a normal bar then ends
        // up at (200, 170).
        transform.localPosition = vScreenPos / GUIManager.Instance.Scale;
        transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + iOffsetY,transform.localPosition.z);
    }

    private void Init(GUIManager.AOHeadTagType eType,GUIManager.HpBarType eHpType)
    {
        // Every new binding starts with the slider hidden.
        mb_bHpBarIsActive = false;

        // Colours and sprites are chosen by side, and tag types other than enemy or friend keep
        // their earlier styling; the optional sprites are null-checked because they may not be
        // assigned on this prefab.
        if (GUIManager.AOHeadTagType.HT_ENEMY_BLOOD == eType)
        {
            mb_vHpValue.color = new Color(1f, 0.78f, 0.64f);
            mb_vHpSliderFg.spriteName = GUIHelper.UI_ICON_HPBAR_FG_RED;
            if (null != mb_vLevelTowerBg)
                mb_vLevelTowerBg.spriteName = GUIHelper.UI_ICON_HPBAR_TOWER_RED;
            if(null != mb_vLevelNormalBg)
                mb_vLevelNormalBg.spriteName = GUIHelper.UI_ICON_HPBAR_LVBG_RED;
            if (null != mb_vHealthIcon)
                mb_vHealthIcon.spriteName = GUIHelper.UI_ICON_HP_RED;
        }
        else if (GUIManager.AOHeadTagType.HT_FRIEND_BLOOD == eType)
        {
            mb_vHpValue.color = new Color(0.81f, 0.93f, 1f);
            mb_vHpSliderFg.spriteName = GUIHelper.UI_ICON_HPBAR_FG_BLUE;

            if (null != mb_vLevelTowerBg)
                mb_vLevelTowerBg.spriteName = GUIHelper.UI_ICON_HPBAR_TOWER_BLUE;
            if (null != mb_vLevelNormalBg)
                mb_vLevelNormalBg.spriteName = GUIHelper.UI_ICON_HPBAR_LVBG_BLUE;
            if (null != mb_vHealthIcon)
                mb_vHealthIcon.spriteName = GUIHelper.UI_ICON_HP_BLUE;
        }

        switch (eHpType)
        {
            case GUIManager.HpBarType.NORAML_SMALL:
                mb_vHpSliderBg.width = 36;
                // Keeps the fill 2 units narrower than its background, for example 34 inside 36.
                mb_vHpSliderFg.width = mb_vHpSliderBg.width - 2;

                mb_vLevelPositionCenter = new Vector3(0, -1, 0);
                mb_vLevelPositionDefault = new Vector3(-24, -1, 0);
                break;
            case GUIManager.HpBarType.NORAML_MEDIUM:
                mb_vHpSliderBg.width = 58;
                mb_vHpSliderFg.width = mb_vHpSliderBg.width - 2;

                mb_vLevelPositionCenter = new Vector3(0, -1, 0);
                mb_vLevelPositionDefault = new Vector3(-35, -1, 0);
                break;
            case GUIManager.HpBarType.NORMAL_LARGE:
                mb_vHpSliderBg.width = 80;
                mb_vHpSliderFg.width = mb_vHpSliderBg.width - 2;

                mb_vLevelPositionCenter = new Vector3(0, -1, 0);
                mb_vLevelPositionDefault = new Vector3(-46, -1, 0);
                break;
            case GUIManager.HpBarType.KING_TOWER:

                mb_vLevelPositionCenter = new Vector3(0, 3, 0);
                mb_vLevelPositionDefault = new Vector3(-55, 3, 0);

                Vector3 vHpValueOffset = Vector3.zero;

                // Reads the field mb_eType rather than the eType parameter; SetActiveObject
                // assigns the field before calling Init, so the two agree.
                if (GUIManager.AOHeadTagType.HT_ENEMY_BLOOD == mb_eType)
                {
                    vHpValueOffset = new Vector3(7, 7, 0);
                }
                else if (GUIManager.AOHeadTagType.HT_FRIEND_BLOOD == mb_eType)
                {
                    vHpValueOffset = new Vector3(7, -7, 0);
                }

                mb_vHpValue.transform.localPosition = vHpValueOffset;

                break;
            // Other bar types, arena towers among them, keep the widths and level positions from
            // the previous configuration.
            default:
                return;
        }

    }

    public override void UpdateShow(float fCurrentTime)
    {
        if(null != mb_vActiveObject)
        {
            Refresh();
        }
    }

    public void SetActiveObject(ActiveObjectBase vActiveObject, GUIManager.AOHeadTagType eType)
    {
        // The tag type is stored before the null check, so even a rejected call changes it.
        mb_eType = eType;

        if(null == vActiveObject)
        {
            ToolKitBaseDebugManager.LogError("Invalid NPC ActiveObject Instance.");
            return;
        }

        mb_vActiveObject = vActiveObject;

        // Starts with only the level tag shown; Refresh decides whether to reveal the slider and
        // HP number.
        mb_vLevel.gameObject.SetActive(true);
        mb_vHpSlider.gameObject.SetActive(false);
        mb_vHpValue.gameObject.SetActive(false);
        
        mb_vMaxHP        = mb_vActiveObject.GetAttribute(GameControllerHelper.ActiveObjectAttributeType.ATT_HP);

        // The configured blood type integer is cast directly to the bar type enum.
        mb_eHpType       = (GUIManager.HpBarType)mb_vActiveObject.mb_iConfig_BloodType;


        Init(eType, mb_eHpType);
        
        Refresh();
    }
}
