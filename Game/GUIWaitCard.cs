/*
 * Queued card slot that shows a card's icon and cost from the card config. A card created pending
 * counts down a fixed two-second wait in UpdateLogic, then turns ready, loses its gray and plays a
 * scale pop. CardReady and CardType let the owner query it.
 */
using UnityEngine;

public class GUIWaitCard : GUIBase
{
    public enum WaitState
    {
        WS_PENDING,
        WS_READY,
    }

    public UISprite mb_vIcon;
    public UILabel mb_vCost;
    public UILabel mb_vTimeLeft;
    public TweenScale mb_vScaleBig;

    private int mb_iCardType;
    private WaitState mb_eCardState;
    private Fix64 mb_fPendTime;

    readonly private Fix64 CardPendingTime = (Fix64)2.0f;

	public override void Show ()
    {
		base.Show ();
	}

    public int CardType
    {
        get
        {
            return mb_iCardType;
        }
    }

    public bool CardReady()
    {
        return mb_eCardState == WaitState.WS_READY;
    }

    public void Init(int iCardType, WaitState eState)
    {
        // Start of the wait; UpdateLogic subtracts this from its fCurrentTime argument, so callers
        // must pass time from the same process clock.
        mb_fPendTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        mb_eCardState = eState;
        mb_iCardType = iCardType;
        // The card type must have a config entry, because its icon and cost are read without a
        // null check.
        ConfigCardType.DataEntry vEntery = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(iCardType);
        
        mb_vIcon.spriteName = vEntery.mb_vIcon;
        mb_vCost.text = vEntery.mb_iCost.ToString();

        if (mb_eCardState == WaitState.WS_PENDING)
        {
            GUIHelper.SetGameObjectGray(gameObject, true);
            mb_vTimeLeft.gameObject.SetActive(true);
        }
        else
        {
            GUIHelper.SetGameObjectGray(gameObject, false);
            mb_vTimeLeft.gameObject.SetActive(false);
        }
    }

    public override void UpdateLogic(Fix64 fCurrentTime)
    {
        if (!CardReady())
        {
            Fix64 iTimerGap = fCurrentTime - mb_fPendTime;
            
            // With the two-second wait, a gap of 0.5 shows the full wait, 1.5 shows half of it,
            // and anything above 2 makes the card ready. A gap of exactly 2 still shows half, and
            // exactly 1 still shows the full wait.
            if (iTimerGap > CardPendingTime)
            {
                mb_eCardState = WaitState.WS_READY;
                mb_vTimeLeft.gameObject.SetActive(false);
                GUIHelper.SetGameObjectGray(gameObject, false);
                mb_vScaleBig.ResetToBeginning();
                mb_vScaleBig.PlayForward();
            }
            else if (iTimerGap > CardPendingTime / (Fix64)2)
            {
                mb_vTimeLeft.text = (CardPendingTime / (Fix64)2) + GUIHelper.SECOND_STRING;
                mb_vTimeLeft.gameObject.SetActive(true);
                GUIHelper.SetGameObjectGray(gameObject, true);
            }
            else
            {
                mb_vTimeLeft.text = CardPendingTime + GUIHelper.SECOND_STRING;
                mb_vTimeLeft.gameObject.SetActive(true);
                GUIHelper.SetGameObjectGray(gameObject, true);
            }
        }
    }
}
