/*
 * Base for GUI panels. A public flag mirrors the GameObject's active state, and Show and Hide only
 * toggle the object when the flag actually changes. Show therefore does nothing while the flag is
 * already true, even if the object is inactive. The remaining virtuals are empty hooks for
 * subclasses.
 */
using UnityEngine;

public class GUIBase : MonoBehaviour
{
    public bool mb_bVisibled = true;

    public virtual void Show()
    {
        if (!mb_bVisibled)
        {
            mb_bVisibled = true;
            NGUITools.SetActive(gameObject, mb_bVisibled);
        }
    }

    public virtual void Hide()
    {
        if (mb_bVisibled)
        {
            mb_bVisibled = false;
            NGUITools.SetActive(gameObject, mb_bVisibled);
        }
    }

    public virtual void Destroy()
    {

    }

    public bool IsVisibled
    {
        get { return mb_bVisibled; }
    }

    public virtual void UpdateLogic(Fix64 fCurrentTime)
    {

    }

    public virtual void UpdateShow(float fCurrentTime)
    {

    }

    public virtual void Reuse()
    {

    }
}
