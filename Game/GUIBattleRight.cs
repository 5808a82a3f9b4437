/*
 * Shows the two side scores and converts each score label's position into the screen-space target
 * that flying seals aim at.
 */
using UnityEngine;
using Protocol;

public class GUIBattleRight : GUIBase
{
    public UILabel mb_vMine;
    public UILabel mb_vEnemy;

	public override void Show ()
    {
		base.Show ();

        SetScore(0, true);
        SetScore(0, false);
	}

    public void SetScore(int iScore, bool bMine)
    {
        if (bMine)
        {
            mb_vMine.text = iScore.ToString();
        }
        else
        {
            mb_vEnemy.text = iScore.ToString();
        }
    }

    /// <summary>
    /// Adds half the camera's pixel width to the label's local x and divides by the GUI scale,
    /// keeping the local y; e.g. width 1280, local x 500 and scale 2 give (500 + 640) / 2 = 570.
    /// </summary>
    public Vector3 FindTargetPosition(bool bMine)
    {
        float fWidth = Camera.main.pixelWidth;

        if (bMine)
        {
            float fScreenPos = mb_vMine.transform.localPosition.x + fWidth / 2.0f;
            fScreenPos = fScreenPos / GUIManager.Instance.Scale;
            return new Vector3(fScreenPos, mb_vMine.transform.localPosition.y, 0);
        }
        float fEnemyScreenPos = mb_vEnemy.transform.localPosition.x + fWidth / 2.0f;
        fEnemyScreenPos = fEnemyScreenPos / GUIManager.Instance.Scale;
        return new Vector3(fEnemyScreenPos, mb_vEnemy.transform.localPosition.y, 0);
    }
}
