/// <summary>
/// AI
/// </summary>
public class AIControllerBase
{
    public AIControllerBase()
    {

    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="vControledActiveObject"></param>
    /// <param name="vControledActiveObjectStateController"></param>
    public virtual void UpdateData(ActiveObjectBase vControledActiveObject, AOStateControllerBase vControledActiveObjectStateController)
    {
        
    }

    /// <summary>
    /// 激活AI
    /// </summary>
    /// <param name="vControledActiveObject"></param>
    /// <param name="vControledActiveObjectStateController"></param>
    public virtual void ActiveAI(ActiveObjectBase vControledActiveObject, AOStateControllerBase vControledActiveObjectStateController)
    {

    }
    
    /// <summary>
    /// 搜索最佳目标
    /// </summary>
    public virtual uint FindDefaultEnemyTarget(ActiveObjectBase vControledActiveObject, int iFindRadius, int iFilterFuncID)
    {
        // Base default: no target search; subclasses override to return an actor ID.
        return GameControllerHelper.INVALID_ACTOR_ID;
    }

    /// <summary>
    /// 是否允许攻击
    /// </summary>
    public virtual int FindCanCastSkillIndex(ActiveObjectBase vControledActiveObject , AOStateControllerBase vControledActiveObjectStateController)
    {
        // Base default always reports skill index 0; subclasses decide which skill may be cast.
        return 0;
    }
}
