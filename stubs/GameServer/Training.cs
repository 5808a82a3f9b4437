// Stand-in for the game's game server (the new player's tutorial steps and naming), not the server
// itself: FINISH_TRAINING_STEP stores the next step and pushes it back, and PLAYER_RENAME names a
// player who has finished the tutorial's battles, with the refusals the client's rename dialog shows.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// Tutorial and naming: MSG_C2S_FINISH_TRAINING_STEP (no body: the step the player has won) → the stored step + 1
/// and MSG_S2C_TRAINING_ASSET_INFO; past the tutorial's battles (step ≥ MAX_TRAINING_TUTORIAL) a new
/// player is PS_BEFORE_NAME. MSG_C2S_PLAYER_RENAME {Name} → MSG_S2C_PLAYER_RENAME {Result}
/// (ResultDefine); on success the name is stored, the player is PS_AFTER_NAME and PLAYER_PROPERTY
/// carries the new name before the reply (the client's dialog shows the name it last got there).
/// </summary>
public class TrainingFeature : IServerFeature
{
    /// <summary>Name length in characters (GUIHelper.NAME_TOO_SHORT: "at least 3").</summary>
    public const int MIN_NAME = 3;
    public const int MAX_NAME = 12;

    private GameServerHost mb_vHost;
    private List<string> mb_vIllegalWords;

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(GameServerMessageType.MSG_C2S_FINISH_TRAINING_STEP, _finishStep);
        vHost.Register(GameServerMessageType.MSG_C2S_PLAYER_RENAME, _rename);
    }

    private void _finishStep(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        if (p.mb_iTrainingStep < AssetHelper.MAX_TRAINING_PROGRESS)
            ++p.mb_iTrainingStep;
        if (p.mb_iTrainingStep >= AssetHelper.MAX_TRAINING_TUTORIAL && p.mb_iPlayerState < (int)GameControllerHelper.PlayerState.PS_BEFORE_NAME)
            p.mb_iPlayerState = (int)GameControllerHelper.PlayerState.PS_BEFORE_NAME;
        mb_vHost.Log(s + ": training step " + p.mb_iTrainingStep + ", state " + (GameControllerHelper.PlayerState)p.mb_iPlayerState);
        AssetPushes.Training(s, p);
    }

    private void _rename(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        string sName = (s.Read<MSG_C2S_PlayerRename_PB>(b).Name ?? "").Trim();
        ResultDefine eResult = CheckName(sName, p);
        if (eResult == ResultDefine.RE_SUCCESS)
        {
            p.mb_sCharName = sName;
            p.mb_iPlayerState = (int)GameControllerHelper.PlayerState.PS_AFTER_NAME;
            AssetPushes.PlayerProperty(s, p);
        }
        mb_vHost.Log(s + ": rename to \"" + sName + "\": " + eResult);
        s.SendGame(GameServerMessageType.MSG_S2C_PLAYER_RENAME, new MSG_S2C_PlayerRename_PB { Result = (int)eResult });
    }

    /// <summary>
    /// The rename rules, in order: length, characters (letters, digits, '_'), the IllegalLang words
    /// (any case, as the client's ProcessllegalStr masks them), then another player's name.
    /// </summary>
    public ResultDefine CheckName(string sName, ServerPlayer vSelf)
    {
        if (sName.Length < MIN_NAME)
            return ResultDefine.RE_NAME_TOO_SHORT;
        if (sName.Length > MAX_NAME)
            return ResultDefine.RE_NAME_TOO_LONG;
        foreach (char c in sName)
        {
            if (!char.IsLetterOrDigit(c) && c != '_')
                return ResultDefine.RE_NAME_INVALID;
        }
        foreach (string sWord in _illegalWords())
        {
            if (sName.IndexOf(sWord, StringComparison.OrdinalIgnoreCase) >= 0)
                return ResultDefine.RE_NAME_ILLEGAL;
        }
        foreach (ServerPlayer vOther in mb_vHost.Players.All)
        {
            if (vOther != vSelf && string.Equals(vOther.mb_sCharName, sName, StringComparison.OrdinalIgnoreCase))
                return ResultDefine.RE_NAME_ALREADY_USED;
        }
        return ResultDefine.RE_SUCCESS;
    }

    /// <summary>The words of IllegalLang_Chinese and IllegalLang_Vietnam, read on first use.</summary>
    private List<string> _illegalWords()
    {
        if (mb_vIllegalWords == null)
        {
            mb_vIllegalWords = new List<string>();
            foreach (string sTable in new[] { "IllegalLang_Chinese", "IllegalLang_Vietnam" })
            {
                foreach (object[] vRow in ConfigRows.Instance.Rows(sTable))
                {
                    string sWord = vRow.Length > 1 ? ConfigRows.Text(vRow[1]) : "";
                    if (sWord.Length > 0 && sWord != GameControllerHelper.INVALID_STRING)
                        mb_vIllegalWords.Add(sWord);
                }
            }
        }
        return mb_vIllegalWords;
    }
}
