/*
 * Runs the clan search panel: a name field plus a collapsible options block holding location,
 * member count range, minimum honor and an only-joinable toggle. The arrow and toggle handlers
 * each change one field and call OptionExpandContainerRefresh. That method redraws the block,
 * grays arrows at their limits and sets the search button's state. Searching filters the input,
 * sends every criterion with RequestSearchClan and collapses the options. RefreshSearchResult
 * reads the result list from the player's clan asset and feeds it through the UIWrapContent, whose
 * onInitializeItem is RefreshItem. Show does not reset the option fields, so criteria persist
 * between openings.
 */
using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class GUIClanNotJoinedSearch : GUIBase
{
    /// <summary>
    /// Member counts range over 1..50, and the honor filter over 0..4000 in steps of 400, which
    /// gives 11 honor values: 0, 400, ..., 4000.
    /// </summary>
    private const int   MINMEMNUM = 1;
    private const int   MAXMEMNUM = 50;
    private const int   MINHONOR = 0;
    private const int   MAXHONOR = 4000;
    private const int   HONORSTEP = 400;

    public UIWrapContent mb_vWraper;
    public UIPanel mb_vPanel;
    public UIScrollView mb_vScrollView;
    public UIInput mb_vInput;
    public UIButton mb_vSearchBtn;
    public GameObject mb_vOptionBg;
    public GameObject mb_vOptionBgExpand;
    public UIButton mb_vOptionExpandBtn;
    public UIButton mb_vOptionExpandCloseBtn;
    public GameObject mb_vOptionExpandContainer;
    public UILabel mb_vLocationLbl;
    public UIButton mb_vLocationScanBtn;
    public UILabel mb_vMemberNumMinLbl;
    public UILabel mb_vMemberNumMaxLbl;
    public UILabel mb_vHonorLbl;
    public UISprite mb_vCanJoinSpr;
    public UILabel mb_vCanJoinLbl;
    public UILabel mb_vSearchResultTipLbl;
    public GameObject mb_vMemberNumMinLeftBtn;
    public GameObject mb_vMemberNumMinRightBtn;
    public GameObject mb_vMemberNumMaxLeftBtn;
    public GameObject mb_vMemberNumMaxRightBtn;
    public GameObject mb_vHonorLeftBtn;
    public GameObject mb_vHonorRightBtn;

    private int mb_iClanCount;
    private List<ST_ClanCommonInfo_PB> mb_vClanList;

    private string mb_sSearchInput = string.Empty;

    private bool mb_bOpened;
    private bool mb_bOptionExpanded;
    /// <summary>
    /// Filter state sent with each search; location starts at the any-location id and the member
    /// range at the widest 1..50.
    /// </summary>
    private int mb_vLocationID = GUIHelper.LOCATION_ANY_ID;
    private int mb_iMemberMinNum = MINMEMNUM;
    private int mb_iMemberMaxNum = MAXMEMNUM;
    private int mb_iHonorNum = MINHONOR;
    private bool mb_bOnlyCanJoined;

    public override void Show()
    {
        base.Show();

        GUIHelper.SetGameObjectGray(mb_vSearchBtn.gameObject, true);
        // Show starts with the search button grayed and disabled even if the input still holds
        // text; typing or expanding the options enables it.
        mb_vSearchBtn.enabled = false;
    }

    private void OptionExpandContainerRefresh()
    {
        if (!mb_bOptionExpanded)
        {
            mb_vOptionBg.SetActive(true);
            mb_vOptionBgExpand.SetActive(false);
            mb_vOptionExpandBtn.gameObject.SetActive(true);
            mb_vOptionExpandCloseBtn.gameObject.SetActive(false);
            mb_vOptionExpandContainer.SetActive(false);

            // Collapsing only disables the button when the input is empty and never enables it, so
            // with text present the button keeps its prior state.
            if (mb_vInput.value == string.Empty)
            {
                GUIHelper.SetGameObjectGray(mb_vSearchBtn.gameObject, true);
                mb_vSearchBtn.enabled = false;
            }
        }
        else
        {
            mb_vOptionBg.SetActive(false);
            mb_vOptionBgExpand.SetActive(true);
            mb_vOptionExpandBtn.gameObject.SetActive(false);
            mb_vOptionExpandCloseBtn.gameObject.SetActive(true);
            mb_vOptionExpandContainer.SetActive(true);

            // With options expanded a search is allowed even with an empty name, so the button is
            // enabled unconditionally.
            GUIHelper.SetGameObjectGray(mb_vSearchBtn.gameObject, false);
            mb_vSearchBtn.enabled = true;
        }

        mb_vLocationLbl.text = GUIClanManager.Instance.GetLocationName(mb_vLocationID);

        mb_vMemberNumMinLbl.text = mb_iMemberMinNum.ToString();
        mb_vMemberNumMaxLbl.text = mb_iMemberMaxNum.ToString();

        mb_vHonorLbl.text = mb_iHonorNum.ToString();

        // Gray states mirror the early-return guards in the arrow handlers, so a gray arrow is one
        // whose click does nothing. Min may equal max: with both at 10, the min-right and max-left
        // arrows are both gray.
        GUIHelper.SetGameObjectGray(mb_vMemberNumMinLeftBtn, (mb_iMemberMinNum <= MINMEMNUM));
        GUIHelper.SetGameObjectGray(mb_vMemberNumMinRightBtn, (mb_iMemberMinNum >= mb_iMemberMaxNum));
        GUIHelper.SetGameObjectGray(mb_vMemberNumMaxLeftBtn, (mb_iMemberMaxNum <= mb_iMemberMinNum));
        GUIHelper.SetGameObjectGray(mb_vMemberNumMaxRightBtn, (mb_iMemberMaxNum >= MAXMEMNUM));
        GUIHelper.SetGameObjectGray(mb_vHonorLeftBtn, (mb_iHonorNum <= MINHONOR));
        GUIHelper.SetGameObjectGray(mb_vHonorRightBtn, (mb_iHonorNum >= MAXHONOR));

        if (mb_bOnlyCanJoined)
        {
            mb_vCanJoinSpr.spriteName = GUIHelper.UI_BTN_GREEN;
            mb_vCanJoinLbl.text = LangLocalize.Get("已打开");
        }
        else
        {
            mb_vCanJoinSpr.spriteName = GUIHelper.UI_BTN_RED;
            mb_vCanJoinLbl.text = LangLocalize.Get("关闭");
        }
    }

    public void OnOptionExpandBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
        mb_bOptionExpanded = true;
        OptionExpandContainerRefresh();
    }

    public void OnOptionExpandCloseBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f);
        mb_bOptionExpanded = false;
        OptionExpandContainerRefresh();
    }

    public void IlegalStrFilter()
    {
        // The stripped and filtered result is written back, so the field shows exactly the text a
        // search will send.
        string sInputStr = NGUIText.StripSymbols(mb_vInput.value);
        GameControllerHelper.ProcessllegalStr(ref sInputStr);

        mb_vInput.value = sInputStr;
    }

    public void OnSearchBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

        // Filtering first makes the request carry the cleaned text. The collapse afterwards grays
        // the button again if the cleaned input is empty.
        IlegalStrFilter();
        ToolKitNWHelper.Instance.RequestSearchClan(
            mb_vInput.value, mb_vLocationID, mb_iMemberMinNum, mb_iMemberMaxNum, mb_iHonorNum, mb_bOnlyCanJoined);

        mb_bOptionExpanded = false;
        OptionExpandContainerRefresh();
    }

    public void RefreshSearchResult()
    {
        mb_vScrollView.ResetPosition();
        // The scroll view is disabled while its transform is placed at (0, -125, 0) and the panel
        // clip offset is zeroed, then re-enabled, so each result set is laid out from the same
        // starting position.
        mb_vScrollView.enabled = false;

        mb_vScrollView.transform.localPosition = new Vector3(0.0f, -125.0f, 0.0f);
        mb_vPanel.clipOffset = new Vector2(0.0f, 0.0f);

        mb_vScrollView.enabled = true;

        mb_vClanList = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vSearchClanList;
        // An empty result hides the list and shows the no-result tip instead.
        if (mb_vClanList.Count <= 0)
        {
            mb_vWraper.gameObject.SetActive(false);
            mb_vSearchResultTipLbl.gameObject.SetActive(true);
            return;
        }
        mb_vWraper.gameObject.SetActive(true);
        mb_vSearchResultTipLbl.gameObject.SetActive(false);

        mb_vScrollView.gameObject.SetActive(true);

        mb_vWraper.onInitializeItem = RefreshItem;
        mb_iClanCount = mb_vClanList.Count;
        // Real indexes run from 0 down to minIndex, so it is set to -(count-1): 5 clans give -4,
        // and real indexes 0..-4 map through Mathf.Abs to list positions 0..4. A single clan
        // yields -1.
        mb_vWraper.minIndex = (MINMEMNUM >= mb_iClanCount) ? -1 : -(mb_iClanCount - 1);

        mb_vWraper.cullContent = false;

        mb_vWraper.SortBasedOnScrollMovement();
        // WrapContent repositions the children and calls onInitializeItem, which is RefreshItem,
        // for them.
        mb_vWraper.WrapContent();
    }

    public void RefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        // wrapIndex is the child slot; slots at or past the result count are hidden, e.g. 3
        // results with 6 slots hide slots 3 to 5.
        if (wrapIndex >= mb_iClanCount)
        {
            go.SetActive(false);
            return;
        }
        go.SetActive(true);
        // Mathf.Abs turns a negative real index into the list position, e.g. -2 reads entry 2.
        ST_ClanCommonInfo_PB vClan = mb_vClanList[Mathf.Abs(realIndex)];
        go.GetComponent<GUIClanListItem>().Refresh(vClan.ClanID, true);
    }

    public void OnMemberNumMinLeftBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

        // These guards match the gray states: min never drops below 1 or rises above max, and max
        // never drops below min or rises above 50.
        if (mb_iMemberMinNum <= 1)
        {
            return;
        }

        mb_iMemberMinNum--;

        OptionExpandContainerRefresh();
    }

    public void OnMemberNumMinRightBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

        if (mb_iMemberMinNum >= mb_iMemberMaxNum)
        {
            return;
        }

        mb_iMemberMinNum++;

        OptionExpandContainerRefresh();
    }

    public void OnMemberNumMaxLeftBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

        if (mb_iMemberMaxNum <= mb_iMemberMinNum)
        {
            return;
        }

        mb_iMemberMaxNum--;

        OptionExpandContainerRefresh();
    }

    public void OnMemberNumMaxRightBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
        if (mb_iMemberMaxNum >= MAXMEMNUM)
        {
            return;
        }

        mb_iMemberMaxNum++;

        OptionExpandContainerRefresh();
    }

    public void OnHonorLeftBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

        // Honor moves in steps of 400 and stops at the ends instead of wrapping: at 4000 a right
        // click would give 4400, so it does nothing.
        if (mb_iHonorNum - HONORSTEP < 0)
        {
            return;
        }

        mb_iHonorNum = mb_iHonorNum - HONORSTEP;

        OptionExpandContainerRefresh();
    }

    public void OnHonorRightBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

        if (mb_iHonorNum + HONORSTEP > MAXHONOR)
        {
            return;
        }

        mb_iHonorNum = mb_iHonorNum + HONORSTEP;

        OptionExpandContainerRefresh();
    }

    public void OnCanJoinLblBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
        mb_bOnlyCanJoined = !mb_bOnlyCanJoined;

        OptionExpandContainerRefresh();
    }

    public void onLocationSelectBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
        // The location picker receives this panel. SetLocation stores the chosen id, which the
        // next search sends, and redraws only the label.
        GUIClanManager.Instance.ClanSelectLocation.Show(this);
    }

    public void SetLocation(int id)
    {
        mb_vLocationID = id;
        mb_vLocationLbl.text = GUIClanManager.Instance.GetLocationName(mb_vLocationID);
    }

    public void Refresh()
    {

    }

    public void OnInputChange()
    {
        IlegalStrFilter();

        // Typing enables the button unless the field is empty while the options block is hidden,
        // matching the rule in OptionExpandContainerRefresh.
        if (mb_vInput.value == string.Empty && !mb_vOptionExpandContainer.activeSelf)
        {
            GUIHelper.SetGameObjectGray(mb_vSearchBtn.gameObject, true);
            mb_vSearchBtn.enabled = false;
        }
        else
        {
            GUIHelper.SetGameObjectGray(mb_vSearchBtn.gameObject, false);
            mb_vSearchBtn.enabled = true;
        }
    }
}
