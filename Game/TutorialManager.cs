/// <summary>
/// Singleton that runs the scripted tutorials as a step machine: one current tutorial type plus a
/// step counter. RegisterTutorial chooses the type from a progress number and resets the step to 0.
/// Each UpdateTutorial call runs the action for the current step of that tutorial and then advances
/// the counter by one. Callers therefore advance the tutorial by calling UpdateTutorial once per
/// step. Steps past the end of a tutorial's enum fall into its default case and do nothing, though
/// the counter keeps rising.
/// </summary>
public class TutorialManager
{
    public enum TutorialType { TT_NONE, TT_FIRST, TT_SECOND, TT_CARD_LEVEL_UP }

    public enum FirstTutorialStep
    {
        FTS_SHOW_WELCOME,
        FTS_SHOW_AREA,
        FTS_SHOW_DRAG_0,
        FTS_HIDE_DRAG_0,
        FTS_SHOW_DRAG_1,
        FTS_HIDE_DRAG_1,
        FTS_ENEMY_ROUND
    }

    public enum SecondTutorialStep
    {
        STS_SHOW_QUICK_TIP,
        STS_ENEMY_ROUND
    }

    public enum CardLevelUpStep
    {
        CLUS_CLICK_BOTTOM,
        CLUS_CLICK_CARD,
        CLUS_CLICK_UPGRADE
    }

    /// <summary>
    /// Progress value that selects the card level-up tutorial; values 0 and 1 select the first and
    /// second battle tutorials.
    /// </summary>
    private const int CardLevelUpTutorial = 100;

    private static TutorialManager instance = null;
    /// <summary>
    /// The instance is created on first access, without any locking.
    /// </summary>
    public static TutorialManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TutorialManager();
            }
            return instance;
        }
    }


    public TutorialManager.TutorialType mb_eCurrentTutorial;
    /// <summary>
    /// Cast directly to the step enum of the current tutorial, so its meaning depends on
    /// mb_eCurrentTutorial.
    /// </summary>
    public int mb_iStep;

    public void Init()
    {
        mb_eCurrentTutorial = TutorialType.TT_NONE;
        mb_iStep = 0;
    }

    /// <summary>
    /// An unknown progress value leaves the current type as it was but still resets the step, so
    /// progress 2 while TT_FIRST is active restarts the first tutorial from its welcome step.
    /// </summary>
    public void RegisterTutorial(int iTutorialProgress)
    {
        mb_iStep = 0;

        switch (iTutorialProgress)
        {
            case 0:
                mb_eCurrentTutorial = TutorialType.TT_FIRST;
                break;

            case 1:
                mb_eCurrentTutorial = TutorialType.TT_SECOND;
                break;

            case CardLevelUpTutorial:
                mb_eCurrentTutorial = TutorialType.TT_CARD_LEVEL_UP;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Starts only when the card tutorial is not already active and the world is in the main city.
    /// Step 0 runs immediately, leaving mb_iStep at 1.
    /// </summary>
    public void StartCardLevelUpTutorial()
    {
        if (mb_eCurrentTutorial!= TutorialType.TT_CARD_LEVEL_UP && 
            WorldManager.Instance.CurrentMainCity())
        {
            RegisterTutorial(CardLevelUpTutorial);
            UpdateTutorial();
        }
    }

    /// <summary>
    /// The step counter is not reset here; the next RegisterTutorial resets it.
    /// </summary>
    public void FinishTutorial()
    {
        mb_eCurrentTutorial = TutorialType.TT_NONE;
    }

    public void UpdateTutorial()
    {
        switch (mb_eCurrentTutorial)
        {
            case TutorialType.TT_FIRST:
                UpdateFirstTutorial();
                break;

            case TutorialType.TT_SECOND:
                UpdateSecondTutorial();
                break;

            case TutorialType.TT_CARD_LEVEL_UP:
                UpdateCardLevelUpTutorial();
                break;

            default:
                break;
        }
    }

    private void UpdateFirstTutorial()
    {
        // Each call performs one step: after the seventh call mb_iStep is 7, past FTS_ENEMY_ROUND,
        // so later calls only keep incrementing it.
        FirstTutorialStep step = (FirstTutorialStep)mb_iStep;
        switch (step)
        {
            case FirstTutorialStep.FTS_SHOW_WELCOME:
                GUIBattleManager.Instance.Hide();
                GUITutorialManager.Instance.ShowFirstTutorial();
                TrainingManager.Instance.PauseGenerate(true);
                break; 

            case FirstTutorialStep.FTS_SHOW_AREA:
                GUITutorialManager.Instance.ShowAttackAreaTutorial();
                break;

            case FirstTutorialStep.FTS_SHOW_DRAG_0:
                GUIBattleManager.Instance.ShowFight();
                GUITutorialManager.Instance.AttackTutorial.Play(0, 4.5f);
                break;

            case FirstTutorialStep.FTS_HIDE_DRAG_0:
                GUITutorialManager.Instance.AttackTutorial.Hide();
                break;

            case FirstTutorialStep.FTS_SHOW_DRAG_1:
                GUITutorialManager.Instance.AttackTutorial.Play(1);
                break;

            case FirstTutorialStep.FTS_HIDE_DRAG_1:
                GUITutorialManager.Instance.AttackTutorial.Hide();
                break;

            case FirstTutorialStep.FTS_ENEMY_ROUND:
                // Generation is unpaused only around a single GenerateTrainingFrame call, so it
                // stays paused between steps.
                TrainingManager.Instance.PauseGenerate(false);
                TrainingManager.Instance.GenerateTrainingFrame();
                TrainingManager.Instance.PauseGenerate(true);
                GUIBattleManager.Instance.BattleChat.SetWord(LangLocalize.Get("干得不错"));
                break;

            default:
                break;
        }
        mb_iStep++;
    }

    private void UpdateSecondTutorial()
    {
        SecondTutorialStep step = (SecondTutorialStep)mb_iStep;
        switch (step)
        {
            case SecondTutorialStep.STS_SHOW_QUICK_TIP:
                GUITutorialManager.Instance.ShowQuickTipTutorial();
                TrainingManager.Instance.PauseGenerate(true);
                break;

            case SecondTutorialStep.STS_ENEMY_ROUND:
                TrainingManager.Instance.PauseGenerate(false);
                TrainingManager.Instance.GenerateTrainingFrame();
                TrainingManager.Instance.PauseGenerate(true);
                break;

            default:
                break;
        }
        mb_iStep++;
    }

    private void UpdateCardLevelUpTutorial()
    {
        CardLevelUpStep step = (CardLevelUpStep)mb_iStep;
        switch (step)
        {
            case CardLevelUpStep.CLUS_CLICK_BOTTOM:
                GUIMainCityManager.Instance.Show();
                GUITutorialManager.Instance.CardLevelUpTutorial.ShowBottomHint();
                break;

            case CardLevelUpStep.CLUS_CLICK_CARD:
                break;

            case CardLevelUpStep.CLUS_CLICK_UPGRADE:
                break;
                

            default:
                break;
        }
        mb_iStep++;
    }
}
