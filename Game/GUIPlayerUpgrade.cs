/*
 * Level-up popup: Show plays the level-up sound. Refresh(iOldLevel, iNewLevel) loads attribute
 * entries for IDs 10000 and 10001 at both levels, fills the labels with old values and gains, and
 * plays the GUIPlayerUpgrade clip. The four AnimEvent methods then count each label from old to
 * new with a matching sound, so Refresh must run before any of them.
 */
using UnityEngine;

public class GUIPlayerUpgrade : GUIBase
{
    public UILabel mb_vLevel;
    public Animation mb_vAnimationComponent;
    public UILabel mb_vKingHP;
    public UILabel mb_vKingATT;
    public UILabel mb_vQueenHP;
    public UILabel mb_vQueenATT;
    public UILabel mb_vKingHPPlus;
    public UILabel mb_vKingATTPlus;
    public UILabel mb_vQueenHPPlus;
    public UILabel mb_vQueenATTPlus;

    /// <summary>
    /// Old and new values are stored so the AnimEvent methods, called after Refresh, can count
    /// between them.
    /// </summary>
    private int mb_iKingHPOld = 0;
    private int mb_iKingHPNew = 0;
    private int mb_iKingATTOld = 0;
    private int mb_iKingATTNew = 0;
    private int mb_iQueenHPOld = 0;
    private int mb_iQueenHPNew = 0;
    private int mb_iQueenATTOld = 0;
    private int mb_iQueenATTNew = 0;
    
    public override void Show()
    {
        base.Show();
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                                GameControllerHelper.AUDIO_PLAYER_LEVELUP,
                                                1f,
                                                1,
                                                null);
    }

    public void Refresh(int iOldLevel, int iNewLevel)
    {
        mb_vLevel.text = iNewLevel.ToString();

        // Entry 10000 fills the king fields and 10001 the queen fields, each read at the old and
        // the new level.
        ConfigCharAttribute.DataEntry vKingOld = ConfigHelper.FindActiveObjectAttributeCSVEntry(10000,
                                                                                                iOldLevel);
        ConfigCharAttribute.DataEntry vKingNew = ConfigHelper.FindActiveObjectAttributeCSVEntry(10000,
                                                                                                iNewLevel);
        ConfigCharAttribute.DataEntry vQueenOld = ConfigHelper.FindActiveObjectAttributeCSVEntry(10001,
                                                                                                iOldLevel);
        ConfigCharAttribute.DataEntry vQueenNew = ConfigHelper.FindActiveObjectAttributeCSVEntry(10001,
                                                                                                iNewLevel);

        mb_iKingHPOld = vKingOld.mb_iMaxHP;
        mb_iKingHPNew = vKingNew.mb_iMaxHP;
        mb_iKingATTOld = vKingOld.mb_iNormalDamage;
        mb_iKingATTNew = vKingNew.mb_iNormalDamage;
        mb_iQueenHPOld = vQueenOld.mb_iMaxHP;
        mb_iQueenHPNew = vQueenNew.mb_iMaxHP;
        mb_iQueenATTOld = vQueenOld.mb_iNormalDamage;
        mb_iQueenATTNew = vQueenNew.mb_iNormalDamage;

        // Stat labels start at the old values; the count-ups move them to the new ones.
        mb_vKingHP.text = mb_iKingHPOld.ToString();
        mb_vKingATT.text = mb_iKingATTOld.ToString();
        mb_vQueenHP.text = mb_iQueenHPOld.ToString();
        mb_vQueenATT.text = mb_iQueenATTOld.ToString();

        // Each gain is new minus old with a plus sign added: HP going from 500 to 560 shows "+60",
        // and a drop of 20 would show "+-20".
        mb_vKingHPPlus.text = "+" + (mb_iKingHPNew - mb_iKingHPOld).ToString();
        mb_vKingATTPlus.text = "+" + (mb_iKingATTNew - mb_iKingATTOld).ToString();
        mb_vQueenHPPlus.text = "+" + (mb_iQueenHPNew - mb_iQueenHPOld).ToString();
        mb_vQueenATTPlus.text = "+" + (mb_iQueenATTNew - mb_iQueenATTOld).ToString();


        // Starts the popup clip; the label count-ups are started by the AnimEvent methods, not
        // here.
        mb_vAnimationComponent.Play("GUIPlayerUpgrade");
    }

    public void OnClickClose()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                                GameControllerHelper.AUDIO_CLICK1,
                                                1f,
                                                1,
                                                null);
        Hide();
    }

    /// <summary>
    /// Counts the king HP label from its old to its new value and runs the sound routine with the
    /// same 0.333 and 0 timing arguments. The other three AnimEvent methods do the same for their
    /// own labels.
    /// </summary>
    public void AnimEventKingHPDG()
    {
        StartCoroutine(GUIHelper.DigitalGradient(mb_iKingHPOld, mb_iKingHPNew, 0.333f, 0f, mb_vKingHP, string.Empty));
        StartCoroutine(GUIHelper.DigitalGradientAudio(0.333f, 0f, 3, GameControllerHelper.AUDIO_DIGITAL_GRADIENT));
    }
    
    public void AnimEventKingATTDG()
    {
        StartCoroutine(GUIHelper.DigitalGradient(mb_iKingATTOld, mb_iKingATTNew, 0.333f, 0f, mb_vKingATT, string.Empty));
        StartCoroutine(GUIHelper.DigitalGradientAudio(0.333f, 0f, 3, GameControllerHelper.AUDIO_DIGITAL_GRADIENT));
    }

    public void AnimEventQueenHPDG()
    {
        StartCoroutine(GUIHelper.DigitalGradient(mb_iQueenHPOld, mb_iQueenHPNew, 0.333f, 0f, mb_vQueenHP, string.Empty));
        StartCoroutine(GUIHelper.DigitalGradientAudio(0.333f, 0f, 3, GameControllerHelper.AUDIO_DIGITAL_GRADIENT));
    }

    public void AnimEventQueenATTDG()
    {
        StartCoroutine(GUIHelper.DigitalGradient(mb_iQueenATTOld, mb_iQueenATTNew, 0.333f, 0f, mb_vQueenATT, string.Empty));
        StartCoroutine(GUIHelper.DigitalGradientAudio(0.333f, 0f, 3, GameControllerHelper.AUDIO_DIGITAL_GRADIENT));
    }
}
