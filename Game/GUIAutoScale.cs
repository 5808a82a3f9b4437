/*
 * Derives UI scale factors from the screen size against a standard resolution and hands them to
 * the GUI factory, GUI manager and shading graphics manager. Init and OnUpdate do the same
 * computation, but only OnUpdate sets the init flag, so it runs once. Init never sets the flag, so
 * it can run again, and it also sets the graphics aspect ratio.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class GUIAutoScale : MonoBehaviour 
{
    private bool mb_bInit = false;
    private UIRoot mb_vUIRoot;

    void Awake()
    {
        mb_vUIRoot = GetComponent<UIRoot>();
	}
	
    public void Init()
    {
        if (mb_vUIRoot != null && !mb_bInit)
        {
            float fScaleX = Screen.width / ToolKitBaseHelper.STANDARD_WIDTH;
            float fScaleY = Screen.height / ToolKitBaseHelper.STANDARD_HEIGHT;

            // The uniform scale is the smaller axis ratio, so the layout fits both ways. With
            // ratios 1.5 and 1.2 it is 1.2, and UIGfxScale below becomes 1.5 / 1.2 = 1.25.
            GUIFactory.Instance.Scale = Mathf.Min(fScaleX, fScaleY);
            GUIFactory.Instance.FullScreenScale = new Vector2(fScaleX, fScaleY);
            GUIManager.Instance.Scale = Mathf.Min(fScaleX, fScaleY);
            ShadingGfxManager.Instance.UIGfxScale = fScaleX / fScaleY;
        }
    }

    void OnUpdate()
    {
        if (mb_vUIRoot != null && !mb_bInit)
        {
            float fScaleX = Screen.width / ToolKitBaseHelper.STANDARD_WIDTH;
            float fScaleY = Screen.height / ToolKitBaseHelper.STANDARD_HEIGHT;

            GUIFactory.Instance.Scale = Mathf.Min(fScaleX, fScaleY);
            GUIFactory.Instance.FullScreenScale = new Vector2(fScaleX, fScaleY);
            GUIManager.Instance.Scale = Mathf.Min(fScaleX, fScaleY);
            mb_bInit = true;
        }
    }
}
