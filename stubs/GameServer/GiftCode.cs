// Stand-in for the game's game server (gift codes), not the server itself: the codes and
// what each gives are server-side config (the client holds no gift table it reads), listed here.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// MSG_C2S_EXCHANGE_GIFT {Token}: a listed code gives its rewards once per player
/// (MSG_S2C_STUFLIST SSF_GIFTCODE); an unknown or already used code is refused with
/// MSG_S2C_OPERATION_RESULT {ReqMsgType 20099, RetCode, RetWoring}.
/// </summary>
public class GiftCodeFeature : IServerFeature
{
    public const int CODE_UNKNOWN = 1;
    public const int CODE_USED = 2;

    /// <summary>The gift codes: each gives its "x y z" rewards (1 cash type count, 2 card, 3 chest).</summary>
    public static readonly Dictionary<string, int[][]> CODES = new Dictionary<string, int[][]>(StringComparer.OrdinalIgnoreCase)
    {
        { "WELCOME2024", new[] { new[] { 1, 1, 500 }, new[] { 1, 2, 20 } } },
        { "GOLDRUSH", new[] { new[] { 1, 1, 1000 } } },
    };

    public void Register(GameServerHost vHost)
    {
        vHost.Register(GameServerMessageType.MSG_C2S_EXCHANGE_GIFT, _exchange);
    }

    private void _exchange(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        string sToken = (s.Read<MSG_C2S_ExchangeGift_PB>(bBody).Token ?? "").Trim();
        int[][] vRewards;
        ProgressStore.Progress g = ProgressStore.Of(p);
        if (!CODES.TryGetValue(sToken, out vRewards))
        {
            StuffGiver.SendRefusal(s, GameServerMessageType.MSG_C2S_EXCHANGE_GIFT, CODE_UNKNOWN, "礼包码无效");
            return;
        }
        if (g.mb_vUsedGiftCodes.Contains(sToken))
        {
            StuffGiver.SendRefusal(s, GameServerMessageType.MSG_C2S_EXCHANGE_GIFT, CODE_USED, "礼包码已使用");
            return;
        }
        g.mb_vUsedGiftCodes.Add(sToken);
        List<ST_Vector3Int_PB> vStuff = new List<ST_Vector3Int_PB>();
        foreach (int[] v in vRewards)
            vStuff.Add(new ST_Vector3Int_PB { X = v[0], Y = v[1], Z = v[2] });
        StuffGiver.SendStuffList(s, StuffSourceFrom.SSF_GIFTCODE, StuffGiver.Give(s, p, vStuff));
    }
}
