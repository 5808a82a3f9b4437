/*
 * Acts as the single access point for the clan screens. It allocates each clan panel through
 * GUIFactory on first use, keeps the reference, and offers helpers that turn clan enums and config
 * IDs into localized text or icon names. Show and Refresh choose between the not-joined and joined
 * main panels by checking whether the player holds a clan asset in ControlCenter. Scrolling-list
 * rows work differently: each property read allocates a fresh instance and records it in a
 * per-type list, so DestroyJoinedChat can free them all together. A friendly-battle replay sets a
 * flag and switches scene, and ResumeAfterFriendlyBattle later uses that flag to reopen the joined
 * panel.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class GUIClanManager
{
    /// <summary>
    /// Selects which main panel DisplayProperView shows. The three NotJoined values map to the
    /// not-joined panel and the two Joined values map to the joined panel. NONE maps to neither, so
    /// neither panel is shown or hidden.
    /// </summary>
    public enum GUIType
    {
        NONE = 0,
        NotJoinedClan,
        NotJoinedCreate,
        NotJoinedSearch,
        JoinedChat,
        JoinedSearch,
    }

    /// <summary>
    /// Values match the integer Title stored on each member entry, which GetUserTitleInClan casts
    /// directly. It returns -1 when the local player is not in the member list.
    /// </summary>
    public enum ClanTitleType
    {
        CTT_NOTMEMBER = -1,
        CTT_CHIEF = 0,
        CTT_VICE_CHIEF = 1,
        CTT_ELITE = 2,
        CTT_NORMAL = 3,
    }

    public enum ClanEventType
    {
        CLAN_EVENT_REQUEST_JOIN_CLAN = 0,
        CLAN_EVENT_CLAN_TALK = 1,
        CLAN_EVENT_ALLOWED_JOIN_CLAN = 2,
        CLAN_EVENT_CLAN_BATTLE = 3,
        CLAN_EVENT_CLAN_CARD_REQUEST = 4,
        CLAN_EVENT_QUIT_CLAN = 5,
    }

    /// <summary>
    /// GetClanTypeDesc maps each of these values to a localized label, and any other integer gives
    /// an empty string.
    /// </summary>
    public enum ClanEnterType
    {
        CET_ALL = 0,
        CET_ALLOW = 1,//允许申请加入
        CET_DENY = 2,//不允许加入
    }

    public enum ClanBattleStatus
    {
        CLAN_BATTLE_WAITINGFORBEGIN = -1,
        CLAN_BATTLE_INBATTLE = 0,
    }

    public enum FBRecordType
    {
        NONE = 0,
        Replay,
        ShowInfo,
    }

    /// <summary>
    /// The panels below are created on first property access and reused until Destroy. A null field
    /// means the panel has never been allocated, and Hide, IsVisible and Refresh treat that as
    /// hidden.
    /// </summary>
    private GUIClanNotJoined mb_vGUIClanNotJoined;
    private GUIClanInfo mb_vGUIClanInfo;
    private GUIClanJoined mb_vGUIClanJoined;
    private GUIClanApply mb_vClanApply;
    private GUIClanFriendlyBattleDialog mb_vClanFriendlyBattleDialog;
    private GUIClanRequestCard mb_vClanRequestCard;
    private GUIClanSetting mb_vClanSetting;
    private GUIClanSelectLocation mb_vClanSelectLocation;
    private GUIClanSelectFlag mb_vClanSelectFlag;
    private GUIClanNotify mb_vClanNotify;
    private GUIClanFBResult mb_vClanFBResult;

    private GUIBase mb_vCurShowedGUI;
    /// <summary>
    /// Set by ReplayFriendBattle before the scene change and cleared by ResumeAfterFriendlyBattle
    /// once the joined panel is reopened.
    /// </summary>
    public bool mb_vFrendlyBattleProcessing;
    public static FBRecordType mb_vCurFBRecordType = FBRecordType.NONE;
    /// <summary>
    /// Replaced from the player's clan asset each time DisplayProperView runs, so a value passed to
    /// SetType lasts only until the next Show or Refresh.
    /// </summary>
    private GUIClanManager.GUIType mb_vCurGUIType = GUIClanManager.GUIType.NotJoinedClan;

    // simple singleton
    private static GUIClanManager mb_skInstance = new GUIClanManager();
    /// <summary>
    /// The instance is created by the static field initializer, so every caller shares the same
    /// object and its cached panels and row lists.
    /// </summary>
    public static GUIClanManager Instance
    {
        get
        {
            return GUIClanManager.mb_skInstance;
        }
    }

    /// <summary>
    /// Compares against each named title in turn and passes a fixed key to LangLocalize.Get.
    /// CTT_NOTMEMBER, or any unmapped value, falls through to an empty string rather than an error.
    /// </summary>
    public string GetTitleDesc(GUIClanManager.ClanTitleType type)
    {
        if (type == GUIClanManager.ClanTitleType.CTT_CHIEF)
        {
            return LangLocalize.Get("盟主");
        }
        else if (type == GUIClanManager.ClanTitleType.CTT_VICE_CHIEF)
        {
            return LangLocalize.Get("副盟主");
        }
        else if (type == GUIClanManager.ClanTitleType.CTT_ELITE)
        {
            return LangLocalize.Get("长老");
        }
        else if (type == GUIClanManager.ClanTitleType.CTT_NORMAL)
        {
            return LangLocalize.Get("成员");
        }
        return string.Empty;
    }
    /// <summary>
    /// Scans the member list for the entry whose UID equals the local player's UID and casts its
    /// Title straight to the enum, so a Title of 1 gives CTT_VICE_CHIEF. If no entry matches, it
    /// returns CTT_NOTMEMBER. Unlike GetMemberFromMemberList, it uses the detail info and its
    /// MemberList without a null check, so callers must pass a populated object.
    /// </summary>
    public GUIClanManager.ClanTitleType GetUserTitleInClan(ST_ClanDetailInfo_PB vDetaiInfo)
    {
        foreach (ST_ClanMemberEntry_PB member in vDetaiInfo.MemberList)
        {
            if (member.UID == ControlCenter.Instance.mb_vPlayer.UID)
            {
                return (GUIClanManager.ClanTitleType)member.Title;
            }
        }
        return GUIClanManager.ClanTitleType.CTT_NOTMEMBER;
    }
    public string GetClanTypeDesc(GUIClanManager.ClanEnterType type)
    {
        if (type == GUIClanManager.ClanEnterType.CET_ALL)
        {
            return LangLocalize.Get("允许任何人");
        }
        if (type == GUIClanManager.ClanEnterType.CET_ALLOW)
        {
            return LangLocalize.Get("需要批准");
        }
        if (type == GUIClanManager.ClanEnterType.CET_DENY)
        {
            return LangLocalize.Get("不可加入");
        }
        return string.Empty;
    }
    /// <summary>
    /// Looks up the ID in the clan location config table and localizes the stored location key. The
    /// entry is dereferenced directly, so the ID must exist in the table.
    /// </summary>
    public string GetLocationName(int iLocationType)
    {
        ConfigClanLocationList.DataEntry data = ToolKitBaseDBManager.Instance.ConfigInfoClanLocationList.GetEntryPtr(iLocationType);
        return LangLocalize.Get(data.mb_vLocation);
    }
    /// <summary>
    /// Returns the raw icon name from the clan flag config, without localization. As with
    /// locations, the ID must exist in the table.
    /// </summary>
    public string GetFlagIcon(int iFlagID)
    {
        ConfigClanFlagList.DataEntry data = ToolKitBaseDBManager.Instance.ConfigInfoClanFlagList.GetEntryPtr(iFlagID);
        return data.mb_vIcon;
    }
    /// <summary>
    /// Besides allocating the panel, the first access sends a request for the clan list. The list
    /// is therefore requested once per allocation, not on every read.
    /// </summary>
    public GUIClanNotJoined ClanNotJoined
    {
        get
        {
            if (this.mb_vGUIClanNotJoined == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanNotJoined>("GUIClanNotJoined", ref this.mb_vGUIClanNotJoined);
                ToolKitNWHelper.Instance.RequestGetClanList();
            }
            return this.mb_vGUIClanNotJoined;
        }
    }
    /// <summary>
    /// This getter and the cached panel getters after it share one pattern: the first read
    /// allocates the panel by prefab name through GUIFactory, and later reads return the stored
    /// reference.
    /// </summary>
    public GUIClanInfo ClanInfo
    {
        get
        {
            if (this.mb_vGUIClanInfo == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanInfo>("GUIClanInfo", ref this.mb_vGUIClanInfo);
            }
            return this.mb_vGUIClanInfo;
        }
    }
    public GUIClanApply ClanJoinApply
    {
        get
        {
            if (this.mb_vClanApply == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanApply>("GUIClanApply", ref this.mb_vClanApply);
            }
            return this.mb_vClanApply;
        }
    }
    public GUIClanSetting ClanSetting
    {
        get
        {
            if (this.mb_vClanSetting == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanSetting>("GUIClanSetting", ref this.mb_vClanSetting);
            }
            return this.mb_vClanSetting;
        }
    }
    public GUIClanNotify ClanNotify
    {
        get
        {
            if (this.mb_vClanNotify == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanNotify>("GUIClanNotify", ref this.mb_vClanNotify);
            }
            return this.mb_vClanNotify;
        }
    }
    public GUIClanJoined ClanJoined
    {
        get
        {
            if (this.mb_vGUIClanJoined == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanJoined>("GUIClanJoined", ref this.mb_vGUIClanJoined);
            }
            return this.mb_vGUIClanJoined;
        }
    }
    public GUIClanSelectLocation ClanSelectLocation
    {
        get
        {
            if (this.mb_vClanSelectLocation == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanSelectLocation>("GUIClanSelectLocation", ref this.mb_vClanSelectLocation);
            }
            return this.mb_vClanSelectLocation;
        }
    }
    public GUIClanSelectFlag ClanSelectFlag
    {
        get
        {
            if (this.mb_vClanSelectFlag == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanSelectFlag>("GUIClanSelectFlag", ref this.mb_vClanSelectFlag);
            }
            return this.mb_vClanSelectFlag;
        }
    }
    public GUIClanRequestCard ClanRequestCard
    {
        get
        {
            if (this.mb_vClanRequestCard == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanRequestCard>("GUIClanRequestCard", ref this.mb_vClanRequestCard);
            }
            return this.mb_vClanRequestCard;
        }
    }
    public GUIClanFriendlyBattleDialog ClanFriendlyBattleDialog
    {
        get
        {
            if (this.mb_vClanFriendlyBattleDialog == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanFriendlyBattleDialog>("GUIClanFriendlyBattleDialog", ref this.mb_vClanFriendlyBattleDialog);
            }
            return this.mb_vClanFriendlyBattleDialog;
        }
    }
    /// <summary>
    /// Tracks every row allocated by ClanScrollingRequest so DestroyJoinedChat can free them. The
    /// list only grows until that call.
    /// </summary>
    private List<GUIClanScrollingRequest> mb_vGUIClanScrollingRequestList = new List<GUIClanScrollingRequest>();
    /// <summary>
    /// Unlike the cached panels, each read allocates a new row and appends it to the list, so
    /// reading the property twice creates two widgets. The apply, record, chat, info,
    /// friendly-battle record and friendly-battle rows below follow the same pattern with their own
    /// lists.
    /// </summary>
    public GUIClanScrollingRequest ClanScrollingRequest
    {
        get
        {
            GUIClanScrollingRequest vNewGUIClanScrollingRequest = null;
            GUIFactory.Instance.AllocGUI<GUIClanScrollingRequest>("GUIClanScrollingRequest", ref vNewGUIClanScrollingRequest);
            this.mb_vGUIClanScrollingRequestList.Add(vNewGUIClanScrollingRequest);
            return vNewGUIClanScrollingRequest;
        }
    }
    private List<GUIClanScrollingApply> mb_vGUIClanScrollingApplyList = new List<GUIClanScrollingApply>();
    public GUIClanScrollingApply ClanScrollingApply
    {
        get
        {
            GUIClanScrollingApply vNewGUIClanScrollingApply = null;
            GUIFactory.Instance.AllocGUI<GUIClanScrollingApply>("GUIClanScrollingApply", ref vNewGUIClanScrollingApply);
            this.mb_vGUIClanScrollingApplyList.Add(vNewGUIClanScrollingApply);
            return vNewGUIClanScrollingApply;
        }
    }
    private List<GUIClanScrollingRecord> mb_vGUIClanScrollingRecordList = new List<GUIClanScrollingRecord>();
    public GUIClanScrollingRecord ClanScrollingRecord
    {
        get
        {
            GUIClanScrollingRecord vNewGUIClanScrollingRecord = null;
            GUIFactory.Instance.AllocGUI<GUIClanScrollingRecord>("GUIClanScrollingRecord", ref vNewGUIClanScrollingRecord);
            this.mb_vGUIClanScrollingRecordList.Add(vNewGUIClanScrollingRecord);
            return vNewGUIClanScrollingRecord;
        }
    }
    private List<GUIClanScrollingChat> mb_vGUIClanScrollingChatList = new List<GUIClanScrollingChat>();
    public GUIClanScrollingChat ClanScrollingChat
    {
        get
        {
            GUIClanScrollingChat vNewGUIClanScrollingChat = null;
            GUIFactory.Instance.AllocGUI<GUIClanScrollingChat>("GUIClanScrollingChat", ref vNewGUIClanScrollingChat);
            this.mb_vGUIClanScrollingChatList.Add(vNewGUIClanScrollingChat);
            return vNewGUIClanScrollingChat;
        }
    }
    private List<GUIClanScrollingInfo> mb_vGUIClanScrollingInfoList = new List<GUIClanScrollingInfo>();
    public GUIClanScrollingInfo ClanScrollingInfo
    {
        get
        {
            GUIClanScrollingInfo vNewGUIClanScrollingInfo = null;
            GUIFactory.Instance.AllocGUI<GUIClanScrollingInfo>("GUIClanScrollingInfo", ref vNewGUIClanScrollingInfo);
            this.mb_vGUIClanScrollingInfoList.Add(vNewGUIClanScrollingInfo);
            return vNewGUIClanScrollingInfo;
        }
    }
    private List<GUIClanScrollingFBRecord> mb_vGUIClanScrollingFBRecordList = new List<GUIClanScrollingFBRecord>();
    public GUIClanScrollingFBRecord ClanScrollingFBRecord
    {
        get
        {
            GUIClanScrollingFBRecord vNewGUIClanScrollingFBRecord = null;
            GUIFactory.Instance.AllocGUI<GUIClanScrollingFBRecord>("GUIClanScrollingFBRecord", ref vNewGUIClanScrollingFBRecord);
            this.mb_vGUIClanScrollingFBRecordList.Add(vNewGUIClanScrollingFBRecord);
            return vNewGUIClanScrollingFBRecord;
        }
    }
    private List<GUIClanScrollingFB> mb_vGUIClanScrollingFBList = new List<GUIClanScrollingFB>();
    public GUIClanScrollingFB ClanScrollingFB
    {
        get
        {
            GUIClanScrollingFB vNewGUIClanScrollingFB = null;
            GUIFactory.Instance.AllocGUI<GUIClanScrollingFB>("GUIClanScrollingFB", ref vNewGUIClanScrollingFB);
            this.mb_vGUIClanScrollingFBList.Add(vNewGUIClanScrollingFB);
            return vNewGUIClanScrollingFB;
        }
    }
    /// <summary>
    /// Cached like the other panels. ShowFBResultInfo goes through this getter when the field is
    /// still null.
    /// </summary>
    public GUIClanFBResult ClanFBResult
    {
        get
        {
            if (this.mb_vClanFBResult == null)
            {
                GUIFactory.Instance.AllocGUI<GUIClanFBResult>("GUIClanFBResult", ref this.mb_vClanFBResult);
            }
            return this.mb_vClanFBResult;
        }
    }
    /// <summary>
    /// Stores the requested view type. DisplayProperView recomputes it from the player's clan
    /// asset, so this value alone does not decide which panel Show opens.
    /// </summary>
    public void SetType(GUIClanManager.GUIType vType)
    {
        this.mb_vCurGUIType = vType;
    }
    /// <summary>
    /// Opens the info panel in NORMAL mode for the given clan, allocating the panel first if
    /// needed.
    /// </summary>
    public void ShowClanInfo(int iClanID)
    {
        ClanInfo.Show(iClanID, GUIClanInfo.ClanInfoOpenningType.NORMAL);
    }
    public void Show()
    {
        DisplayProperView();
    }
    /// <summary>
    /// Derives the view type from whether the player has a clan asset, then shows one main panel
    /// and hides the other. Both properties are read, so this call allocates both panels. The first
    /// allocation of the not-joined panel also requests the clan list.
    /// </summary>
    private void DisplayProperView()
    {
        if (!ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserHaveClanAsset)
        {
            mb_vCurGUIType = GUIClanManager.GUIType.NotJoinedClan;
        }
        else
        {
            mb_vCurGUIType = GUIClanManager.GUIType.JoinedChat;
        }

        if (mb_vCurGUIType == GUIClanManager.GUIType.NotJoinedClan || mb_vCurGUIType == GUIClanManager.GUIType.NotJoinedCreate || mb_vCurGUIType == GUIClanManager.GUIType.NotJoinedSearch)
        {
            ClanNotJoined.Show();
            ClanJoined.Hide();
        }
        else if (mb_vCurGUIType == GUIClanManager.GUIType.JoinedChat || mb_vCurGUIType == GUIClanManager.GUIType.JoinedSearch)
        {
            ClanNotJoined.Hide();
            ClanJoined.Show();
        }
    }
    /// <summary>
    /// Runs after a friendly-battle replay. It returns early unless ReplayFriendBattle set the
    /// flag, and also when a main panel is already visible, in which case the flag stays set.
    /// Otherwise it clears the flag and reopens the joined panel, the only panel a replay can start
    /// from.
    /// </summary>
    public void ResumeAfterFriendlyBattle()
    {
        if (!mb_vFrendlyBattleProcessing)
            return;

        if (IsVisible())
            return;

        mb_vFrendlyBattleProcessing = false;

        ClanJoined.Show();
    }
    /// <summary>
    /// Only the two main panels count. An open dialog, such as the info panel, does not make this
    /// return true, and unallocated panels count as not visible.
    /// </summary>
    public bool IsVisible()
    {
        if (null != mb_vGUIClanNotJoined && mb_vGUIClanNotJoined.IsVisibled)
        {
            return true;
        }
        if (null != mb_vGUIClanJoined && mb_vGUIClanJoined.IsVisibled)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Hides each panel that has been allocated and skips null fields, so no panel is created just
    /// to be hidden. The scrolling rows are not touched here.
    /// </summary>
    public void Hide()
    {
        if (null != mb_vGUIClanNotJoined)
        {
            mb_vGUIClanNotJoined.Hide();
        }
        if (null != mb_vGUIClanJoined)
        {
            mb_vGUIClanJoined.Hide();
        }
        if(mb_vGUIClanInfo != null)
        {
            mb_vGUIClanInfo.Hide();
        }
        if(mb_vClanApply != null)
        {
            mb_vClanApply.Hide();
        }
        if (mb_vClanFriendlyBattleDialog != null)
        {
            mb_vClanFriendlyBattleDialog.Hide();
        }
        if(mb_vClanRequestCard != null)
        {
            mb_vClanRequestCard.Hide();
        }
        if(mb_vClanSetting != null)
        {
            mb_vClanSetting.Hide();
        }
        if(mb_vClanSelectLocation != null)
        {
            mb_vClanSelectLocation.Hide();
        }
        if(mb_vClanSelectFlag != null)
        {
            mb_vClanSelectFlag.Hide();
        }
        if (mb_vClanNotify != null)
        {
            mb_vClanNotify.Hide();
        }
        if(mb_vGUIClanNotJoined != null)
        {
            mb_vGUIClanNotJoined.Hide();
        }
        if(mb_vGUIClanJoined != null)
        {
            mb_vGUIClanJoined.Hide();
        }
    }
    /// <summary>
    /// Frees every scrolling row allocated through the properties above and empties each list, so
    /// later calls do not destroy the same rows again. Each row is copied to a local first because
    /// a foreach iteration variable cannot be passed by ref.
    /// </summary>
    public void DestroyJoinedChat()
    {
        foreach (GUIClanScrollingRequest request in this.mb_vGUIClanScrollingRequestList)
        {
            GUIClanScrollingRequest m_request = request;
            GUIFactory.Instance.DestroyGUI<GUIClanScrollingRequest>(ref m_request);
        }
        this.mb_vGUIClanScrollingRequestList.Clear();

        foreach (GUIClanScrollingApply apply in this.mb_vGUIClanScrollingApplyList)
        {
            GUIClanScrollingApply m_apply = apply;
            GUIFactory.Instance.DestroyGUI<GUIClanScrollingApply>(ref m_apply);
        }
        this.mb_vGUIClanScrollingApplyList.Clear();

        foreach (GUIClanScrollingRecord record in this.mb_vGUIClanScrollingRecordList)
        {
            GUIClanScrollingRecord m_record = record;
            GUIFactory.Instance.DestroyGUI<GUIClanScrollingRecord>(ref m_record);
        }
        this.mb_vGUIClanScrollingRecordList.Clear();

        foreach (GUIClanScrollingChat chat in this.mb_vGUIClanScrollingChatList)
        {
            GUIClanScrollingChat m_chat = chat;
            GUIFactory.Instance.DestroyGUI<GUIClanScrollingChat>(ref m_chat);
        }
        this.mb_vGUIClanScrollingChatList.Clear();

        foreach (GUIClanScrollingInfo info in this.mb_vGUIClanScrollingInfoList)
        {
            GUIClanScrollingInfo m_info = info;
            GUIFactory.Instance.DestroyGUI<GUIClanScrollingInfo>(ref m_info);
        }
        this.mb_vGUIClanScrollingInfoList.Clear();

        foreach (GUIClanScrollingFBRecord fbrecord in this.mb_vGUIClanScrollingFBRecordList)
        {
            GUIClanScrollingFBRecord m_fbrecord = fbrecord;
            GUIFactory.Instance.DestroyGUI<GUIClanScrollingFBRecord>(ref m_fbrecord);
        }
        this.mb_vGUIClanScrollingFBRecordList.Clear();

        foreach (GUIClanScrollingFB fb in this.mb_vGUIClanScrollingFBList)
        {
            GUIClanScrollingFB m_fb = fb;
            GUIFactory.Instance.DestroyGUI<GUIClanScrollingFB>(ref m_fb);
        }
        this.mb_vGUIClanScrollingFBList.Clear();
    }
    /// <summary>
    /// Frees the allocated dialog panels first, then all scrolling rows through DestroyJoinedChat,
    /// and the two main panels last. Only fields that are not null are passed to DestroyGUI.
    /// </summary>
    public void Destroy()
    {
        if (this.mb_vGUIClanInfo != null)
        {
            GUIFactory.Instance.DestroyGUI<GUIClanInfo>(ref this.mb_vGUIClanInfo);
        }
        if (this.mb_vClanApply != null)
        {
            GUIFactory.Instance.DestroyGUI<GUIClanApply>(ref this.mb_vClanApply);
        }
        if (this.mb_vClanFriendlyBattleDialog != null)
        {
            GUIFactory.Instance.DestroyGUI<GUIClanFriendlyBattleDialog>(ref this.mb_vClanFriendlyBattleDialog);
        }
        if (this.mb_vClanRequestCard != null)
        {
            GUIFactory.Instance.DestroyGUI<GUIClanRequestCard>(ref this.mb_vClanRequestCard);
        }
        if (this.mb_vClanSetting != null)
        {
            GUIFactory.Instance.DestroyGUI<GUIClanSetting>(ref this.mb_vClanSetting);
        }
        if (this.mb_vClanSelectLocation != null)
        {
            GUIFactory.Instance.DestroyGUI<GUIClanSelectLocation>(ref this.mb_vClanSelectLocation);
        }
        if (this.mb_vClanSelectFlag != null)
        {
            GUIFactory.Instance.DestroyGUI<GUIClanSelectFlag>(ref this.mb_vClanSelectFlag);
        }
        if (this.mb_vClanNotify != null)
        {
            GUIFactory.Instance.DestroyGUI<GUIClanNotify>(ref this.mb_vClanNotify);
        }

        GUIClanManager.Instance.DestroyJoinedChat();

        if (this.mb_vGUIClanNotJoined != null)
        {
            GUIFactory.Instance.DestroyGUI<GUIClanNotJoined>(ref this.mb_vGUIClanNotJoined);
        }
        if (this.mb_vGUIClanJoined != null)
        {
            GUIFactory.Instance.DestroyGUI<GUIClanJoined>(ref this.mb_vGUIClanJoined);
        }
    }
    /// <summary>
    /// Does nothing unless one of the two main panels is on screen. DisplayProperView may swap
    /// panels if clan membership changed, so visibility is checked again afterwards. For example,
    /// after the player joins a clan, the joined panel is shown and refreshed. The info panel is
    /// refreshed only inside this branch.
    /// </summary>
    public void Refresh()
    {
        if ((null != mb_vGUIClanNotJoined && mb_vGUIClanNotJoined.IsVisibled) ||
            (null != mb_vGUIClanJoined && mb_vGUIClanJoined.IsVisibled))
        {
            DisplayProperView();
            if (null != mb_vGUIClanNotJoined && mb_vGUIClanNotJoined.IsVisibled)
            {
                mb_vGUIClanNotJoined.Refresh();
            }
            if (null != mb_vGUIClanJoined && mb_vGUIClanJoined.IsVisibled)
            {
                mb_vGUIClanJoined.Refresh();
            }
            if (null != mb_vGUIClanInfo && mb_vGUIClanInfo.IsVisibled)
            {
                mb_vGUIClanInfo.Refresh();
            }
        }
    }
    /// <summary>
    /// The not-joined panel takes precedence when visible. The joined panel is refreshed only when
    /// the not-joined one is not visible.
    /// </summary>
    public void RefreshSearchResult()
    {
        if (null != mb_vGUIClanNotJoined && mb_vGUIClanNotJoined.IsVisibled)
        {
            mb_vGUIClanNotJoined.RefreshSearchResult();
        }
        else if (null != mb_vGUIClanJoined && mb_vGUIClanJoined.IsVisibled)
        {
            mb_vGUIClanJoined.RefreshSearchResult();
        }
    }
    /// <summary>
    /// Refreshes only the info panel, and only when it is allocated and visible. The main panels
    /// are left as they are.
    /// </summary>
    public void RefreshDetail()
    {
        if (null != mb_vGUIClanInfo && mb_vGUIClanInfo.IsVisibled)
        {
            mb_vGUIClanInfo.Refresh();
        }
    }
    public void HideClanInfo()
    {
        if (null != mb_vGUIClanInfo && mb_vGUIClanInfo.IsVisibled)
        {
            mb_vGUIClanInfo.Hide();
        }
    }
    /// <summary>
    /// Refreshes the not-joined panel's sub-view directly. Nothing happens unless that panel is
    /// allocated and visible.
    /// </summary>
    public void RefreshNotJoinedClan()
    {
        if (null != mb_vGUIClanNotJoined && mb_vGUIClanNotJoined.IsVisibled)
        {
            mb_vGUIClanNotJoined.mb_vGUIClanNotJoinedClan.Refresh();
        }
    }

    /// <summary>
    /// Returns null when the player has no clan detail or no member list, and also when no member
    /// has the given UID. Otherwise it returns the first entry whose UID matches.
    /// </summary>
    public ST_ClanMemberEntry_PB GetMemberFromMemberList(int iUid)
    {
        ST_ClanDetailInfo_PB pb = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset;
        if(pb == null || pb.MemberList == null)
        {
            return null;
        }
        ST_ClanMemberEntry_PB self = null;
        foreach (ST_ClanMemberEntry_PB member in pb.MemberList)
        {
            if (member.UID == iUid)
            {
                self = member;
                break;
            }
        }
        return self;
    }
    /// <summary>
    /// Reads straight through the player's clan asset with no null checks, so call it only while
    /// the player belongs to a clan.
    /// </summary>
    public int GetCurUserClanID()
    {
        return ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset.CommonInfo.ClanID;
    }

    /// <summary>
    /// Acts only while the joined panel is visible. It requests the replay by record ID and sets
    /// the battle result mode to clan friendly. It raises the processing flag so
    /// ResumeAfterFriendlyBattle reopens this panel later, then changes to the scene configured for
    /// the record's arena level.
    /// </summary>
    public void ReplayFriendBattle(ST_Record_PB vRecord)
    {
        if(null != mb_vGUIClanJoined && mb_vGUIClanJoined.IsVisibled)
        {
            ToolKitNWHelper.Instance.RequestClanFriendlyBattleReplay(vRecord.RecordID);
            BattleManager.Instance.ResultMode = BattleManager.BattleResultMode.BRM_CLANFRIENDLY;

            mb_vFrendlyBattleProcessing = true;

            ConfigArenaList.DataEntry arenaInfo = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(vRecord.ArenaLevel);
            WorldManager.Instance.ChangeScene(arenaInfo.mb_iSceneResID);
        }
    }
    /// <summary>
    /// Allocates the result panel through its getter if needed, then calls Show before Init, so the
    /// record is applied after the panel is made visible.
    /// </summary>
    public void ShowFBResultInfo(ST_Record_PB vRecord)
    {
        if (mb_vClanFBResult == null)
        {
            mb_vClanFBResult = Instance.ClanFBResult;
        }

        mb_vClanFBResult.Show();
        mb_vClanFBResult.Init(vRecord);
    }
}
