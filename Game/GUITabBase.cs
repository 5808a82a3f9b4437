/*
 * Wires a list of toggles to tab handling. Awake binds each toggle's onChange to OnTabChange by
 * method name, passing the toggle's index. Only a change to the on state reaches TabChange, which
 * subclasses override.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUITabBase : GUIBase
{
    public List<UIToggle> mb_vTabs;

    public virtual void Awake()
	{
        for (int i = 0, iCount = mb_vTabs.Count; i < iCount; i++)
        {
            EventDelegate vEvent = new EventDelegate(this, "OnTabChange");
            vEvent.parameters[0] = new EventDelegate.Parameter(i);
            mb_vTabs[i].onChange.Add(vEvent);
        }
	}

    public virtual void ResetTabs()
    {
        for (int i = 0, iCount = mb_vTabs.Count; i < iCount; i++)
        {
            mb_vTabs[i].value = false;
        }
    }

    public virtual void ChangeToTab(int index)
    {
        mb_vTabs[index].value = true;
    }

    public virtual void OnTabChange(int index)
    {
        if (mb_vTabs[index].value)
        {
            TabChange(index);
        }
    }

    protected virtual void TabChange(int index)
    {

    }
}
