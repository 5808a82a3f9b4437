/*
 * Leads the player through four clicks in order: the bottom card button, the tutorial card, that
 * card's info area, and level-up. Each Show*Hint method records the step and calls ResetLocation,
 * which moves a pointer and sets a rectangular mask over the target. OnClick turns the mouse
 * position into the same units. Only a click inside the mask is passed to the real control and
 * moves on to the next hint. The last step starts the level-up and hides the panel.
 */
using UnityEngine;


public class GUICardLevelUpTutorial : GUIBase {
    public enum CardLevelUpStep {
        CLUS_BOTTOM = 0,
        CLUS_CARD = 1,
        CLUS_CHOOSE_UPGRADE = 2,
        CLUS_UPGRADE = 3,
        CLUS_MAX = 4
    }

    public GameObject mb_vPosition;
    public Vector2 mb_vMaskMin;
    public Vector2 mb_vMaskMax;
    public Animation mb_vAnimation;
    /// <summary>
    /// OnClick uses the current step to choose which control gets the click and which hint comes
    /// next.
    /// </summary>
    private CardLevelUpStep mb_eStep;

    /// <summary>
    /// Example: anchor (0,-400), GUI scale 2, base (10,50) and border (120,120). The base becomes
    /// (10,-150), so the mask spans x -50..70 and y -210..-90. The pointer goes to (78,-150),
    /// because the 68 shift is applied after the mask is set.
    /// </summary>
    public void ResetLocation(Vector3 vAnchorPos, Vector3 vBasePos, Vector2 vBorder) {
        float fScale = GUIFactory.Instance.Scale;
        vBasePos.x += vAnchorPos.x / fScale;
        vBasePos.y += vAnchorPos.y / fScale;
        mb_vMaskMin.x = vBasePos.x - vBorder.x / 2;
        mb_vMaskMin.y = vBasePos.y - vBorder.y / 2;
        mb_vMaskMax.x = vBasePos.x + vBorder.x / 2;
        mb_vMaskMax.y = vBasePos.y + vBorder.y / 2;
        vBasePos.x += 68;
        mb_vPosition.transform.localPosition = vBasePos;
        Show();
        mb_vAnimation.Play("GUICardLevelUpTutorial");
    }

    public void ShowBottomHint() {
        mb_eStep = CardLevelUpStep.CLUS_BOTTOM;
        Vector3 vAnchorPos = GUIFactory.Instance.GetAnchorPosition(GUIFactory.AnchorType.AT_BOTTOM);
        Vector3 vOffset = GUITopBottomManager.Instance.MainBottom.FindCardBtnOffset();
        Vector2 vBorder = new Vector2(120, 120);
        ResetLocation(vAnchorPos, vOffset, vBorder);
    }

    public void ShowCardHint() {
        mb_eStep = CardLevelUpStep.CLUS_CARD;
        Vector3 vAnchorPos = GUIFactory.Instance.GetAnchorPosition(GUIFactory.AnchorType.AT_CENTER);
        Vector3 vOffset = GUICardManager.Instance.Card.FindTutorialCardOffset();
        Vector2 vBorder = new Vector2(136, 164);
        ResetLocation(vAnchorPos, vOffset, vBorder);
    }

    public void ShowChooseUpgradeHint() {
        mb_eStep = CardLevelUpStep.CLUS_CHOOSE_UPGRADE;
        Vector3 vAnchorPos = GUIFactory.Instance.GetAnchorPosition(GUIFactory.AnchorType.AT_CENTER);
        Vector3 vOffset = GUICardManager.Instance.Card.FindTutorialCardOffset();
        Vector3 vInfoOffset = GUICardManager.Instance.Card.TutorialCard().FindCardInfoOffset();
        Vector2 vBorder = new Vector2(136, 66);
        // The mask covers only the card's info area, placed relative to the card's own offset.
        ResetLocation(vAnchorPos, vOffset + vInfoOffset, vBorder);
    }

    public void ShowUpgradeHint() {
        mb_eStep = CardLevelUpStep.CLUS_UPGRADE;
        Vector3 vAnchorPos = GUIFactory.Instance.GetAnchorPosition(GUIFactory.AnchorType.AT_CENTER);
        Vector3 vOffset = GUICardManager.Instance.CardInfo.FindCardUpgradeOffset();
        Vector2 vBorder = new Vector2(160, 74);
        ResetLocation(vAnchorPos, vOffset, vBorder);
    }

    public void OnClick() {
        // Mouse coordinates are pixels from the bottom-left corner. Subtracting half the camera
        // size moves the origin to the centre, and the GUI scale then gives mask units. Example: a
        // 1280x720 camera, a click at (700,400) and scale 1 give (60,40).
        Vector3 vMousePoint = Input.mousePosition;
        float iWidth = Camera.main.pixelWidth;
        float iHeight = Camera.main.pixelHeight;
        vMousePoint.x -= iWidth / 2;
        vMousePoint.y -= iHeight / 2;
        vMousePoint /= GUIManager.Instance.Scale;
        // The bounds are strict, so a click exactly on the edge is ignored. A click outside the
        // mask does nothing and leaves the step unchanged.
        if (vMousePoint.x > mb_vMaskMin.x && vMousePoint.x < mb_vMaskMax.x && vMousePoint.y > mb_vMaskMin.y && vMousePoint.y < mb_vMaskMax.y) {
            switch (mb_eStep) {
                case CardLevelUpStep.CLUS_BOTTOM:
                    GUITopBottomManager.Instance.MainBottom.OnClickCardBtn();
                    ShowCardHint();
                    break;
                case CardLevelUpStep.CLUS_CARD:
                    GUICardItem kCard = GUICardManager.Instance.Card.TutorialCard();
                    GUICardManager.Instance.Card.OnClickCard(kCard);
                    ShowChooseUpgradeHint();
                    break;
                case CardLevelUpStep.CLUS_CHOOSE_UPGRADE:
                    GUICardItem kCard1 = GUICardManager.Instance.Card.TutorialCard();
                    kCard1.OnClickShowInfo();
                    ShowUpgradeHint();
                    break;
                case CardLevelUpStep.CLUS_UPGRADE:
                    GUICardManager.Instance.CardInfo.OnClickLevelUp();
                    Hide();
                    break;
                default:
                    break;
            }
        }
    }

    public void PlayAudio() {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_TUTORIAL_HAND);
    }
}
