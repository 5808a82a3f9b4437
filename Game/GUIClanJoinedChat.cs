/*
 * Shows the joined-clan event feed and its controls. Refresh rebuilds the table from the player's
 * clan event list by passing each event to an Add*EventItem method, which takes a row widget from
 * GUIClanManager, parents it under the table and records it as the last row. Card-request rows are
 * also kept in ScrollingRequestList, and the hint logic scans that list to count supportable
 * requests scrolled out above or below the view, or to spring the view toward them. mb_isOnMoving
 * decides whether LateUpdate recounts hints each frame; drags, the hint buttons and Refresh turn
 * it on, and stopping or the end of KeepMovingForLittleTime turns it off. Update rewrites the
 * online-count labels every frame, the card-request button is greyed with a per-second countdown
 * while a request timestamp is set, and mb_iUserStartFriendlyBattle picks which top bar is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class GUIClanJoinedChat : GUIBase
{
    /// <summary>
    /// Taken from the clan info in Refresh; used by the clan info button and by the cancel-battle
    /// request.
    /// </summary>
    private int                     mb_iClanID;
    public GameObject               mb_vTop;
    public GameObject               mb_vFriendlyBattleProcessTop;
    /// <summary>
    /// Row most recently attached by AttachToTable; Refresh and OnToBottomArrowClick read its y to
    /// decide how far to spring the view.
    /// </summary>
    private GUIBase                 mb_vTheLastOne;
    public UILabel                  mb_vClanNameLbl;
    public UISprite                 mb_vClanIconSpr;
    public UILabel                  mb_vHonorLbl;
    public UILabel                  mb_vCurUserCountLbl;
    public UILabel                  mb_vCurUserCountFBLbl;
    /// <summary>
    /// Event count at the last automatic scroll to the bottom; Refresh only updates it when that
    /// scroll actually happens.
    /// </summary>
    private int                     mb_iLastEventCount;
    public UIPanel                  mb_vPanel;
    public UIScrollView             mb_vScrollView;
    public UITable                  mb_vTable;
    private int                     mb_iSpringToYLocation;
    public GameObject               mb_vBtnHintTop;
    public GameObject               mb_vBtnHintBottom;
    public UILabel                  mb_vHintTopLbl;
    public UILabel                  mb_vHintBottomLbl;
    public UIInput                  mb_vChatInput;
    public UILabel                  mb_vChatHintLbl;
    public UIButton                 mb_vRequestTimeBtn;
    public UILabel                  mb_vRequestTimeHintLbl;
    public UILabel                  mb_vRequestTimeSpanLbl;
 
    //GUIClanScrollingRequest生成的VoteCount和界面上显示的Hint气泡个数同步维护;
    private List<GUIClanScrollingRequest>   mb_ScrollingRequestList;
    public List<GUIClanScrollingRequest> ScrollingRequestList
    {
        get
        {
            if(mb_ScrollingRequestList == null)
            {
                mb_ScrollingRequestList     = new List<GUIClanScrollingRequest>();
            }
            return mb_ScrollingRequestList;
        }
    }
    private bool                            mb_isOnMoving;  //当ScrollView在移动中时,允许调用CalcHintValue(),因为滚动的停止比较难检测;
                                                            //当ScrollView在静止时,只有滚动列表数据有变化时才调用CalcHintValue();
                                                            //CalcHintValue()是一个老耗时的计算过程,希望能少数量级的降低次数;

    private int                             mb_iTopHint;    //当前有几个GUIClanScrollingRequest可以被处理,但是在视线外面上面,用于计算Top气泡的个数;
    private int                             mb_iBottomHint; //当前有几个GUIClanScrollingRequest可以被处理,但是在视线外面下面,用于计算Bottom气泡的个数;
    
    /// <summary>
    /// NoBattle until AddBattleEventItem sees a battle started by this player, then that event's
    /// record id; ProcessFriendlyBattle sets -1, the value that selects the progress top bar.
    /// </summary>
    private int                             mb_iUserStartFriendlyBattle = NoBattle;
    private const int                      NoBattle = -10;
    private const int                      mb_iDefaultOnlineNum = 1;
    /// <summary>
    /// Refresh runs first so the rows exist before the hint handlers can fire. The hint buttons are
    /// assigned with = but the scroll delegates are added with +=, and Hide removes those two, so
    /// Show and Hide are expected to alternate.
    /// </summary>
    public override void Show()
    {
        base.Show();
        Refresh();
        
        UIEventListener.Get(mb_vBtnHintTop).onClick     = OnBtnHintTopClick;
        UIEventListener.Get(mb_vBtnHintBottom).onClick  = OnBtnHintBottomClick;

        mb_vScrollView.onDragStarted    += OnStartMoving;
        mb_vScrollView.onStoppedMoving  += OnStopMoving;
    }
    /// <summary>
    /// Walks the requests from last to first, keeping supportable rows whose y in view space (row y
    /// plus view y) is at least -30, and takes the largest absolute value among them. For example,
    /// with the view at 250 and rows at -300 and -100, the sums are -50 (skipped) and 150, so the
    /// first candidate stores abs(-100) = 100 and the target is 100 - 200 = -100.
    /// </summary>
    public void OnBtnHintTopClick(GameObject go)
    {
        float   aMovementLength = 0f;   //保存最下面所要至上移动的量;
        bool    isRefreshed     = false;
        int     j = ScrollingRequestList.Count - 1;
        if(j < 0)
        {
            j = 0;
        }
        for(;j >= 0;j--)    //因为我向上移动ScrollView,所以得到的ListSCR尾部的Y坐标绝对值比首部大;(可以当Y坐标值总是负数呢)
        {
            float   aY = ScrollingRequestList[j].transform.localPosition.y + mb_vScrollView.transform.localPosition.y;

            if(ScrollingRequestList[j].IsCanSupport() == false)
            {
                continue;
            }
            if(aY < -30)
            {
                continue;
            }
            if(isRefreshed == false)    //初始化存储的
            {
                aMovementLength     = Mathf.Abs(ScrollingRequestList[j].transform.localPosition.y);
                isRefreshed         = true;
            }
            else
            {
                aMovementLength     = Mathf.Max(Mathf.Abs(aMovementLength), Mathf.Abs(aY));
            }
        }
        // No row qualified, so the view is left where it is.
        if(isRefreshed == false)
        {
            return;
        }
        aMovementLength             -= 200;
        // SpringPanel animates the scroll view toward the target with strength 4; the coroutine
        // keeps hint counts updating while it moves.
        SpringPanel.Begin(this.mb_vScrollView.gameObject, new Vector3(0f, aMovementLength, 0f), 4);
        StartCoroutine(KeepMovingForLittleTime());
    }
    /// <summary>
    /// Waits one frame, then sets mb_isOnMoving for 1.5 seconds so LateUpdate recounts hints during
    /// a spring animation, and clears it at the end even if a drag set it in the meantime.
    /// </summary>
    private IEnumerator KeepMovingForLittleTime()
    {
        yield return 0;
        mb_isOnMoving   = true;
        yield return new WaitForSeconds(1.5f);
        mb_isOnMoving   = false;
    }
    /// <summary>
    /// Walks the requests from first to last, keeping supportable rows whose view-space y is below
    /// -700, and takes the smallest absolute value, which is the nearest such row. For example,
    /// with the view at 100 and rows at -900 and -1100, the sums are -800 and -1000, so 800 is kept
    /// and the target is 800 + 100 - 500 = 400.
    /// </summary>
    public void OnBtnHintBottomClick(GameObject go)
    {
        float   aMovementLength     = 0f;   //保存最上面所要至下移动的量;
        bool    isRefreshed         = false;

        for(int i = 0;i < ScrollingRequestList.Count; i++)  //因为我向下移动ScrollView,所以得到的ListSCR首部的Y坐标绝对值比尾部大;(可以当Y坐标值总是负数呢)
        {
            float   aY = ScrollingRequestList[i].transform.localPosition.y + mb_vScrollView.transform.localPosition.y;

            if(ScrollingRequestList[i].IsCanSupport() == false)
            {
                continue;
            }
            if(aY >= -700)
            {
                continue;
            }
            if(isRefreshed == false)
            {
                aMovementLength     = Mathf.Abs(aY);
                isRefreshed         = true;
            }
            else
            {
                aMovementLength     = Mathf.Min(Mathf.Abs(aMovementLength), Mathf.Abs(aY));
            }
        }
        if(isRefreshed == false)
        {
            return;
        }
        aMovementLength             = aMovementLength + mb_vScrollView.transform.localPosition.y - 500;
        SpringPanel.Begin(mb_vScrollView.gameObject, new Vector3(0f, aMovementLength, 0f), 4);
        StartCoroutine(KeepMovingForLittleTime());
    }
    public override void Hide()
    {
        base.Hide();

        this.mb_vScrollView.onDragStarted   -= OnStartMoving;
        this.mb_vScrollView.onStoppedMoving -= OnStopMoving;
        // Cleared so that no recount is pending when the window is shown again.
        mb_isOnMoving   = false;
    }
    public void OnStartMoving()
    {
        mb_isOnMoving   = true;
    }
    /// <summary>
    /// After a drag ends, the counts are recomputed and the bubbles redrawn even if the counts did
    /// not change.
    /// </summary>
    public void OnStopMoving()
    {
        mb_isOnMoving   = false;
        CalcHintValue();
        RefreshHint();
    }
    /// <summary>
    /// Runs every frame, but UpdateHintUI returns at once unless the view is marked as moving.
    /// </summary>
    private void LateUpdate()
    {
        UpdateHintUI();
    }
    private void UpdateHintUI()
    {
        if(mb_isOnMoving == false)
        {
            return;
        }
        if(CalcHintValue() ==  false)   //false的判断条件要结合被调用的时机:mb_isOnMoving = false之后容忍是这样;
        {
            this.mb_vBtnHintTop.SetActive(this.mb_iTopHint == 0);
            this.mb_vBtnHintBottom.SetActive(this.mb_iBottomHint == 0);
            return;
        }
        this.RefreshHint();
    }
    /// <summary>
    /// Counts supportable requests that IsOutTopView or IsOutBottomView reports for the current
    /// view y, and stores the totals in mb_iTopHint and mb_iBottomHint. A row counted as above is
    /// never also counted as below.
    /// </summary>
    private bool CalcHintValue()
    {
        bool    aIsChanged  = true;
        int     aTopHint    = 0;
        int     aBottomHint = 0;
        float   aViewY      = mb_vScrollView.transform.localPosition.y;
        for(int i = 0;i < ScrollingRequestList.Count;i++)
        {
            if(ScrollingRequestList[i].IsCanSupport() == false)
            {
                continue;
            }
            if(ScrollingRequestList[i].IsOutTopView(aViewY) == true)
            {
                aTopHint++;
            }
            else if(ScrollingRequestList[i].IsOutBottomView(aViewY) == true)
            {
                aBottomHint++;
            }
        }
        if(aTopHint != this.mb_iTopHint)
        {
            aIsChanged          = true;
            this.mb_iTopHint    = aTopHint; 
        }
        if(aBottomHint != this.mb_iBottomHint)
        {
            aIsChanged          = true;
            this.mb_iBottomHint = aBottomHint;
        }
        return aIsChanged;
    } 
    /// <summary>
    /// Each bubble (the label's parent) is shown only when its count is above zero, but both texts
    /// are written every time, including "0".
    /// </summary>
    private void RefreshHint()
    {
        mb_vHintTopLbl.transform.parent.gameObject.SetActive(this.mb_iTopHint > 0);
        mb_vHintBottomLbl.transform.parent.gameObject.SetActive(this.mb_iBottomHint > 0);

        mb_vHintTopLbl.text = this.mb_iTopHint.ToString();
        mb_vHintBottomLbl.text = this.mb_iBottomHint.ToString(); 
    }
    private void RequestClanOnlineNumber()
    {
        // The result is not read here; RefreshClanOnlineNumber reads
        // asset.mb_iUserClanOnlineNumber every frame.
        ToolKitNWHelper.Instance.RequestClanOnlineNumber();
    }
    /// <summary>
    /// Writes "online/total" to both the normal and the friendly-battle top bars.
    /// </summary>
    private void RefreshClanOnlineNumber()
    {
        int iOnline = 0;
        int iTotal = 0;
        ST_ClanDetailInfo_PB info = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset;
        AssetHelper.ClanAsset asset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
        // Falls back to "0/0" unless the online number lies between 1 and CommonInfo.Max. For
        // example, 5 online with Max 50 and Current 20 shows "5/20", while 0 online shows "0/0".
        if (asset != null && info != null && asset.mb_iUserClanOnlineNumber > 0 && asset.mb_iUserClanOnlineNumber <= info.CommonInfo.Max)
        {
            iOnline = asset.mb_iUserClanOnlineNumber;
            iTotal = info.CommonInfo.Current;
        }
        mb_vCurUserCountLbl.text = iOnline + "/" + iTotal;
        mb_vCurUserCountFBLbl.text = iOnline + "/" + iTotal;
    }

    private void RefreshBaseInfo()
    {
        ST_ClanDetailInfo_PB info = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset;
        if(info == null)
        {
            return;
        }
        mb_vClanNameLbl.text    = info.CommonInfo.Name;
        mb_vClanIconSpr.spriteName = GUIClanManager.Instance.GetFlagIcon(info.CommonInfo.Tag);
        mb_vHonorLbl.text       = info.CommonInfo.Honor.ToString();
        this.RequestClanOnlineNumber();

        // A positive timestamp means a card request is cooling down: the button is greyed and
        // disabled, and the hint label moves up 10 to make room for the countdown label.
        if(ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogAsset.CardRequestTimeStamp > 0)
        {
            GUIHelper.SetGameObjectGray(mb_vRequestTimeBtn.gameObject, true);
            mb_vRequestTimeBtn.enabled      = false;
            mb_vRequestTimeHintLbl.gameObject.transform.localPosition   = new Vector3(0, 10, 0);
            mb_vRequestTimeSpanLbl.gameObject.SetActive(true);
            // Stops any earlier countdown so that two coroutines do not tick the same label; this
            // stops every coroutine on this component, including KeepMovingForLittleTime.
            this.StopAllCoroutines();
            // Remaining time is the timestamp minus the seconds elapsed since the clan log was
            // refreshed locally. For example, a stamp of 300 refreshed 40 seconds ago leaves 260.
            int iTimeLeft                   = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogAsset.CardRequestTimeStamp - (ToolKitBaseTimeManager.Instance.GetCurrentSec() - ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogRefreshLocalTimeStamp);
            StartCoroutine(CardRequestTimeCount(iTimeLeft));
        }
        else
        {
            mb_vRequestTimeHintLbl.gameObject.transform.localPosition   = Vector3.zero;
            GUIHelper.SetGameObjectGray(mb_vRequestTimeBtn.gameObject, false);
            mb_vRequestTimeBtn.enabled      = true;
            mb_vRequestTimeSpanLbl.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the current value, then decrements it and waits one second, so a start of 3 shows 3, 2
    /// and 1 before the button is restored. A start of zero or less restores the button at once.
    /// </summary>
    private IEnumerator CardRequestTimeCount(int iTimeLeft)
    {
        while(iTimeLeft > 0)
        {
            mb_vRequestTimeSpanLbl.text =  ToolKitBaseHelper.GetTimeString(iTimeLeft--);
            yield return new WaitForSeconds(1);
        }
        GUIHelper.SetGameObjectGray(mb_vRequestTimeBtn.gameObject, false);
        mb_vRequestTimeBtn.enabled      = true;
        mb_vRequestTimeHintLbl.gameObject.transform.localPosition   = Vector3.zero;
        mb_vRequestTimeSpanLbl.gameObject.SetActive(false); 
    }

    public void Refresh()
    {
        ST_ClanDetailInfo_PB info = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset;
        if(info == null)
        {
            return;
        }

        // Reset before the rows are rebuilt; AddBattleEventItem may set it again while walking the
        // events.
        mb_iUserStartFriendlyBattle = NoBattle;

        mb_iClanID = info.CommonInfo.ClanID;

        GUIClanManager.Instance.DestroyJoinedChat();

        // Cleared here so the list holds only the card-request rows added below, which the hint
        // counts depend on.
        ScrollingRequestList.Clear();
        RefreshBaseInfo();
        // Event types 0 to 4 each go to their own Add method, and any other type adds no row.
        for(int i = 0; i < info.EventList.Count; i++)
        {
            ST_ClanEventEntry_PB        aClanEventEntry = info.EventList[i];
            if(aClanEventEntry.Type == 0)
            {
                AddRequestJoinClanEventItem(aClanEventEntry);
            }
            else if(aClanEventEntry.Type == 1)
            {
                AddTalkEventItem(aClanEventEntry);
            }
            else if(aClanEventEntry.Type == 2)
            {
                AddAllowJoinClanEventItem(aClanEventEntry);
            }
            else if(aClanEventEntry.Type == 3)
            {
                AddBattleEventItem(aClanEventEntry);
            }
            else if(aClanEventEntry.Type == 4)
            {
                AddRequestCardEventItem(aClanEventEntry);
            }
        }
        // -1 is reached here only when this player's last battle event has record id -1, so the
        // progress bar replaces the normal top bar.
        if(mb_iUserStartFriendlyBattle == -1)
        {
            this.mb_vTop.SetActive(false);
            this.mb_vFriendlyBattleProcessTop.SetActive(true);
        }
        else
        {
            this.mb_vTop.SetActive(true);
            this.mb_vFriendlyBattleProcessTop.SetActive(false);
        }

        // Lays out the new rows so that the y of mb_vTheLastOne read below reflects the rebuilt
        // table.
        mb_vTable.Reposition();

        // The view scrolls to the bottom only when the event count changed and the last row is
        // more than 520 deep. The target is the depth minus 520, so a last row at -800 springs the
        // view to 280. If the row is not that deep, the count is not stored and the check repeats
        // on the next Refresh.
        if(mb_iLastEventCount != info.EventList.Count)
        {
            if(System.Math.Abs((int)mb_vTheLastOne.transform.localPosition.y) > 520)
            {
                mb_iSpringToYLocation = (System.Math.Abs(System.Math.Abs((int)mb_vTheLastOne.transform.localPosition.y) - 520));
                SpringPanel.Begin(this.mb_vScrollView.gameObject, new Vector3(0f, mb_iSpringToYLocation, 0f), 5);
                mb_iLastEventCount = info.EventList.Count;
            }
        }

        // Keeps the hint counts updating while the rebuilt list and any spring settle.
        StartCoroutine(KeepMovingForLittleTime());
    }
    /// <summary>
    /// Uses the same spring-to-bottom calculation as Refresh, but without the event-count check.
    /// </summary>
    public void OnToBottomArrowClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        if(System.Math.Abs((int)mb_vTheLastOne.transform.localPosition.y) > 520)
        {
            mb_iSpringToYLocation = (System.Math.Abs(System.Math.Abs((int)mb_vTheLastOne.transform.localPosition.y) - 520));
            SpringPanel.Begin(this.mb_vScrollView.gameObject, new Vector3(0f, mb_iSpringToYLocation, 0f), 5);
        }
    }
    /// <summary>
    /// Setting parent keeps the world position, so the earlier localPosition is written back to
    /// keep the row's local offset. Scale and rotation are then reset, and the row becomes the last
    /// row.
    /// </summary>
    private void AttachToTable(GUIBase vGUI)
    {
        Vector3 aNormalYPosition = vGUI.transform.localPosition;
        vGUI.transform.parent = mb_vTable.transform;
        vGUI.transform.localPosition = aNormalYPosition;
        vGUI.transform.localScale = Vector3.one;
        vGUI.transform.localRotation = Quaternion.identity;
        mb_vTheLastOne = vGUI;
    }
    private void AddRequestJoinClanEventItem(ST_ClanEventEntry_PB vClanEventEntry)
    {
        GUIClanScrollingApply   gui_requestEvent   = GUIClanManager.Instance.ClanScrollingApply;
        this.AttachToTable(gui_requestEvent);

        gui_requestEvent.Refresh(this.mb_iClanID, vClanEventEntry);
    }
    private void AddTalkEventItem(ST_ClanEventEntry_PB vClanEventEntry)
    {
        GUIClanScrollingChat talkEvent   = GUIClanManager.Instance.ClanScrollingChat;
        this.AttachToTable(talkEvent);

        talkEvent.Refresh(GUIClanManager.ClanEventType.CLAN_EVENT_CLAN_TALK, vClanEventEntry);
    }
    private void AddAllowJoinClanEventItem(ST_ClanEventEntry_PB vClanEventEntry)
    {
        AssetHelper.ClanAsset vClanAsset            = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
        AssetHelper.ClanAsset.AllowedJoinClanEventAsset    evenAsset    = vClanAsset.GetAllowedJoinClanEventFromPara(vClanEventEntry.Para);
        evenAsset.mb_sName      = evenAsset.mb_sName + LangLocalize.Get("加入了联盟");
        GUIClanScrollingInfo    gui_joinEvent   = GUIClanManager.Instance.ClanScrollingInfo;
        this.AttachToTable(gui_joinEvent);

        gui_joinEvent.Refresh(evenAsset);
    }
    private void AddRequestCardEventItem(ST_ClanEventEntry_PB vClanEventEntry)
    {
        GUIClanScrollingRequest     gui_requestEvent   = GUIClanManager.Instance.ClanScrollingRequest;
        this.AttachToTable(gui_requestEvent);

        gui_requestEvent.Refresh(vClanEventEntry);
        // Only card-request rows enter this list, so the hint bubbles and hint-button scrolling
        // consider only them.
        this.ScrollingRequestList.Add(gui_requestEvent);
    }
    private void AddBattleEventItem(ST_ClanEventEntry_PB vClanEventEntry)
    {
        AssetHelper.ClanAsset vClanAsset            = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
        AssetHelper.ClanAsset.BattleEventAsset battleEvent     = vClanAsset.GetBattleEventFromPara(vClanEventEntry.Para);
        // When this player has started several battles, the last one in the event list wins.
        if(vClanEventEntry.SourceUID == ControlCenter.Instance.mb_vPlayer.UID)
        {
            this.mb_iUserStartFriendlyBattle   = battleEvent.mb_iRecordId;
        }
        // A record id of -1 or 0 shows a friendly-battle row and a positive id shows a record row;
        // any other id adds no row, although the field above may still have been set.
        if(battleEvent.mb_iRecordId == -1 || battleEvent.mb_iRecordId == 0)
        {
            GUIClanScrollingFB scrollFB   = GUIClanManager.Instance.ClanScrollingFB;
            this.AttachToTable(scrollFB);

            scrollFB.Refresh(GUIClanManager.ClanEventType.CLAN_EVENT_CLAN_BATTLE, vClanEventEntry);
        }
        else if(battleEvent.mb_iRecordId > 0)
        {
            GUIClanScrollingFBRecord scrollFBRecord   = GUIClanManager.Instance.ClanScrollingFBRecord;
            this.AttachToTable(scrollFBRecord);

            scrollFBRecord.Refresh(GUIClanManager.ClanEventType.CLAN_EVENT_CLAN_BATTLE, vClanEventEntry);
        }
    }
    public void IlegalStrFilter()
    {
        // Strips NGUI symbol codes first, then lets ProcessllegalStr rewrite the text in place
        // through ref, and writes the result back to the input.
        string strFilter        = NGUIText.StripSymbols(mb_vChatInput.value);
        GameControllerHelper.ProcessllegalStr(ref strFilter);
        mb_vChatInput.value     = strFilter;
    }
    public void OnChatBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        // The first click opens the input and changes the button caption; a click while the input
        // is open submits it.
        if(!this.mb_vChatInput.gameObject.activeSelf)
        {
            this.mb_vChatInput.isSelected           = true;
            this.mb_vChatInput.gameObject.SetActive(true);
            this.mb_vChatHintLbl.text               = LangLocalize.Get("发送");
        }
        else
        {
            this.OnSubmitChatInput();
        }
    }
    public void OnSubmitChatInput()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        // Filtered before being read, so only the cleaned text is sent. Empty text sends nothing,
        // but the input is always hidden, cleared and its caption reset.
        IlegalStrFilter();
        string aTalkContent                     = mb_vChatInput.value;
        this.mb_vChatInput.gameObject.SetActive(false);
        if(aTalkContent != string.Empty)
        {
            ToolKitNWHelper.Instance.RequestOpJoinClan(aTalkContent);
        }
        this.mb_vChatInput.isSelected           = false;
        this.mb_vChatHintLbl.text               = LangLocalize.Get("聊天");
        mb_vChatInput.value                     = string.Empty;
    }
    public void OnFriendlyBattleClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        GUIClanManager.Instance.ClanFriendlyBattleDialog.Show(this);
    }
    public void OnCancelFriendlyBattle()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        this.mb_vTop.SetActive(true);
        this.mb_vFriendlyBattleProcessTop.SetActive(false);

        BattleManager.Instance.ResultMode           = BattleManager.BattleResultMode.BRM_NORMAL;
        GUIClanManager.Instance.mb_vFrendlyBattleProcessing = false;

        ST_ClanDetailInfo_PB info = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset;
        ST_ClanEventEntry_PB myUnFinishBattle = null;
        // Looks for this player's battle events with record id -1, and the last one found is
        // cancelled by its EventID. If none is found, no request is sent.
        // mb_iUserStartFriendlyBattle stays as it is until the next Refresh.
        foreach(ST_ClanEventEntry_PB aClanEventEntry in info.EventList)
        {
            if(aClanEventEntry.Type == 3)
            {
                AssetHelper.ClanAsset vClanAsset            = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
                AssetHelper.ClanAsset.BattleEventAsset battleEvent     = vClanAsset.GetBattleEventFromPara(aClanEventEntry.Para);
                if(battleEvent.mb_iRecordId == -1 && aClanEventEntry.SourceUID == ControlCenter.Instance.mb_vPlayer.UID)
                {
                    myUnFinishBattle = aClanEventEntry;
                }
            }
        }

        if(myUnFinishBattle != null)
        {
            ToolKitNWHelper.Instance.RequestCancelClanBattle(mb_iClanID, myUnFinishBattle.EventID);
        }
    }
    /// <summary>
    /// Called by GUIClanFriendlyBattleDialog once it has sent the challenge: the top bar shows the
    /// battle-progress bar until the battle starts or OnCancelFriendlyBattle undoes it.
    /// </summary>
    public void ProcessFriendlyBattle()
    {
        this.mb_iUserStartFriendlyBattle = -1;
        this.mb_vTop.SetActive(false);
        this.mb_vFriendlyBattleProcessTop.SetActive(true);
    }
    public void OnRequestCardBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        GUIClanManager.Instance.ClanRequestCard.Show();
    }
    public void OnClanInfoBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        GUIClanManager.Instance.ShowClanInfo(this.mb_iClanID);
    }
    public void OnClickPlayer()
    {
    }
    /// <summary>
    /// Polls every frame, so the labels follow the online number without being notified of changes.
    /// </summary>
    private void Update()
    {
        this.RefreshClanOnlineNumber();
    }
}
