/*
 * Pops a food-cost number over a world position. Init moves the widget there, sets the count,
 * plays its clip and plays the food-use sound.
 */
using UnityEngine;

//战斗系统

//战斗中食物消耗
public class GUIBattleFoodCost : GUIBase
{

    //消耗数量
    public UILabel mb_vCountLabel = null;

    public Animation mb_vAnimationComponent = null;

    private void SetLocation(Vector3 vClockLocation)
    {
        Vector3 vPosition = new Vector3();
        ShadingHelper.TransWorldPosToScreenPos(vClockLocation, out vPosition);
        // Raised by one unit in screen space, matching the battle clock's placement.
        vPosition.y += 1;
        gameObject.transform.localPosition = (vPosition / GUIManager.Instance.Scale);
    }
    
    public void Init(Vector3 vLocation, int iCost)
    {
        SetLocation(vLocation);
        mb_vCountLabel.text = iCost.ToString();

        mb_vAnimationComponent.Play("GUIBattleFoodCost");

        //播放减一
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_FOOD_USE);
    }
}
