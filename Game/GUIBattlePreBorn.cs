/*
 * Marks where a card will be born. Init sets the born sprite, card name and localized level, and
 * allocates a gfx effect under the world gfx node if a name is given. It then places everything
 * through SetLocation and shows the panel. SetLocation can be called again to follow a new
 * position and moves the gfx along. Hide frees the gfx unless its ID is the invalid marker.
 */
using UnityEngine;

//战斗单个的预诞生
public class GUIBattlePreBorn : GUIBase
{
    #region 组件

    //誕生
    public UISprite mb_vBorn = null;
    //誕生信息
    public GameObject mb_vInfo = null;

    //名字
    public UILabel mb_vName = null;
    //等级
    public UILabel mb_vLevel = null;

    #endregion


    #region 变量
    //是否法术牌
    private bool mb_bSpellCard = false;
    //动画ID
    private int mb_iGfx = -1;

    //高度
    private int mb_iHeight = 0;
    #endregion


    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="vBornResName"></param>
    /// <param name="iBornHeight"></param>
    /// <param name="vBornGfxName"></param>
    public void Init(string vBornResName, int iBornHeight, string vBornGfxName, Vector3 vBornLocation, string vCardName, int iCardLevel , bool bSpellCard)
    {
        mb_vBorn.spriteName = vBornResName;
        mb_vName.text = vCardName;
        mb_vLevel.text = LangLocalize.Get("等级")+iCardLevel.ToString();

        mb_iHeight = iBornHeight;
        mb_vBorn.MakePixelPerfect();
        // Must be set before SetLocation, which lifts markers for non-spell cards 30 units higher.
        mb_bSpellCard = bSpellCard;
        if (vBornGfxName != GameControllerHelper.INVALID_STRING)
        {
            //创建动画
            mb_iGfx = ShadingGfxManager.Instance.AllocGfx(vBornGfxName, WorldManager.Instance.mb_vGFXNode.transform, 0, Vector3.zero, Quaternion.identity, 1.0f);
        }
        else
        {
            // With no gfx name the ID becomes INVALID_GFX_ID, which Hide checks before
            // unregistering.
            mb_iGfx = GameControllerHelper.INVALID_GFX_ID;
        }
        SetLocation(vBornLocation);
        Show();
    }

    public void SetLocation(Vector3 vBornLocation)
    {
        Vector3 vPosition = new Vector3();
        ShadingHelper.TransWorldPosToScreenPos(vBornLocation, out vPosition);
        gameObject.transform.localPosition = (vPosition / GUIManager.Instance.Scale);
        // The born sprite is reset to 0.8 scale on every placement.
        mb_vBorn.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        if (!mb_bSpellCard)
        {
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 30f, gameObject.transform.localPosition.z);
        }
        // The name and level block sits mb_iHeight units above the marker, using the height passed
        // to Init.
        mb_vInfo.transform.localPosition = new Vector3(0f, mb_iHeight, 0f);
        //移动
        ShadingGfxManager.Instance.MoveGfx(mb_iGfx, vBornLocation);
    }

    //隐藏
    public override void Hide()
    {
        base.Hide();
        if (mb_iGfx != GameControllerHelper.INVALID_GFX_ID)
        {
            //销毁动画
            ShadingGfxManager.Instance.UnRegisterActiveGfx(mb_iGfx);
        }
    }

}
