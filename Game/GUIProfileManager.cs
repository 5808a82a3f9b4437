/*
 * Creates a single profile widget through GUIFactory the first time Profile is read and forwards
 * show, clan-member and refresh calls to it. Hide and Refresh do nothing until the widget exists,
 * while Show creates it. Destroy hands it back to the factory through the same field.
 */
using UnityEngine;
using Protocol;

public class GUIProfileManager
{
	private GUIProfile mb_vProfile;

	#region 单例

	private static GUIProfileManager mb_skInstance = new GUIProfileManager();

	public static GUIProfileManager Instance
	{
		get
		{
			return mb_skInstance;
		}
	}
	
	#endregion

	/// <summary>
    /// GUI个人资料
    /// </summary>
    public GUIProfile Profile
    {
        get
        {
			if (null == mb_vProfile)
            {
                GUIFactory.Instance.AllocGUI("GUIProfile", ref mb_vProfile);
            }

			return mb_vProfile;
        }
    }

    /// <summary>
    /// 显示伙伴
    /// </summary>
	public void ShowWithClanOperation(Protocol.ST_ClanMemberEntry_PB vClanMember)
    {
        Profile.ShowWithClanOperation(vClanMember);
    }

    public void Show()
    {
        Profile.Show();
    }

    public void Hide()
    {
        if (null != mb_vProfile)
		{
			mb_vProfile.Hide();
		}
    }

    public void Destroy()
    {
        GUIFactory.Instance.DestroyGUI(ref mb_vProfile);
    }

    public void Refresh(AssetHelper.PlayerProfileAsset vPlayerProfileAsset)
    {
        // Refreshes only while the widget is visible, so updates arriving while it is hidden are
        // not applied.
        if (null != mb_vProfile
			&& mb_vProfile.IsVisibled)
        {
            mb_vProfile.Refresh(vPlayerProfileAsset);
        }
    }

}
