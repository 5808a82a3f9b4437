/*
 * A GUIBase subclass whose Show and Hide, and their NoAudio counterparts, call the base only when
 * mb_bVisibled shows the state would change, so repeated calls do nothing.
 */
using UnityEngine;

public class GUIAudioBase : GUIBase
{
    public virtual void ShowNoAudio()
    {
        if (!mb_bVisibled)
        {
            base.Show();
        }
    }

    public virtual void HideNoAudio()
    {
        if (mb_bVisibled)
        {
            base.Hide();
        }
    }

    public override void Show()
    {
        if ( !mb_bVisibled )
        {
            base.Show();            
        }
    }

    public override void Hide()
    {        
        if (mb_bVisibled)
        {
            base.Hide();            
        }
    }
}
