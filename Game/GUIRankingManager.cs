/*
 * Creates a single ranking widget through GUIFactory the first time Ranking is read. Show goes
 * through that property and may create the widget; Hide and Refresh touch it only if it already
 * exists, and Refresh also requires it to be visible. Destroy returns it to the factory through
 * the same field.
 */
using UnityEngine;
using Protocol;

public class GUIRankingManager
{
	private GUIRanking mb_vRanking;

    private GUIBase mb_vCurShowedGUI;
    private GUIType mb_vCurGUIType;
    
    public enum GUIType
    {
        NONE,
        PlayersWorld,
        PlayersLocal,
        ClansWorld,
        ClansLocal,
        Friends,
    }
    
    #region 单例

	private static GUIRankingManager mb_skInstance = new GUIRankingManager();

	public static GUIRankingManager Instance
	{
		get
		{
			return mb_skInstance;
		}
	}
	
	#endregion

	/// <summary>
    /// GUI排行榜
    /// </summary>
    public GUIRanking Ranking
    {
        get
        {
			if (null == mb_vRanking)
            {
                GUIFactory.Instance.AllocGUI("GUIRanking", ref mb_vRanking);
            }

			return mb_vRanking;
        }
    }

    public void Show()
    {
        Ranking.Show();
    }

    public void Hide()
    {
        if (null != mb_vRanking)
		{
			mb_vRanking.Hide();
		}
    }

    public void Destroy()
    {
        GUIFactory.Instance.DestroyGUI(ref mb_vRanking);
    }

    public void Refresh()
    {
        // A hidden or never-created ranking widget skips the refresh.
        if (null != mb_vRanking
			&& mb_vRanking.IsVisibled)
        {
            mb_vRanking.Refresh();
        }
    }

    public void SetRaningItemInfo(int uin)
    {
    }

}
