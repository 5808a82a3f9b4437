/*
 * Holds one PlayerProfileAsset, which Init creates and resets; Clear resets it again and needs
 * Init to have run first.
 */
using UnityEngine;

using static AssetHelper;
using Protocol;

/// <summary>
/// 全局数据 不会随游戏而停止
/// </summary>
public class SingleDataAsset
{
    public PlayerProfileAsset mb_vPlayerProfile;       // 玩家Profile数据

    public void Init(uint uiID)
    {
        mb_vPlayerProfile = new PlayerProfileAsset();
        Clear();
    }

    public void Clear()
    {
        mb_vPlayerProfile.ReuseProfileAsset();
    }
}
