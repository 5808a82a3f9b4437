using Protocol;

public class GameServerConfigAsset
{
    /// <summary>
    /// 社团创建消耗费用，默认为1000
    /// </summary>
    public int mb_iCreateClanCost = 1000;

    public GameServerConfigAsset()
    {
            
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
       
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public void Clear()
    {
        
    }
}
