/*
 * Shows the scrollable list of arena entries and scrolls it to the player's current arena. Show
 * scales the background by the factory's cover-screen scale. Refresh rebuilds every GUIArenaInfo
 * using its list position, can play the level-up sound and effect, lays out the table, and moves
 * the scroll view. Closing hides the list and shows the main city and the top and bottom bars
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIArenaList : GUIBase
{
    public List<GUIArenaInfo> mb_vArenaInfoList;
    public UIScrollView mb_vScrollView;
    public UITable mb_vTable;
    public UITexture mb_vBG;
    //背景原始尺寸
    private bool mb_bBGSizeSaved = false;
    private int mb_iBGWidth;
    private int mb_iBGHeight;

    public override void Show()
    {
        base.Show();
        if (!mb_bBGSizeSaved)
        {
            mb_iBGWidth = this.mb_vBG.width;
            mb_iBGHeight = this.mb_vBG.height;
            mb_bBGSizeSaved = true;
        }
        // Scales the background from the size it had before the first Show, so each Show gives
        // the same size.
        float width = mb_iBGWidth;
        float height = mb_iBGHeight;
        // Example: a background 1000 wide with a cover-screen x scale of 1.25 becomes 1250; the
        // int cast drops any fraction.
        this.mb_vBG.width = (int)(width * GUIFactory.Instance.CoverScreenScale.x);
        this.mb_vBG.height = (int)(height * GUIFactory.Instance.CoverScreenScale.y);
    }

    public void Refresh(bool bArenaLvup)
    {
        if (bArenaLvup)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ARENA_LVUP, 1f, 1, null);
        }
        // Index of the entry that matches the player's arena level. It stays 0 when no entry
        // matches.
        int num = 0;
        for (int i = 0; i < this.mb_vArenaInfoList.Count; i++)
        {
            // Each entry's cards are freed before Refresh rebuilds them, and each entry uses its
            // list position as its config index.
            this.mb_vArenaInfoList[i].DeleteCardItems();
            this.mb_vArenaInfoList[i].Refresh(i);
            if (ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel == i)
            {
                if (bArenaLvup)
                {
                    this.mb_vArenaInfoList[i].PlayGfx();
                }
                num = i;
            }
        }
        // The table is laid out and the scroll view reset before the move, so the offset below is
        // applied from the reset position.
        this.mb_vTable.repositionNow = true;
        this.mb_vTable.Reposition();
        this.mb_vScrollView.ResetPosition();
        Vector3 zero = Vector3.zero;
        // Fixed offsets for arena levels 0 to 8; any other level leaves the offset at zero.
        // Example: level 3 moves the view by 2548 on y.
        switch (num)
        {
            case 0:
                zero = new Vector3(0f, -64f, 0f);
                break;
            case 1:
                zero = new Vector3(0f, 682f, 0f);
                break;
            case 2:
                zero = new Vector3(0f, 1542f, 0f);
                break;
            case 3:
                zero = new Vector3(0f, 2548f, 0f);
                break;
            case 4:
                zero = new Vector3(0f, 3173f, 0f);
                break;
            case 5:
                zero = new Vector3(0f, 4000f, 0f);
                break;
            case 6:
                zero = new Vector3(0f, 4708f, 0f);
                break;
            case 7:
                zero = new Vector3(0f, 5300f, 0f);
                break;
            case 8:
                zero = new Vector3(0f, 5973f, 0f);
                break;
        }
        this.mb_vScrollView.MoveRelative(zero);
    }

    public void OnClickClose()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1f, 1, null);
        this.Hide();
        GUIMainCityManager.Instance.Show();
        GUITopBottomManager.Instance.Show();
    }
}
