/*
 * Loading screen shown while a scene loads. Show stops all audio, scales the background to cover
 * the screen, sizes and resets the progress bar, and picks a random tip. Callers then report the
 * load percentage through Progress.
 */
using UnityEngine;

public class GUILoadingScene : GUIBase
{
    public UISlider  mb_vSlider;
    public UILabel   mb_vLabel;
    public UILabel mb_vRatio;
    public UITexture mb_vBG;

    public UISprite  mb_vProcessBg;
    public UISprite  mb_vProcessFg;
    public UISprite mb_vAgeLimit;

    /// <summary>
    /// Set once the background's original size has been stored, so later shows reuse that size
    /// instead of the already-scaled one.
    /// </summary>
    private bool mb_bBGSizeCaptured = false;
    private int mb_iBGBaseWidth;
    private int mb_iBGBaseHeight;
    
    public override void Show()
    {
        base.Show();

        //清掉音乐资源(先清理掉BGM，再停止)
        ToolKitBaseAudioManager.Instance.CleanBGMSource();
        ToolKitBaseAudioManager.Instance.StopAll();

        if (!mb_bBGSizeCaptured)
        {
            mb_iBGBaseWidth = mb_vBG.width;
            mb_iBGBaseHeight = mb_vBG.height;
            mb_bBGSizeCaptured = true;
        }
        float fBGWidth = mb_iBGBaseWidth;
        float fBGHeight = mb_iBGBaseHeight;
        // Scales from the size captured on the first show, so repeated shows give the same size.
        mb_vBG.width = (int)(fBGWidth * GUIFactory.Instance.CoverScreenScale.x);
        mb_vBG.height = (int)(fBGHeight * GUIFactory.Instance.CoverScreenScale.y);

        mb_vProcessBg.width = mb_vBG.width;
        // The foreground stays 8 units narrower than the background; for example, a 1136-wide
        // background gives 1128.
        mb_vProcessFg.width = mb_vBG.width - 8;

        mb_vSlider.value = 0;
        
        mb_vLabel.text = ConfigHelper.GetRandomTip(0, 0);

        //年龄限制图标设置
        mb_vAgeLimit.spriteName = LangLocalize.Get("UI_图标_年龄限制");
    }
    
    /// <summary>
    /// Write-only percentage from 0 to 100: a value of 45 sets the slider to 0.45 and the label to
    /// "45/100".
    /// </summary>
    public int Progress
    {
        set
        {
            mb_vSlider.value = value / 100.0f;
            mb_vRatio.text = value.ToString() + "/100";
        }
    }

}
