/*
 * Static UI helpers shared across screens. It holds enums for warnings, dialogs, rarity, card and
 * attribute types, plus localized text and sprite-name constants. Functions map those enums or
 * protocol ids to display text, sprite names, atlases and colors. Tinting helpers gray or darken
 * every UISprite under a GameObject, and graying also recolors every UILabel. GetAtlas picks the
 * atlas for a sprite name by substring, loading it lazily and caching it in a static field. Two
 * coroutines animate a label counting between numbers and replay a sound over a span of time, and
 * TransWord fills numbered placeholders in a server-sent template.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

/// <summary>
/// Derives from MonoBehaviour, yet every member is static or a nested enum, so callers use it
/// through the type and never need an instance.
/// </summary>
public class GUIHelper : MonoBehaviour
{
    /// <summary>
    /// Numbered from 0, so WT_SERVER is also the enum's default value.
    /// </summary>
    public enum WaringType : int
    {
        WT_SERVER = 0,
        WT_CLIENT,
        WT_SUCCESS,
        WT_WARN,
    }

    /// <summary>
    /// Numbered from 1, so a default or zero-valued GameDialogType matches no named member.
    /// </summary>
    public enum GameDialogType : int
    {
        GDT_TIP = 1,
        GDT_CONFIRM,
        GDT_CANCEL,
        GDT_CAP_CONFIRM,
        GDT_BATTLE_ENERGY_LESS,
    }


    /// <summary>
    /// GetRarity, GetRaritySpriteName and GetRarityColor cast plain ints to this enum; any int
    /// outside 1 to 4 falls to their default branches.
    /// </summary>
    public enum Rarity
    {
        R_NORMAL = 1,
        R_RARE = 2,
        R_EPIC = 3,
        R_LEGENDARY = 4,
    }

    /// <summary>
    /// Starts at 0, so TT_FACE is the default value.
    /// </summary>
    public enum TalkType
    {
        TT_FACE = 0,
        TT_TALK = 1,
    }

    /// <summary>
    /// Values written into ST_CardAssetEntry_PB.CardState for cards drawn without an owned asset:
    /// CIM_PLAN is state 2, shown in the collection but not owned (GUICardItem, AssetHelper).
    /// </summary>
    public enum CardIconMode
    {
        CIM_PLAN = 2,
    }

    /// <summary>
    /// GetCardType names values 1 to 4 and returns the unlocalized "???" for any other cast int.
    /// </summary>
    public enum CardType
    {
        CT_GENERAL = 1,
        CT_TROOP = 2,
        CT_SPELL = 3,
        CT_BUILD = 4,
    }

    /// <summary>
    /// Each LangLocalize-backed field here is looked up once, when the class's static fields are
    /// initialized, and is never read from LangLocalize again, so the text resolved then stays
    /// fixed for the rest of the run.
    /// </summary>
    public static readonly string CONFIRM_STRING = LangLocalize.Get("确认");
    public static readonly string CANCEL_STRING = LangLocalize.Get("取消");
    public static readonly string REGISTER_SUCCESS_TIP = LangLocalize.Get("注册成功！");
    public static readonly string NOT_ENOUGH_FOOD = LangLocalize.Get("粮草不足");
    public static readonly string NOT_SELECT_CARD = LangLocalize.Get("尚未选择卡牌");
    public static readonly string RETURN_MAIN_CITY_TIP = LangLocalize.Get("确定要这样做么?");
    public static readonly string WAIT_BEGIN_QUIT_TOURNAMENT_TIP = LangLocalize.Get("退出锦标赛将损失所有的报名费用?");
    public static readonly string WAIT_BEGIN_QUIT_TOURNAMENT_END_TIP = LangLocalize.Get("锦标赛已结束，将退还所有报名费用");
    public static readonly string OTHER_QUIT_TOURNAMENT_TIP = LangLocalize.Get("退出锦标赛将损失所有的奖励?");
    public static readonly string BUY_CARD_SUCCESS = LangLocalize.Get("购买卡牌成功！");
    public static readonly string BUY_GOLD_SUCCESS = LangLocalize.Get("购买铜板成功！");
    public static readonly string BUY_ENERGY_SUCCESS = LangLocalize.Get("购买体力成功");
    public static readonly string BUY_ENERGY_FAIL_DIAMONDLESS = LangLocalize.Get("元宝不足");
    public static readonly string BUY_ENERGY_FAIL_MAXCOUNT= LangLocalize.Get("次数已达上限");
    public static readonly string BUY_ENERGY_FAIL_MAXENERGY = LangLocalize.Get("体力已满");
    public static readonly string BUY_ENERGY_FAIL_OTHER = LangLocalize.Get("其它错误");
    public static readonly string TOURNAMENT_WAIT_START_TIP = LangLocalize.Get("等待比赛开始中...");
    public static readonly string Clan_Notify_Message_TimeSpan = LangLocalize.Get("联盟通知将于24小时后再次开启!");
    public static readonly string NAME_INVLIAD = LangLocalize.Get("名字非法");
    public static readonly string NAME_TOO_SHORT = LangLocalize.Get("名字过短，最少3个字符");
    public static readonly string NAME_TOO_LONG = LangLocalize.Get("名字过长");
    public static readonly string NAME_ALREADY_USED = LangLocalize.Get("名字已存在");
    public static readonly string WIN_STRING = LangLocalize.Get("胜利");
    public static readonly string LOSE_STRING = LangLocalize.Get("失败");
    public static readonly string DRAW_STRING = LangLocalize.Get("平手");
    public static readonly string SECOND_STRING = LangLocalize.Get("秒");

    public static readonly string YOU_STRING = LangLocalize.Get("您");
    public static readonly string YOU_SPEC_STRING = LangLocalize.Get(" 您 ");
    public static readonly string OPPONENT_STRING = LangLocalize.Get("对手");

    public static readonly string NO_CHEST_STRING = LangLocalize.Get("您当前没有任何锦囊，是否前往商店购买锦囊？");
    public static readonly string NO_ENERGY_STRING = LangLocalize.Get("您当前体力已耗尽，即使战斗胜利也无法获得锦囊\n确定要开始战斗吗？");

    public static readonly string ARENA_MODE = LangLocalize.Get("竞技模式");
    public static readonly string FUN_MODE = LangLocalize.Get("休闲模式");
    public static readonly string TRAINING_MODE = LangLocalize.Get("新兵训练");
    public static readonly string FUN_MODE_HINT = LangLocalize.Get("休闲模式胜利可获得铜板奖励；当有体力时，有几率获得锦囊奖励并扣除1点体力");
    public static readonly string STILL_LOCK_STRING = LangLocalize.Get("暂时未解锁");

    public static readonly string QUIT_CLAN_DIALOG_TIP = LangLocalize.Get("确定要退出联盟吗?");
    public static readonly string ILLEGAL_INPUT_TIP = LangLocalize.Get("您的输入含有非法关键字，请修改后重新输入");

    /// <summary>
    /// Plain symbols and the level prefix are not passed through LangLocalize.
    /// </summary>
    public static readonly string SYMBOL_PLUS = "+";
    public static readonly string SYMBOL_MINUS = "-";
    public static readonly string SYMBOL_SLASH = "/";
    public static readonly string SYMBOL_LV_PREFIX = "Lv.";

    /// <summary>
    /// Each channel is 180/255, about 0.706, with full alpha; grayed labels and inactive button
    /// labels take this color.
    /// </summary>
    public static readonly Color USERGRAY = new Color(180 / 255.0f, 180 / 255.0f, 180 / 255.0f, 255 / 255.0f);

    /// <summary>
    /// Channels mix byte/255 values with raw fractions, e.g. RANK_ORANGE's green of 0.7 equals
    /// about 178.5/255; the three-argument Color constructor leaves alpha at 1.
    /// </summary>
    public static readonly Color RANK_GREEN = new Color(0 / 255.0f, 255 / 255.0f, 0.06f);
    public static readonly Color RANK_BLUE = new Color(0 / 255.0f, 227 / 255.0f, 255 / 255.0f);
    public static readonly Color RANK_PURPLE = new Color(207 / 255.0f, 69 / 255.0f, 255 / 255.0f);
    public static readonly Color RANK_ORANGE = new Color(255 / 255.0f, 0.7f, 0 / 255.0f);

    /// <summary>
    /// Active button label color, the counterpart of USERGRAY in SetButtonStatusActive.
    /// </summary>
    public static readonly Color TEXTACTIVECOLOR = Color.white; 

    /// <summary>
    /// Sprite names inside NGUI atlases, used verbatim as lookup keys and never localized, so they
    /// have to match the atlas spelling exactly.
    /// </summary>
    public static readonly string UI_BTN_RED = "UI_按钮_通用2_红";
    public static readonly string UI_BTN_GREEN = "UI_按钮_通用2_绿";
    public static readonly string UI_BTN_BLUE = "UI_按钮_通用2_蓝";
    public static readonly string UI_BTN_YELLOW = "UI_按钮_通用2_黄";
    public static readonly string UI_ICON_HINT_GREEN = "UI_图标_小提示_绿";
    public static readonly string UI_ICON_HINT_RED = "UI_图标_小提示_红";
    public static readonly string UI_ICON_RANKING_ADD = "UI_通用_名次变化_上升";
    public static readonly string UI_ICON_RANKING_REDUCE = "UI_通用_名次变化_下降";
    public static readonly string UI_ICON_RANKING_NOCHANGE = "UI_通用_名次变化_平稳";

    public static readonly string UI_ICON_PROGRESS_FG_GREEN = "UI_进度条_卡牌进度条_前景_绿";
    public static readonly string UI_ICON_PROGRESS_FG_BLUE = "UI_进度条_卡牌进度条_前景_蓝";

    public static readonly string UI_ICON_RARITY_NORMAL = "UI_底框_卡牌_普边缘";
    public static readonly string UI_ICON_RARITY_RARE = "UI_底框_卡牌_蓝边缘";
    public static readonly string UI_ICON_RARITY_EPIC = "UI_底框_卡牌_紫边缘";
    public static readonly string UI_ICON_RARITY_LEGENDARY = "UI_底框_卡牌_金边缘";

    /// <summary>
    /// These names contain the substring GetAtlas tests first, so they resolve to the common atlas;
    /// GetStuffIcon returns the same two currency strings as literals.
    /// </summary>
    public static readonly string UI_ICON_CASH_MONEY = "UI_图标_货币_铜板";
    public static readonly string UI_ICON_CASH_DIAMOND = "UI_图标_货币_元宝";
    public static readonly string UI_ICON_CASH_EXP = "UI_图标_货币_经验";

    public static readonly string UI_ICON_WATCH_BLUE = "UI_图标_秒表_进度蓝";
    public static readonly string UI_ICON_WATCH_RED = "UI_图标_秒表_进度红";

    public static readonly string UI_ICON_HP_BLUE = "UI_图标_属性_生命_蓝";
    public static readonly string UI_ICON_HP_RED = "UI_图标_属性_生命";

    public static readonly string UI_ICON_HPBAR_FG_BLUE = "UI_血条_前景_蓝";
    public static readonly string UI_ICON_HPBAR_FG_RED = "UI_血条_前景_红";
    public static readonly string UI_ICON_HPBAR_TOWER_BLUE = "UI_血条_塔_图标_蓝";
    public static readonly string UI_ICON_HPBAR_TOWER_RED = "UI_血条_塔_图标_红";
    public static readonly string UI_ICON_HPBAR_LVBG_BLUE = "UI_血条_等级框_蓝";
    public static readonly string UI_ICON_HPBAR_LVBG_RED = "UI_血条_等级框_红";

    public static readonly string UI_ICON_STORE_MONEY = "UI_卡牌_铜板1";
    public static readonly string UI_ICON_STORE_DIAMOND = "UI_卡牌_充值1";

    /// <summary>
    /// Odd, even and own-row backgrounds for ranking lists.
    /// </summary>
    public static readonly string UI_ICON_RANKING_BG_ODD = "UI_底框_排名1";
    public static readonly string UI_ICON_RANKING_BG_EVEN = "UI_底框_排名2";
    public static readonly string UI_ICON_RANKING_BG_MINE = "UI_底框_排名自己";
    public static readonly string UI_ICON_CLAN_NOCLAN = "UI_图标_盟徽_无";
    
    public static readonly string NONE_STRING = LangLocalize.Get("无");

    public static readonly string BEFORE_STRING = LangLocalize.Get("前");

    public static readonly string GOLD_NOT_ENOUGH = LangLocalize.Get("铜板不足，前往商店购买");
    public static readonly string DIAMOND_NOT_ENOUGH = LangLocalize.Get("元宝不足，前往商店购买");

    public static readonly string FUNC_OPEN_TIP = LangLocalize.Get("完成新手训练之后开启");

    public static readonly string APPLY_SENDING_SUCCESS_TIP = LangLocalize.Get("请求已发送");
    public static readonly string APPLY_CLAN_HONOR_NOT_ENOUGH_TIP = LangLocalize.Get("请先提高声望");
    public static readonly string APPLY_CLAN_LEAVE_TIP = LangLocalize.Get("您已离开联盟");

    public static readonly string MESSAGE_SHOULD_NOT_EMPTY_TIP = LangLocalize.Get("请输入内容");
    public static readonly string CREATE_CLAN_TITLE_TOOSHORT_TIP = LangLocalize.Get("联盟名字请至少输入3个字符");

    public static readonly float BATTLE_SEAL_TIME = 2.1f;

    /// <summary>
    /// Ids 1 to 27 are matched by both GetAttrIcon and GetShowName; a new member needs a case in
    /// each, or they return "???", and an entry in CanAttrUpgrade if it should report true there.
    /// </summary>
    public enum AttrType
    {
        AT_HP = 1,
        AT_DPS = 2,
        AT_DAMAGE = 3,
        AT_AREA_DAMAGE = 4,
        AT_BUILDING_DAMAGE = 5,
        AT_RADIUS = 6,
        AT_SUMMON_LEVEL = 7,
        AT_SUMMON_INT = 8,
        AT_HITSPPED = 9,
        AT_TARGET = 10,
        AT_SPEED = 11,
        AT_ATT_DIS = 12,
        AT_DEPLOY_TIME = 13, 
        AT_COUNT = 14, 
        AT_LIFE_TIME = 15, 
        AT_SPELL_TIME = 16,
        AT_DEATH_DAMAGE_RATE = 17,

        AT_CLONE_NORMAL = 18,
        AT_CLONE_RARE = 19,
        AT_CLONE_EPIC = 20,
        AT_CLONE_LEGENDARY = 21,

        AT_FOOD_SPEED = 22,
        AT_POISON_DAMAGE = 23,
        AT_POISON_BUILDING_DAMAGE = 24,
        AT_SHIELD_HP = 25,
        AT_SPELL_TIME_NOUPGRADE = 26,
        AT_SPELL_HEAL = 27,
    }

    /// <summary>
    /// Atlas caches filled lazily by GetAtlas and shared by every caller; while one is null, the
    /// next GetAtlas call for that group runs Resources.Load again, which includes the case where
    /// the asset was not found.
    /// </summary>
    public static UIAtlas mb_vCommonAtlas = null;
    public static UIAtlas mb_vChestAtlas = null;
    public static UIAtlas mb_vCardAtlas = null;
    public static readonly int LOCATION_ANY_ID = 999999;

    /// <summary>
    /// Sprites go through SetGray, which keeps each sprite's alpha, while labels are set to
    /// USERGRAY or white, both with alpha 1, so a faded label comes back opaque.
    /// </summary>
    public static void SetGameObjectGray(GameObject obj, bool beGray)
    {
        // Passing true includes inactive children, and GetComponentsInChildren also returns
        // components on obj itself.
        UISprite[] sprites = obj.GetComponentsInChildren<UISprite>(true);
        foreach ( UISprite icon in sprites)
        {
            SetGray(icon, beGray);
        }

        UILabel[] labels = obj.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel label in labels)
        {
            if (beGray)
            {
                label.color = USERGRAY;
            }
            else
            {
                label.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Graying writes RGB 0 and restoring writes RGB 1; only alpha survives, so any custom tint the
    /// widget had is lost after a gray and ungray round trip.
    /// </summary>
    public static void SetGray(UIWidget obj, bool beGray)
    {
        if (beGray)
        {
            obj.color = new Color(0 / 255f, 0 / 255f, 0 / 255f, obj.color.a);
        }
        else
        {
            obj.color = new Color(1.0f, 1.0f, 1.0f, obj.color.a);
        }
    }

    /// <summary>
    /// Unlike SetGameObjectGray, only sprites are touched; labels keep their color.
    /// </summary>
    public static void SetGameObjectBlack(GameObject obj, bool beBlack)
    {
        UISprite[] sprites = obj.GetComponentsInChildren<UISprite>(true);
        foreach (UISprite icon in sprites)
        {
            SetBlack(icon, beBlack);
        }
    }

    /// <summary>
    /// Darkening uses 85/255, about 0.333, per channel and keeps alpha; restoring writes plain
    /// white, as SetGray does.
    /// </summary>
    public static void SetBlack(UIWidget obj, bool beBlack)
    {
        if (beBlack)
        {
            obj.color = new Color(85 / 255f, 85 / 255f, 85 / 255f, obj.color.a);
        }
        else
        {
            obj.color = new Color(1.0f, 1.0f, 1.0f, obj.color.a);
        }
    }

    /// <summary>
    /// Returns an atlas sprite name for the attribute. Several attributes share a name, e.g.
    /// AT_SUMMON_INT, AT_DEPLOY_TIME, AT_LIFE_TIME, AT_SPELL_TIME and AT_SPELL_TIME_NOUPGRADE all
    /// return one string; unmapped values return the literal "???".
    /// </summary>
    public static string GetAttrIcon(GUIHelper.AttrType eType)
    {
        switch (eType)
        {
            case GUIHelper.AttrType.AT_HP:
            {
                return "UI_图标_属性_生命";
            }
            case GUIHelper.AttrType.AT_DPS:
            {
                return "UI_图标_属性_秒伤";
            }
            case GUIHelper.AttrType.AT_DAMAGE:
            {
                return "UI_图标_属性_伤害";
            }
            case GUIHelper.AttrType.AT_AREA_DAMAGE:
            {
                return "UI_图标_属性_群伤";
            }
            case GUIHelper.AttrType.AT_BUILDING_DAMAGE:
            {
                return "UI_图标_属性_对塔伤害";
            }
            case GUIHelper.AttrType.AT_RADIUS:
            {
                return "UI_图标_属性_范围";
            }
            case GUIHelper.AttrType.AT_SUMMON_LEVEL:
            {
                return "UI_图标_属性_召唤";
            }
            case GUIHelper.AttrType.AT_SUMMON_INT:
            {
                return "UI_图标_属性_时间";
            }
            case GUIHelper.AttrType.AT_HITSPPED:
            {
                return "UI_图标_属性_攻速";
            }
            case GUIHelper.AttrType.AT_TARGET:
            {
                return "UI_图标_属性_目标";
            }
            case GUIHelper.AttrType.AT_SPEED:
            {
                return "UI_图标_属性_速度";
            }
            case GUIHelper.AttrType.AT_ATT_DIS:
            {
                return "UI_图标_属性_射程";
            }
            case GUIHelper.AttrType.AT_DEPLOY_TIME:
            {
                return "UI_图标_属性_时间";
            }
            case GUIHelper.AttrType.AT_COUNT:
            {
                return "UI_图标_属性_数量";
            }
            case GUIHelper.AttrType.AT_LIFE_TIME:
            {
                return "UI_图标_属性_时间";
            }
            case GUIHelper.AttrType.AT_SPELL_TIME:
            {
                return "UI_图标_属性_时间";
            }
            case GUIHelper.AttrType.AT_DEATH_DAMAGE_RATE:
            {
                return "UI_图标_属性_群伤";
            }
            // Unqualified AttrType here is the same nested enum as GUIHelper.AttrType above.
            case AttrType.AT_CLONE_NORMAL:
            {
                return "UI_图标_货币_卡牌_白";
            }
            case AttrType.AT_CLONE_RARE:
            {
                return "UI_图标_货币_卡牌_蓝";
            }
            case AttrType.AT_CLONE_EPIC:
            {
                return "UI_图标_货币_卡牌_紫";
            }
            case AttrType.AT_CLONE_LEGENDARY:
            {
                return "UI_图标_货币_卡牌_紫";
            }
            case AttrType.AT_FOOD_SPEED:
            {
                return "UI_图标_货币_粮草";
            }
            case AttrType.AT_POISON_DAMAGE:
            {
                return "UI_图标_属性_伤害";
            }
            case AttrType.AT_POISON_BUILDING_DAMAGE:
            {
                return "UI_图标_属性_伤害";
            }
            case AttrType.AT_SHIELD_HP:
            {
                return "UI_图标_属性_护盾生命";
            }
            case AttrType.AT_SPELL_TIME_NOUPGRADE:
            {
                return "UI_图标_属性_时间";
            }
            case AttrType.AT_SPELL_HEAL:
            {
                return "UI_图标_属性_护盾生命";
            }
            default:
            {
                return "???";
            }
        }
    }

    /// <summary>
    /// Asks ToolKitBaseAssetBundleManager for the flag atlas on every call and keeps no static
    /// copy, unlike GetAtlas, which caches Resources.Load results.
    /// </summary>
    public static UIAtlas GetClanFlagAtlas()
    {
        UIAtlas vAtlas = ToolKitBaseAssetBundleManager.Instance.LoadAtlas("GUI/Atlas/flag");
        return vAtlas;
    }

    /// <summary>
    /// Builds a localization key from the rarity word followed by vSuffix and localizes the whole
    /// string at once, e.g. GetRarity(3, s) looks up the R_EPIC word plus s as one key, so each
    /// suffixed combination has to exist as its own key. An int outside 1 to 4 leaves the word
    /// empty, so only vSuffix is looked up.
    /// </summary>
    public static string GetRarity(int iRarity, string vSuffix = "")
    {
        string strTemp = string.Empty;
        switch((GUIHelper.Rarity)iRarity)
        {
            case GUIHelper.Rarity.R_NORMAL:
                {
                    strTemp = "普通";
                    break;
                }
            case GUIHelper.Rarity.R_RARE:
                {
                    strTemp = "稀有";
                    break;
                }
            case GUIHelper.Rarity.R_EPIC:
                {
                    strTemp = "史诗";
                    break;
                }
            case GUIHelper.Rarity.R_LEGENDARY:
                {
                    strTemp = "传奇";
                    break;
                }
            default:
                break;
        }
        strTemp = LangLocalize.Get(strTemp + vSuffix);
        return strTemp;
    }

    /// <summary>
    /// Each branch localizes its own key; the fallback string after the switch is returned as is.
    /// </summary>
    public static string GetCardType(GUIHelper.CardType eType)
    {
        switch (eType)
        {
            case GUIHelper.CardType.CT_GENERAL:
                {
                    return LangLocalize.Get("武将");
                }
            case GUIHelper.CardType.CT_TROOP:
                {
                    return LangLocalize.Get("军队");
                }
            case GUIHelper.CardType.CT_SPELL:
                {
                    return LangLocalize.Get("军师");
                }
            case GUIHelper.CardType.CT_BUILD:
                {
                    return LangLocalize.Get("建筑");
                }
        }
        return "???";
    }

    /// <summary>
    /// Localized display name for an attribute, parallel to GetAttrIcon; AT_SPELL_TIME and
    /// AT_SPELL_TIME_NOUPGRADE share one key, and unmapped values return the unlocalized "???".
    /// </summary>
    public static string GetShowName(GUIHelper.AttrType eType)
    {
        switch (eType)
        {
            case GUIHelper.AttrType.AT_HP:
            {
                return LangLocalize.Get("生命");
            }
            case GUIHelper.AttrType.AT_DPS:
            {
                return LangLocalize.Get("秒伤");
            }
            case GUIHelper.AttrType.AT_DAMAGE:
            {
                return LangLocalize.Get("伤害");
            }
            case GUIHelper.AttrType.AT_AREA_DAMAGE:
            {
                return LangLocalize.Get("范围伤害");
            }
            case GUIHelper.AttrType.AT_BUILDING_DAMAGE:
            {
                return LangLocalize.Get("对塔伤害");
            }
            case GUIHelper.AttrType.AT_RADIUS:
            {
                return LangLocalize.Get("作用半径");
            }
            case GUIHelper.AttrType.AT_SUMMON_LEVEL:
            {
                return LangLocalize.Get("召唤等级");
            }
            case GUIHelper.AttrType.AT_SUMMON_INT:
            {
                return LangLocalize.Get("召唤间隔");
            }
            case GUIHelper.AttrType.AT_HITSPPED:
            {
                return LangLocalize.Get("攻击速度");
            }
            case GUIHelper.AttrType.AT_TARGET:
            {
                return LangLocalize.Get("目标类型");
            }
            case GUIHelper.AttrType.AT_SPEED:
            {
                return LangLocalize.Get("移动速度");
            }
            case GUIHelper.AttrType.AT_ATT_DIS:
            {
                return LangLocalize.Get("攻击距离");
            }
            case GUIHelper.AttrType.AT_DEPLOY_TIME:
            {
                return LangLocalize.Get("雇佣时间");
            }
            case GUIHelper.AttrType.AT_COUNT:
            {
                return LangLocalize.Get("数量");
            }
            case GUIHelper.AttrType.AT_LIFE_TIME:
            {
                return LangLocalize.Get("存在时间");
            }
            case GUIHelper.AttrType.AT_SPELL_TIME:
            {
                return LangLocalize.Get("法术持续时间");
            }
            case GUIHelper.AttrType.AT_DEATH_DAMAGE_RATE:
            {
                return LangLocalize.Get("死亡伤害");
            }
            case AttrType.AT_CLONE_NORMAL:
            {
                return LangLocalize.Get("普通卡等级");
            }
            case AttrType.AT_CLONE_RARE:
            {
                return LangLocalize.Get("稀有卡等级");
            }
            case AttrType.AT_CLONE_EPIC:
            {
                return LangLocalize.Get("史诗卡等级");
            }
            case AttrType.AT_CLONE_LEGENDARY:
            {
                return LangLocalize.Get("传奇卡等级");
            }
            case AttrType.AT_FOOD_SPEED:
            {
                return LangLocalize.Get("粮草产生速度");
            }
            case AttrType.AT_POISON_DAMAGE:
            {
                return LangLocalize.Get("每秒伤害");
            }
            case AttrType.AT_POISON_BUILDING_DAMAGE:
            {
                return LangLocalize.Get("每秒对塔伤害");
            }
            case AttrType.AT_SHIELD_HP:
            {
                return LangLocalize.Get("护盾生命");
            }
            case AttrType.AT_SPELL_TIME_NOUPGRADE:
            {
                return LangLocalize.Get("法术持续时间");
            }
            case AttrType.AT_SPELL_HEAL:
            {
                return LangLocalize.Get("每秒回复生命");
            }
            default:
            {
                return "???";
            }
        }
    }

    /// <summary>
    /// Reuses the strings cached at class initialization; any other result type yields an empty
    /// string.
    /// </summary>
    public static string GetBattleFinishString(BattleManager.BattleResultType eResultType)
    {
        switch (eResultType)
        {
            case BattleManager.BattleResultType.BRT_WIN:
                return WIN_STRING;
            case BattleManager.BattleResultType.BRT_LOSE:
                return LOSE_STRING;
            case BattleManager.BattleResultType.BRT_DARW:
                return DRAW_STRING;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Reports true for exactly twelve attribute types; every other type, including AT_SPEED,
    /// AT_ATT_DIS, AT_COUNT and AT_SPELL_TIME_NOUPGRADE, reports false.
    /// </summary>
    public static bool CanAttrUpgrade(GUIHelper.AttrType eType)
    {
        if (eType == GUIHelper.AttrType.AT_HP || eType == GUIHelper.AttrType.AT_DAMAGE || eType == GUIHelper.AttrType.AT_AREA_DAMAGE
            || eType == GUIHelper.AttrType.AT_BUILDING_DAMAGE || eType == GUIHelper.AttrType.AT_SUMMON_LEVEL
            || eType == GUIHelper.AttrType.AT_DPS || eType == GUIHelper.AttrType.AT_SPELL_TIME || eType == GUIHelper.AttrType.AT_DEATH_DAMAGE_RATE
            || eType ==  GUIHelper.AttrType.AT_SHIELD_HP || eType == GUIHelper.AttrType.AT_POISON_DAMAGE
            || eType == GUIHelper.AttrType.AT_POISON_BUILDING_DAMAGE || eType == GUIHelper.AttrType.AT_SPELL_HEAL)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only AT_SPELL_TIME gets a unit suffix, looked up through the same key as SECOND_STRING but
    /// on each call; AT_SPELL_TIME_NOUPGRADE and every other type get an empty string.
    /// </summary>
    public static string GetCanAttrSuffix(GUIHelper.AttrType eType)
    {
        switch (eType)
        {
            case GUIHelper.AttrType.AT_SPELL_TIME:
                {
                    return LangLocalize.Get("秒");
                }
        }
        return string.Empty;
    }

    /// <summary>
    /// Finds only the first active UILabel under the button, because GetComponentInChildren without
    /// an argument skips inactive objects. Active sets white text with effectDistance one, inactive
    /// sets USERGRAY with effectDistance zero. The button is then grayed and enabled or disabled
    /// together.
    /// </summary>
    public static void SetButtonStatusActive(UIButton vTargetBtn, bool bActive)
    {
        UILabel vLabel = vTargetBtn.GetComponentInChildren<UILabel>();
        if (null != vLabel)
        {
            vLabel.color = bActive ? TEXTACTIVECOLOR : USERGRAY;
            vLabel.effectDistance = bActive ? Vector2.one : Vector2.zero;
        }
        SetButtonStatusEnable(vTargetBtn, bActive, bActive);
    }

    /// <summary>
    /// Look and clickability are set separately: bActive only tints the UISprite on the button's
    /// own GameObject through SetGray, and bEnable only sets the UIButton component's enabled flag,
    /// so the two can differ, e.g. gray but enabled.
    /// </summary>
    public static void SetButtonStatusEnable(UIButton vTarget, bool bActive, bool bEnable)
    {
        UISprite vSprite = vTarget.GetComponent<UISprite>();
        if (null != vSprite)
        {
            SetGray(vSprite, !bActive);
        }
        vTarget.enabled = bEnable;
    }    

    /// <summary>
    /// Names arena levels 1 to 9 through one localization key each; any other level returns an
    /// unlocalized empty string.
    /// </summary>
    public static string GetArenaLevelName(int iArenaLevel)
    {
        switch (iArenaLevel)
        {
            case 1:
                {
                    return LangLocalize.Get("一阶战场");
                }
            case 2:
                {
                    return LangLocalize.Get("二阶战场");
                }
            case 3:
                {
                    return LangLocalize.Get("三阶战场");
                }
            case 4:
                {
                    return LangLocalize.Get("四阶战场");
                }
            case 5:
                {
                    return LangLocalize.Get("五阶战场");
                }
            case 6:
                {
                    return LangLocalize.Get("六阶战场");
                }
            case 7:
                {
                    return LangLocalize.Get("七阶战场");
                }
            case 8:
                {
                    return LangLocalize.Get("八阶战场");
                }
            case 9:
                {
                    return LangLocalize.Get("九阶战场");
                }
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Unlike GetRarity, an unknown rarity falls back to the normal frame sprite rather than an
    /// empty result.
    /// </summary>
    public static string GetRaritySpriteName(int iRarity)
    {
        switch ((GUIHelper.Rarity)iRarity)
        {
            case GUIHelper.Rarity.R_NORMAL:
                return UI_ICON_RARITY_NORMAL;
            case GUIHelper.Rarity.R_RARE:
                return UI_ICON_RARITY_RARE;
            case GUIHelper.Rarity.R_EPIC:
                return UI_ICON_RARITY_EPIC;
            case GUIHelper.Rarity.R_LEGENDARY:
                return UI_ICON_RARITY_LEGENDARY;
            default:
                return UI_ICON_RARITY_NORMAL;
        }
    }

    /// <summary>
    /// For R_NORMAL the alpha is compared exactly: 1.0f gives white, and any other value gives
    /// near-black 0.01, e.g. GetRarityColor(1, 0.5f) is (0.01, 0.01, 0.01, 0.5). Other rarities
    /// keep their hue at any alpha: rare is about (0.275, 0.9, 0.949), epic is (1, 0.6, 1) and
    /// legendary is about (1, 0.702, 0). Unknown rarities are white with the given alpha.
    /// </summary>
    public static Color GetRarityColor(int iRarity, float fAlpha = 1.0f)
    {
        switch (iRarity)
        {
            case (int)GUIHelper.Rarity.R_NORMAL:
                return fAlpha == 1.0f ? new Color(1.0f, 1.0f, 1.0f, fAlpha) : new Color(0.01f, 0.01f, 0.01f, fAlpha);
            case (int)GUIHelper.Rarity.R_RARE:
                return new Color(0x46 / 255.0f, 0.9f, 0xF2 / 255.0f, fAlpha);
            case (int)GUIHelper.Rarity.R_EPIC:
                return new Color(1.0f, 0x99 / 255.0f, 1.0f, fAlpha);
            case (int)GUIHelper.Rarity.R_LEGENDARY:
                return new Color(1.0f, 0xb3 / 255.0f, 0.0f, fAlpha);

            default:
                return new Color(1.0f, 1.0f, 1.0f, fAlpha);
        }
    }

    /// <summary>
    /// Only MONEY and DIAMOND map to a sprite name; any other currency returns an empty string.
    /// </summary>
    public static string GetCashIconByType( AssetHelper.CurrencyEnum eType )
    {
        string strResult = string.Empty;
        switch (eType)
        {
            case AssetHelper.CurrencyEnum.MONEY:
                strResult = UI_ICON_CASH_MONEY;
                break;
            case AssetHelper.CurrencyEnum.DIAMOND:
                strResult = UI_ICON_CASH_DIAMOND;
                break;
        }        
        return strResult;
    }

    /// <summary>
    /// vStuff packs a reward: X is the Protocol.BaseEventType and Y its id, either a chest config
    /// id, an AssetType or a card type id; Z is not read. Unmatched kinds, unknown chests and cash
    /// types other than money and diamond return an empty string.
    /// </summary>
    public static string GetStuffIcon( ST_Vector3Int_PB vStuff )
    {
        string strResult = string.Empty;
        switch (vStuff.X)
        {
            case (int)Protocol.BaseEventType.P_REWARD_CHEST:
                {
                    ConfigChestInfo.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoChestInfo.GetEntryPtr( vStuff.Y );
                    if ( vEntry != null )
                    {
                        strResult = vEntry.mb_vIcon;
                    }
                }
                break;
            case (int)Protocol.BaseEventType.P_REWARD_CASH:
                {
                    if ( vStuff.Y == (int)Protocol.AssetType.T_MONEY )
                    {
                        strResult = "UI_图标_货币_铜板";
                    }
                    else if ( vStuff.Y == (int)Protocol.AssetType.T_DIAMOND )
                    {
                        strResult = "UI_图标_货币_元宝";
                    }
                }
                break;
            case (int)Protocol.BaseEventType.P_REWARD_CARD:
                {
                    ConfigCardType.DataEntry vEntry = ConfigHelper.FindCardTypeEntry(vStuff.Y);
                    strResult = vEntry.mb_vIcon;
                }
                break;
            default:
                break;
        }
        return strResult;
    }

    /// <summary>
    /// Routes a sprite name to an atlas by substring. Names containing the first tested substring,
    /// which every UI_ICON_CASH_* name holds, go to the common atlas. Names with the second tested
    /// substring go to the chest atlas, and any other name goes to the card atlas. The checks run
    /// in that order, so a name holding both substrings gets the common atlas. Each atlas is loaded
    /// from Resources on first need and cached in its static field; vSpriteName must not be null.
    /// </summary>
    public static UIAtlas GetAtlas(string vSpriteName)
    {
        if (vSpriteName.Contains("货币"))
        {
            if (mb_vCommonAtlas == null)
            {
                mb_vCommonAtlas = Resources.Load<UIAtlas>("GUI/Atlas/common");
            }
            return mb_vCommonAtlas;
        }
        else if (vSpriteName.Contains("锦囊"))
        {
            if (mb_vChestAtlas == null)
            {
                mb_vChestAtlas = Resources.Load<UIAtlas>("GUI/Atlas/chest");
            }
            return mb_vChestAtlas;
        }
        else
        {
            if (mb_vCardAtlas == null)
            {
                mb_vCardAtlas = Resources.Load<UIAtlas>("GUI/Atlas/squarecard");
            }
            return mb_vCardAtlas;
        }
    }

    /// <summary>
    /// Compares the raw int against each Protocol.ClanUserType rank in turn; an unmatched value
    /// returns the same localized key as NONE_STRING, resolved again on each call.
    /// </summary>
    public static string GetAllianceTitle(int iType)
    {
        if (iType == (int)Protocol.ClanUserType.UT_MENGZHU)
        {
            return LangLocalize.Get("盟主");
        }
        else if (iType == (int)Protocol.ClanUserType.UT_VICE_MENGZHU)
        {
            return LangLocalize.Get("副盟主");
        }
        else if (iType == (int)Protocol.ClanUserType.UT_ZHANGLAO)
        {
            return LangLocalize.Get("长老");
        }
        else if (iType == (int)Protocol.ClanUserType.UT_USER)
        {
            return LangLocalize.Get("成员");
        }
        else
        {
            return LangLocalize.Get("无");
        }

    }

    /// <summary>
    /// Coroutine, to be run with StartCoroutine, that counts a label from fStart to fEnd in
    /// 0.02-second ticks after waiting fDelay. Whole-number ends show integers through truncating
    /// casts; otherwise values show rounded to one decimal, e.g. 3.14 shows 3.1.
    /// </summary>
    public static IEnumerator DigitalGradient(float fStart, float fEnd, float fTime, float fDelay, UILabel vLabel, string vSuffix = "")
    {
        bool bIsInteger = false;
        if (IsInteger(fStart) && IsInteger(fEnd))
        {
            bIsInteger = true;
        }
        else
        {
            bIsInteger = false;
        }
        
        // The label keeps its previous text during the delay; the first write happens afterwards.
        yield return new WaitForSeconds(fDelay);

        float fInteval = 0.02f;
        // Step size spreads the change over fTime/0.02 ticks, e.g. 0 to 100 over 1 second is 50
        // ticks of 2, showing 0, 2, 4 ... 100. Each tick waits at least 0.02 s and resumes on a
        // later frame, so at low frame rates the run takes longer than fTime.
        float fStep = (fEnd - fStart) / (fTime / fInteval);

        if (bIsInteger == true)
        {
            vLabel.text = ((int)fStart).ToString() + vSuffix;
        }
        else
        {
            vLabel.text = (Mathf.Round(fStart * 10) / 10).ToString() + vSuffix;
        }
        
        while (true)
        {
            // Only an upward run finishes after many ticks: if fEnd is below fStart, the first
            // negative step already satisfies fStart >= fEnd, so the label jumps straight to fEnd.
            fStart += fStep;

            if (bIsInteger == true)
            {
                vLabel.text = ((int)fStart).ToString() + vSuffix;
            }
            else
            {
                vLabel.text = (Mathf.Round(fStart * 10) / 10).ToString() + vSuffix;
            }
            

            // Checked after writing the stepped value, and the exact fEnd is written in the same
            // frame, so an overshoot such as 99.9 stepping to 101.4 is never rendered.
            if (fStart >= fEnd)
            {
                fStart = fEnd;
                if (bIsInteger == true)
                {
                    vLabel.text = ((int)fStart).ToString() + vSuffix;
                }
                else
                {
                    vLabel.text = (Mathf.Round(fStart * 10) / 10).ToString() + vSuffix;
                }
                
                break;
            }

            yield return new WaitForSeconds(fInteval);
        }
    }

    /// <summary>
    /// Coroutine that, after fDelay, plays vAudio once per interval of fTime / iFrequency seconds.
    /// It plays before checking the elapsed total, so the first sound comes right after the delay.
    /// E.g. fTime 1 and iFrequency 4 gives 0.25 s and four plays; iFrequency 0 makes the float
    /// interval infinite, so it plays once.
    /// </summary>
    public static IEnumerator DigitalGradientAudio(float fTime, float fDelay, int iFrequency, string vAudio )
    {
        yield return new WaitForSeconds(fDelay);
        float fInteval = fTime / iFrequency;
        float fTimeNow = 0.0f;
        // The clamp caps the play rate at ten per second, so a high iFrequency yields fewer plays
        // than requested.
        if ( fInteval < 0.1f ) { fInteval = 0.1f; }

        while (true)
        {
            fTimeNow += fInteval;
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, vAudio, 1f, 1, null );

            if (fTimeNow >= fTime)
            {
                break;
            }

            yield return new WaitForSeconds(fInteval);
        }
    }

    /// <summary>
    /// Exact float test: 3.0 is whole, while 2.5 and 2.9999 are not, so a value with tiny rounding
    /// error is treated as fractional.
    /// </summary>
    public static bool IsInteger(float x)
    {
        return Mathf.Round(x) == x;
    }

    /// <summary>
    /// Loads from the Resources folder under Texture/; Resources.Load returns null when nothing is
    /// found at that path.
    /// </summary>
    public static Texture GetTexture(string textureName)
    {
        Texture tex = null;
        tex = Resources.Load<Texture>("Texture/" + textureName);
        return tex;
    }

    /// <summary>
    /// Materials are loaded from the same Texture/ folder as GetTexture, despite the parameter
    /// name.
    /// </summary>
    public static Material GetMaterial(string textureName)
    {
        Material material = null;
        material = Resources.Load<Material>("Texture/" + textureName);
        return material;
    }

    /// <summary>
    /// Builds display text from a server wording message: the template comes from LangLocalize,
    /// then each placeholder {i} is replaced by parameter i.
    /// </summary>
    public static string TransWord( ST_Wording_PB pWord )
    {
        string strReturn = string.Empty;
        int iWordTempID = (int)pWord.WordTempID;        // 文字模板ID         0为静态文字
        string strWordTemp = pWord.WordTemp;            // 文字模板
        List<ST_WordingParam_PB> pWordParam = pWord.Params; // 文字填充内容

        // A template id of 0 means WordTemp itself is the localization key; any other id is
        // resolved with LangLocalize.GetByID.
        if (iWordTempID == 0)
        {
            strReturn = LangLocalize.Get(strWordTemp);
        }
        else
        {
            strReturn = LangLocalize.GetByID(iWordTempID);
        }

        if (pWordParam.Count > 0)
        {
            for (int i = 0; i < pWordParam.Count; i++)
            {
                string paramContent = string.Empty;

                // Type 0 inserts ParamStr raw and type 1 localizes it first; any other type
                // replaces the placeholder with an empty string.
                if (pWordParam[i].Type == 0)
                {
                    paramContent = pWordParam[i].ParamStr;
                }
                else if (pWordParam[i].Type == 1)
                {
                    paramContent = LangLocalize.Get(pWordParam[i].ParamStr);
                }
                // Replace substitutes every occurrence of {i}. Parameters are applied in index
                // order, so inserted text that itself contains a later placeholder such as {1} is
                // replaced too, and placeholders with no matching parameter stay in the output.
                // E.g. template "a {0} b {1}" with params (0, "x") and (1, key) gives "a x b "
                // plus the localized key.
                string findStr = "{" + i + "}";
                strReturn = strReturn.Replace(findStr, paramContent);                
            }
        }

        return strReturn;
    }
}
