/*
 * Shows one day of the sign-in grid. Awake binds the child widgets by name, overwriting any
 * inspector references. GUISignIn sets mb_iDay, mb_vRewardInfo and mb_eStatu, then calls Refresh.
 * Refresh restores the default look and seal, draws the reward icon, then applies the state:
 * SignDay adds the seal and greys the tile, PassDay greys it, Today shows the green background and
 * FutureDay keeps the default.
 */
using UnityEngine;

public class GUISignInItem : GUIBase
{
    public UILabel mb_vDate;
    public GUIItemIcon mb_vIcon;
    public UISprite mb_vBg;
    public GameObject mb_vSignFlag;
    public GameObject mb_vGreenBg;
    [HideInInspector]
    public int mb_iDay;
    [HideInInspector]
    public Protocol.ST_Vector3Int_PB mb_vRewardInfo;
    
    [HideInInspector]
    public ItemStatu mb_eStatu = ItemStatu.FutureDay;

    [HideInInspector]
    public enum ItemStatu//状态
    {
        PassDay,
        SignDay,
        FutureDay,
        Today
    }

    void Awake()
    {
        mb_vDate = transform.FindChild("label_time").GetComponent<UILabel>();
        mb_vIcon = transform.FindChild("GUIItemIcon").GetComponent<GUIItemIcon>();
        mb_vBg = transform.FindChild("img_BgNomal").GetComponent<UISprite>();
        mb_vGreenBg = transform.FindChild("img_BgGreen").gameObject;
        mb_vSignFlag = transform.FindChild("img_seal").gameObject;
        // Adding UIDragScrollView lets a drag that starts on the icon scroll the parent panel
        // instead of stopping at the icon.
        mb_vIcon.gameObject.AddComponent<UIDragScrollView>();
    }

    public void Refresh()
    {
        // The reset comes first because the tiles are reused across refreshes, so grey colors, the
        // seal or the green background from a previous state would otherwise stay.
        Init();
        mb_vIcon.Refresh(mb_vRewardInfo);
        switch (mb_eStatu)
        {
            case ItemStatu.SignDay:
                mb_vSignFlag.SetActive(true);
                SetItemGray();
                break;
            case ItemStatu.PassDay:
                SetItemGray();
                break;
            case ItemStatu.Today:
                mb_vGreenBg.SetActive(true);
                break;
        }
    }

    private void Init()
    {
        Reset();
        mb_vSignFlag.SetActive(false);
        // Builds the day label by swapping the placeholder in the localized template for the day
        // number.
        mb_vDate.text = LangLocalize.ReplaceJoinStrMultiTimes("第{*}天", "{*}", new string[] { mb_iDay.ToString() });
    }

    private void SetItemGray()
    {
        mb_vIcon.ToGray();
        mb_vDate.color = new Color(118 / 255f, 108 / 255f, 41 / 255f);
        mb_vBg.color = Color.gray;
    }

    //click item
    public void OnItemClick()
    {

    }
    /// <summary>
    /// Undoes both SetItemGray and the Today highlight; the seal is hidden separately in Init.
    /// </summary>
    public void Reset(){
        mb_vIcon.ToWhite();
        mb_vDate.color = new Color(238 / 255f, 211 / 255f, 30 / 255f);
        mb_vBg.color = Color.white;
        mb_vGreenBg.SetActive(false);
    }
}
