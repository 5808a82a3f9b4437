/*
 * Shows one reward as an icon on a background, sized and framed by reward kind. NGUI click and
 * press events are forwarded to inspector-assigned delegate lists. While the lists run, the static
 * current points at the item that raised them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIStuffBase : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> finishPress = new List<EventDelegate>();

    public UISprite mb_vIcon;
    public UILabel mb_vQuantity;
    public UISprite mb_vBg;

    /// <summary>
    /// Shared by all items and non-null only while a callback list runs, so an event arriving
    /// during another item's handlers is skipped.
    /// </summary>
    public static GUIStuffBase current;

    [HideInInspector]
    public int mb_iRealIndex;

    private void Awake()
    {
        // Takes the background from the child named "bg", replacing any value set in the
        // inspector.
        mb_vBg = transform.FindChild("bg").GetComponent<UISprite>();
    }

    public void SetReward(Protocol.ST_Vector3Int_PB vReward)
    {
        mb_vIcon.spriteName = GUIHelper.GetStuffIcon(vReward);
        mb_vIcon.atlas = GUIHelper.GetAtlas(mb_vIcon.spriteName);
        // X == 2 rewards treat Y as a card type and get a 72 icon on a 98 frame chosen by the
        // card's rarity. A rarity outside 1 to 4 keeps the current frame sprite.
        if (vReward.X == 2)
        {
            mb_vIcon.width = 72;
            mb_vIcon.height = 72;
            mb_vBg.width = 98;
            mb_vBg.height = 98;

            ConfigCardType.DataEntry vEntry = ConfigHelper.FindCardTypeEntry(vReward.Y);
            switch (vEntry.mb_iRarity)
            {
                case 1:
                    {
                        mb_vBg.spriteName = "UI_底框_卡牌_普边缘";  
                    }
                    break;
                case 2:
                    {
                        mb_vBg.spriteName = "UI_底框_卡牌_蓝边缘";
                    }
                    break;
                case 3:
                    {
                        mb_vBg.spriteName = "UI_底框_卡牌_紫边缘";
                    }
                    break;
                case 4:
                    {
                        mb_vBg.spriteName = "UI_底框_卡牌_金边缘";
                    }
                    break;
            }
        }
        else
        {
            // Non-card rewards use an 80 icon on a fixed 80 frame.
            mb_vIcon.width = 80;
            mb_vIcon.height = 80;
            mb_vBg.width = 80;
            mb_vBg.height = 80;
            mb_vBg.spriteName = "UI_底框_战斗计时";
        }
        Show();
    }

    public void OnClick()
    {
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }

    public void OnPress(bool isPressed)
    {
        if (current == null)
        {
            current = this;
            // A press runs onPress and a release runs finishPress, each with current set.
            if (isPressed)
            {
                EventDelegate.Execute(onPress);
            }
            else
            {
                EventDelegate.Execute(finishPress);
            }
            current = null;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
