/*
 * Keeps the music and sound-effect switches in PlayerPrefs, shows their state on the settings
 * panel and opens the gift-code panel. Init reads the saved switches, and Refresh calls it lazily
 * on first use and then redraws the labels and button sprites. Each toggle flips its flag, informs
 * the audio manager, saves and redraws. The gift panel is created only on first access through
 * Gift, and Hide closes it together with this panel.
 */
using UnityEngine;

/*
 * 
 * 设置面板
 * 
 */
public class GUISetting : GUIBase
{
    /*
     * 音乐开关文字
     */
    public UILabel mb_vMusicLbl;
    /*
     * 音效开关文字
     */
    public UILabel mb_vSoundLbl;
    /*
     * 音乐开关按钮图片
     */
    public UISprite mb_vMusicSprite;
    /*
     * 音效开关按钮图片
     */
    public UISprite mb_vSoundSprite;
    /*
     * 兑现码按钮
     */
    public GameObject  mb_vGiftBtn;

    /*
     * 兑换码面板
     */
    private GUIGift mb_vGift;
  
    /*
     * 是否完成初始化
     */
    private bool mb_bInit;
    /*
     * 音乐标记
     */
    private bool mb_bMusic = true;
    /*
     * 音效标记
     */
    private bool mb_bSound = true;


    public override void Show()
    {
        base.Show();
      
        Refresh();
    }

    /*
     * 读取保存的设置
     */
    public void Init()
    {
        // A missing key counts as on; a stored value counts as on for any non-zero number, so only
        // 0 turns the switch off.
        if ( PlayerPrefs.HasKey("MusicSwitch") )
            mb_bMusic = !( 0 == PlayerPrefs.GetInt("MusicSwitch" , 0 ) );
        else
            mb_bMusic = true;


        if (PlayerPrefs.HasKey("SoundSwitch"))
            mb_bSound = !(0 == PlayerPrefs.GetInt("SoundSwitch", 0));
        else
            mb_bSound = true;


        // Set last, so Refresh reads the prefs only on its first call and uses the in-memory flags
        // afterwards.
        mb_bInit = true;
    }

    /*
     * 更新显示
     */
    public void Refresh()
    {
        if ( !mb_bInit )
            Init();

        if ( mb_bMusic )
        {
            mb_vMusicLbl.text = LangLocalize.Get("已开启");
            mb_vMusicSprite.spriteName = GUIHelper.UI_BTN_BLUE;
        }
        else
        {
            mb_vMusicLbl.text = LangLocalize.Get("已关闭");
            mb_vMusicSprite.spriteName = GUIHelper.UI_BTN_RED;
        }


        if (mb_bSound)
        {
            mb_vSoundLbl.text = LangLocalize.Get("已开启");
            mb_vSoundSprite.spriteName = GUIHelper.UI_BTN_BLUE;
        }
        else
        {
            mb_vSoundLbl.text = LangLocalize.Get("已关闭");
            mb_vSoundSprite.spriteName = GUIHelper.UI_BTN_RED;
        }

        // The gift button is hidden whenever ControlCenter.mb_bIsIOSReviewVersion is set and shown
        // otherwise, checked again on every Refresh.
        if (ControlCenter.mb_bIsIOSReviewVersion)
        {
            mb_vGiftBtn.SetActive(false);
        }
        else
        {
            mb_vGiftBtn.SetActive(true);
        }
       
    }

    /*
     * 界面隐藏
     */
    public override void Hide()
    {
        base.Hide();

        // Only an existing, visible gift panel is hidden; this check does not create it.
        if (null != mb_vGift && mb_vGift.IsVisibled)
        {
            mb_vGift.Hide();
        }
         
    }

   

    /*
     * 兑换券面板
     */
    public GUIGift Gift
    {
        get 
        { 
            // Allocates the panel through GUIFactory on first access and reuses it afterwards;
            // IsGiftVisible and RefreshGiftTips read the field directly, so they never create it.
            if (null == mb_vGift)
                GUIFactory.Instance.AllocGUI<GUIGift>("GUIGift", ref mb_vGift);

            return mb_vGift; 
        }
    }

    /*
     * 兑换券面板是否可见
     */
    public bool IsGiftVisible()
    {
        if (null != mb_vGift && mb_vGift.IsVisibled)
            return true;
        else
            return false;
    }

    /*
     * 更新Tips信息
     */
    public void RefreshGiftTips(string sText)
    {
        // Tips are dropped when the panel has not been created or is hidden.
        if (null != mb_vGift && mb_vGift.IsVisibled)
            mb_vGift.SetTips(sText);
        else
            return;
    }

    /*
     * 音乐是否开启
     */
    public void OnMusicBtnClick()
    {
        mb_bMusic = !mb_bMusic;
        ToolKitBaseAudioManager.Instance.ChangeBGMStatus(mb_bMusic);
        // Stored as 1 or 0 to match what Init reads back, and saved at once so the choice
        // persists.
        PlayerPrefs.SetInt( "MusicSwitch" , mb_bMusic ? 1 : 0 );
        PlayerPrefs.Save();
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        Refresh();
    }

    /*
     * 音效是否开启
     */
    public void OnSFXBtnClick()
    {
        mb_bSound = !mb_bSound;
        ToolKitBaseAudioManager.Instance.ChangeEffectAudioStatus(mb_bSound);
        PlayerPrefs.SetInt("SoundSwitch", mb_bSound ? 1 : 0);
        PlayerPrefs.Save();
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        Refresh();
    }

    /*
     * 退出
     */
    public void OnClickBtnExit()
    {
       
    }

    /*
     * 关闭
     */
    public void OnClickCloseBtn()
    {

        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        Hide();
    }

    /*
     * 兑换
     */
    public void OnClickGift()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // Hide runs before Gift.Show because Hide also closes a visible gift panel; in the other
        // order the newly shown panel would be closed again.
        Hide();
        Gift.Show();
        

    }


    /*
     * 点击FAQ按钮
     */
    public void OnClickFAQ()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        Application.Quit();
    }
}
