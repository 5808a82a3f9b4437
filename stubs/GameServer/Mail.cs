// Stand-in for the game's game server (mail, notices, marquee and tips), not the server
// itself: each player's mailbox starts with the notice and the welcome mail listed here; an
// attachment is given once; the marquee (SHOW_LAMP) goes out after the sync, and a tip (TIP)
// confirms a claimed attachment.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// MSG_S2C_MAIL_ASSET_INFO lists the player's mails; MSG_C2S_RECV_MAIL_CONTENT {MailID} gives
/// that mail's attachment once (the mail stays, without its attachment), and deletes a mail that
/// has none.
/// </summary>
public class MailFeature : IServerFeature
{
    public const int NOTICE_ID = 1;
    public const int WELCOME_ID = 2;
    /// <summary>Marquee text (a TranslationList key or plain text).</summary>
    public const string LAMP_TEXT = "欢迎来到竞技场！";

    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<ServerPlayer, List<ST_MailAssetEntry_PB>> mb_vBoxes = new System.Runtime.CompilerServices.ConditionalWeakTable<ServerPlayer, List<ST_MailAssetEntry_PB>>();

    public void Register(GameServerHost vHost)
    {
        vHost.Register(GameServerMessageType.MSG_C2S_RECV_MAIL_CONTENT, _recv);
        vHost.Feature<SyncFeature>().Steps.Add((s, p) => { Push(s, p); Lamp(s); });
    }

    /// <summary>The player's mailbox: a notice for every language tag the client filters by, and
    /// a system mail from the server with gold and diamonds attached.</summary>
    public static List<ST_MailAssetEntry_PB> Box(ServerPlayer p)
    {
        return mb_vBoxes.GetValue(p, k =>
        {
            int iNow = StuffGiver.Now();
            List<ST_MailAssetEntry_PB> v = new List<ST_MailAssetEntry_PB>();
            v.Add(new ST_MailAssetEntry_PB { MailID = NOTICE_ID, SenderID = 0, SenderName = "System", SendTime = iNow - 3600, Title = "[" + ControlCenter.mb_sLocalLang + "]Server notice", Content = "Maintenance every Monday 02:00-03:00.", MailType = (int)AssetHelper.MailType.MT_NOTICE });
            ST_MailAssetEntry_PB w = new ST_MailAssetEntry_PB { MailID = WELCOME_ID, SenderID = 0, SenderName = "System", SendTime = iNow - 60, Title = "Welcome", Content = "A gift for a new commander.", MailType = (int)AssetHelper.MailType.MT_SYSTEM };
            w.Accessory.Add(new ST_Vector3Int_PB { X = StuffGiver.STUFF_CASH, Y = (int)AssetHelper.CurrencyEnum.MONEY, Z = 300 });
            w.Accessory.Add(new ST_Vector3Int_PB { X = StuffGiver.STUFF_CASH, Y = (int)AssetHelper.CurrencyEnum.DIAMOND, Z = 10 });
            v.Add(w);
            return v;
        });
    }

    public static void Push(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_MailAsset_PB m = new MSG_S2C_MailAsset_PB();
        // SendTime goes out as the mail's age in seconds: the mail row shows it as such
        // (GUIActivityMailItem), and the client's MailAsset turns it back into a send time
        // (now - age) for the new-mail badge. The box keeps the send time itself.
        int iNow = StuffGiver.Now();
        foreach (ST_MailAssetEntry_PB e in Box(p))
        {
            ST_MailAssetEntry_PB x = new ST_MailAssetEntry_PB { MailID = e.MailID, SenderID = e.SenderID, SenderName = e.SenderName, SendTime = Math.Max(0, iNow - e.SendTime), Title = e.Title, Content = e.Content, MailType = e.MailType, ExtraData = e.ExtraData };
            x.Accessory.AddRange(e.Accessory);
            m.EntryList.Add(x);
        }
        s.SendGame(GameServerMessageType.MSG_S2C_MAIL_ASSET_INFO, m);
    }

    /// <summary>MSG_S2C_SHOW_LAMP: the rolling marquee line.</summary>
    public static void Lamp(ServerSession s)
    {
        MSG_S2C_ShowLamp_PB m = new MSG_S2C_ShowLamp_PB();
        m.Lamps.Add(new ST_Lamp_PB { Priority = 1, RetWoring = new ST_Wording_PB { WordTempID = 0, WordTemp = LAMP_TEXT } });
        s.SendGame(GameServerMessageType.MSG_S2C_SHOW_LAMP, m);
    }

    /// <summary>MSG_S2C_TIP: a line the client shows as a server warning.</summary>
    public static void Tip(ServerSession s, string sText)
    {
        s.SendGame(GameServerMessageType.MSG_S2C_TIP, new MSG_S2C_Tip_PB { TipContent = sText });
    }

    private void _recv(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        int iID = s.Read<MSG_C2S_MailEntryInfo_PB>(bBody).MailID;
        ST_MailAssetEntry_PB vMail = Box(p).Find(e => e.MailID == iID);
        if (vMail == null)
        {
            StuffGiver.SendRefusal(s, GameServerMessageType.MSG_C2S_RECV_MAIL_CONTENT, 1, "领取失败");
            Push(s, p);
            return;
        }
        if (vMail.Accessory.Count == 0)
        {
            // no attachment, or it was claimed (the claim empties it): the mail's button then reads
            // Delete (GUIActivityMailItem) and sends the same request
            Box(p).Remove(vMail);
            Push(s, p);
            return;
        }
        List<ST_Vector3Int_PB> vStuff = new List<ST_Vector3Int_PB>(vMail.Accessory);
        vMail.Accessory.Clear();
        List<ST_Vector3Int_PB> vGiven = StuffGiver.Give(s, p, vStuff);
        Push(s, p);
        Tip(s, "Attachment received: " + string.Join(", ", vGiven.ConvertAll(v => v.Z + (v.X == StuffGiver.STUFF_CASH ? (v.Y == (int)AssetHelper.CurrencyEnum.DIAMOND ? " diamonds" : " gold") : "")).ToArray()));
    }
}
