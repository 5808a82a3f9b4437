/*
 * Manages the tutorial panels and the rename dialog, each allocated through GUIFactory the first
 * time its property is read and then cached in a field of one shared instance. The Show methods go
 * through the properties, so each creates its panel if needed before starting it with Play, or
 * with Show for the rename dialog. Hide and GUIVisible read only the fields and skip panels never
 * created. Reuse resets the player's tutorial flag, the current tutorial and training progress,
 * then hides the panels, so its effect on player state depends on ControlCenter having a player.
 */
using UnityEngine;


public class GUITutorialManager
{
    private GUIFirstTutorial mb_vFirstTutorial;
    private GUIAttackAreaTutorial mb_vAttackAreaTutorial;
    private GUIAttackTutorial mb_vAttackTutorial;
    private GUIQuickTipTutorial mb_vQuickTipTutorial;
    private GUICardLevelUpTutorial mb_vCardLevelUpTutorial;
    private GUIRenameDialog mb_vRenameDialog;

    public GUITutorialManager() { }

    /// <summary>
    /// Only the attack-area panel has an entry, so GUIVisible can answer for that panel alone.
    /// </summary>
    public enum GUIType
    {
        ATTACK_AREA = 0,
    }

    static private GUITutorialManager mb_skInstance = new GUITutorialManager();
    static public GUITutorialManager Instance
    {
        get { return mb_skInstance; }
    }

    #region GUI Get Accesse
    /// <summary>
    /// Every accessor in this region follows one pattern: allocate under the panel's type name when
    /// the field is null, then return the cached field.
    /// </summary>
    public GUIFirstTutorial FirstTutorial
    {
        get
        {
            if (mb_vFirstTutorial == null)
            {
                GUIFactory.Instance.AllocGUI<GUIFirstTutorial>("GUIFirstTutorial", ref mb_vFirstTutorial);
            }
            return mb_vFirstTutorial;
        }
    }

    public GUIAttackAreaTutorial AttackAreaTutorial
    {
        get
        {
            if (mb_vAttackAreaTutorial == null)
            {
                GUIFactory.Instance.AllocGUI<GUIAttackAreaTutorial>("GUIAttackAreaTutorial", ref mb_vAttackAreaTutorial);
            }
            return mb_vAttackAreaTutorial;
        }
    }

    public GUIAttackTutorial AttackTutorial
    {
        get
        {
            if (mb_vAttackTutorial == null)
            {
                GUIFactory.Instance.AllocGUI<GUIAttackTutorial>("GUIAttackTutorial", ref mb_vAttackTutorial);
            }
            return mb_vAttackTutorial;
        }
    }

    public GUIQuickTipTutorial QuickTipTutorial
    {
        get
        {
            if (mb_vQuickTipTutorial == null)
            {
                GUIFactory.Instance.AllocGUI<GUIQuickTipTutorial>("GUIQuickTipTutorial", ref mb_vQuickTipTutorial);
            }
            return mb_vQuickTipTutorial;
        }
    }

    public GUICardLevelUpTutorial CardLevelUpTutorial
    {
        get
        {
            if (mb_vCardLevelUpTutorial == null)
            {
                GUIFactory.Instance.AllocGUI<GUICardLevelUpTutorial>("GUICardLevelUpTutorial", ref mb_vCardLevelUpTutorial);
            }
            return mb_vCardLevelUpTutorial;
        }
    }

    public GUIRenameDialog RenameDialog
    {
        get
        {
            if (mb_vRenameDialog == null)
            {
                GUIFactory.Instance.AllocGUI<GUIRenameDialog>("GUIRenameDialog", ref mb_vRenameDialog);
            }
            return mb_vRenameDialog;
        }
    }
    #endregion

    /// <summary>
    /// Uses the panel's mb_bVisibled field directly and returns false when the panel has not been
    /// allocated, without creating it.
    /// </summary>
    public bool GUIVisible(GUITutorialManager.GUIType eType)
    {
        switch (eType)
        {
            case GUITutorialManager.GUIType.ATTACK_AREA:
                if (mb_vAttackAreaTutorial != null && mb_vAttackAreaTutorial.mb_bVisibled)
                {
                    return true;
                }
                break;
        }

        return false;
    }

    #region GUI Show
    /// <summary>
    /// Tutorials are started with Play rather than Show; reading the property first allocates the
    /// panel if needed.
    /// </summary>
    public void ShowFirstTutorial()
    {
        FirstTutorial.Play();
    }

    public void ShowAttackAreaTutorial()
    {
        AttackAreaTutorial.Play();
    }

    public void ShowQuickTipTutorial()
    {
        QuickTipTutorial.Play();
    }

    /// <summary>
    /// The rename dialog is opened with Show, not Play like the tutorial panels.
    /// </summary>
    public void ShowRenameDialog()
    {
        RenameDialog.Show();
    }
    #endregion
    
    /// <summary>
    /// Reads fields only, so calling it never allocates a panel; each allocated panel is hidden in
    /// turn.
    /// </summary>
    public void Hide()
    {
        if (null != mb_vFirstTutorial)
        {
            mb_vFirstTutorial.Hide();
        }

        if (null != mb_vAttackAreaTutorial)
        {
            mb_vAttackAreaTutorial.Hide();
        }

        if (null != mb_vAttackTutorial)
        {
            mb_vAttackTutorial.Hide();
        }

        if (null != mb_vQuickTipTutorial)
        {
            mb_vQuickTipTutorial.Hide();
        }

        if (null != mb_vCardLevelUpTutorial)
        {
            mb_vCardLevelUpTutorial.Hide();
        }

        if (null != mb_vRenameDialog)
        {
            mb_vRenameDialog.Hide();
        }
    }

    /// <summary>
    /// When there is no player the state reset is skipped entirely, but the panels are still
    /// hidden.
    /// </summary>
    public void Reuse()
    {
        if (null != ControlCenter.Instance.mb_vPlayer)
        {
            ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.mb_bTutorialFlag = false;
            // Sets the global tutorial tracker to TT_NONE so no tutorial is marked current after
            // the reset.
            TutorialManager.Instance.mb_eCurrentTutorial = TutorialManager.TutorialType.TT_NONE;
            // Training progress goes back to zero along with the tutorial flag.
            ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.mb_iTrainingProgress = 0;
        }
        Hide();

    }

	/// <summary>
	/// Each field goes by reference so the factory can change what it holds; a property read
	/// allocates again once its field is null.
	/// </summary>
	public void Destroy()
    {
        GUIFactory.Instance.DestroyGUI<GUIFirstTutorial>( ref mb_vFirstTutorial);
        GUIFactory.Instance.DestroyGUI<GUIAttackAreaTutorial>( ref mb_vAttackAreaTutorial );
        GUIFactory.Instance.DestroyGUI<GUICardLevelUpTutorial>( ref mb_vCardLevelUpTutorial );
        GUIFactory.Instance.DestroyGUI<GUIRenameDialog>( ref mb_vRenameDialog );
    }

}
