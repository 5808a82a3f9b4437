/*
 * Drives one activity tab button: it shows the activity name, a checked or unchecked look, and
 * either a claimable marker or a new marker. InitUI binds the config data and the tab's index, and
 * Refresh compares that index with the selected one and updates both markers. A click marks the
 * matching part asset as clicked, saves that in a local string record through UserInfo, and tells
 * the main-city Activity panel to select this tab.
 */
using System;
using UnityEngine;
using Protocol;

public class GUIActivityTab : GUIBase
{
    public GUITab mb_vUI;
    public GameObject mb_vCheckGo;
    public UILabel mb_vTitleLbl;
    public GameObject mb_vNewTagGo;
    public GameObject mb_vMindTagGo;
    public GameObject mb_vUncheckGo;

    private int mb_vIndex;
    private ST_ActivityConfigInfo_PB mb_vData;
    private bool mb_vIsSelect;

    public int Index
    {
        get { return mb_vIndex; }
    }

    public bool IsSelect
    {
        get { return mb_vIsSelect; }
    }

    public ST_ActivityConfigInfo_PB Data
    {
        get { return mb_vData; }
    }

    /// <summary>
    /// Adds the GUITab component at runtime and gives it the child objects and tweens it toggles
    /// when the tab is checked.
    /// </summary>
    void Awake()
    {
        mb_vUI = gameObject.AddComponent<GUITab>();
        mb_vCheckGo = transform.FindChild("bgChecked").gameObject;
        mb_vUncheckGo = transform.FindChild("bgUnchecked").gameObject;
        mb_vTitleLbl = transform.FindChild("title").GetComponent<UILabel>();
        mb_vNewTagGo = transform.FindChild("new").gameObject;
        mb_vMindTagGo = transform.FindChild("mind").gameObject;


        mb_vUI.mb_vBgChecked = mb_vCheckGo;
        mb_vUI.mb_vBgUnchecked = mb_vUncheckGo;
        mb_vNewTagGo.SetActive(false);

        UIEventListener.Get(gameObject).onClick=new UIEventListener.VoidDelegate(OnSelfClick);

        //动画
        mb_vUI.mb_vCheckedTColor = mb_vCheckGo.GetComponent<TweenColor>();
        mb_vUI.mb_vCheckedTScale = mb_vCheckGo.GetComponent<TweenScale>();
        mb_vUI.mb_vLabelTColor = mb_vTitleLbl.GetComponent<TweenColor>();
        mb_vUI.mb_vLabelTScale = mb_vTitleLbl.GetComponent<TweenScale>();

    }

    public void InitUI(ST_ActivityConfigInfo_PB cfg, int index)
    {
        mb_vData =cfg;
        mb_vIndex = index;

        mb_vUI.SetChecked(false);
        mb_vTitleLbl.text = cfg.Name;
    }

    public void Refresh(int selectIndex)
    {       
        mb_vIsSelect = selectIndex == mb_vIndex;
         mb_vUI.SetChecked(mb_vIsSelect);

        RefreshRedTag();
        RefreshNewTag();
    }

    /// <summary>
    /// The claimable marker takes precedence: when it shows, it hides the new marker. RefreshNewTag
    /// runs after this in Refresh and checks the claimable marker's activeSelf for the same reason.
    /// </summary>
    private void RefreshRedTag()
    {
        bool b = AssetHelper.ActivityAsset.IsCanGet(Data);
        mb_vMindTagGo.SetActive(b);
        if (b)
        {
            mb_vNewTagGo.SetActive(false);
        }

    }

    private void RefreshNewTag()
    {
        bool b= AssetHelper.ActivityAsset.IsNew(Data);
        if (mb_vMindTagGo.activeSelf)
        {
            b = false;
        }
        mb_vNewTagGo.SetActive(b);
    }

    public void OnSelfClick(GameObject go)
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,GameControllerHelper.AUDIO_MAIN_TAB_CHANGE,1f,1,null);
        // Looks up the part asset by activity ID and this tab's index, and marks it clicked in
        // memory before the record is saved.
        AssetHelper .ActivityPartAsset asset=ControlCenter.Instance .mb_vPlayer .mb_vActivityAsset.GetPartAsset(Data .ActivityDBID,mb_vIndex);
        asset.isClicked=true;
        SavaHandleRecord(asset);
        // Clears the claim flag that GUIActivityPageItem sets before the panel switches to this
        // tab.
        GUIMainCityManager.Instance.Activity.mb_vIsLastHandleGetReward=false;
        GUIMainCityManager.Instance.Activity.SetSelectIndex(Index);       
    }

    /// <summary>
    /// ActivityRecord holds ID:flag pairs separated by '|'. Rebuilding it sets this activity's flag
    /// to 1, keeps the other pairs in order, and stops parsing at the first entry without a ':'.
    /// Example: 12:0|15:0 with ID 15 becomes 12:0|15:1. If the ID is not found, ID:1 is appended to
    /// the stored string, preceded by '|' only when at least one pair was parsed, so an empty
    /// record becomes just 15:1.
    /// </summary>
    private void SavaHandleRecord(AssetHelper.ActivityPartAsset asset)
    {
        string strRecordtmp = string.Empty;
        string strstmp = UserInfo.Instance.ActivityRecord;
        string[] strs = strstmp.Split(new char[] { '|' });
        bool isHaveActivity = false;
        int i=0;
        for (; i < strs.Length; i++)
        {
            string[] str1 = strs[i].Split(new char[] { ':' });
            if (str1.Length < 2)
                break;
            if (Convert.ToInt32(str1[0].Trim()) == Data.ActivityDBID)
            {
                isHaveActivity = true;
                str1[1] = "1";
            }
            if (i != 0)
            {
                strRecordtmp += "|";
            }
            strRecordtmp = strRecordtmp + str1[0] + ":" + str1[1];
            
        }
        if (!isHaveActivity)
        {
            strRecordtmp = UserInfo.Instance.ActivityRecord;
            if (i != 0)
            {
                strRecordtmp += "|";
            }
            strRecordtmp = strRecordtmp + Data.ActivityDBID + ":1";
        }
        UserInfo.Instance.ActivityRecord = strRecordtmp;
        UserInfo.Instance.SaveInfo();
    }
}
