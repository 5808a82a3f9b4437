/*
 * Shows an item tooltip with a localized name, description and count. It shifts its main panel
 * away from the screen edge nearest the tip, so the text stays on screen.
 */
using UnityEngine;

public class GUIStuffTip : GUIBase {
    public UILabel mb_vName;
    public UILabel mb_vQuantity;
    public UILabel mb_vDesc;
    public Transform mb_vMainPanel;
    private float fOffsetX;
    private float fOffsetY;

    public GUIStuffTip() {

    }

    public void ShowTip(string vName, string vDesc, int iCount, Color vColor) {
        Show();

        mb_vName.text = LangLocalize.Get(vName);
        mb_vName.color = vColor;
        mb_vDesc.text = LangLocalize.Get(vDesc);
        // A count of zero shows no quantity; 3 shows " x 3".
        mb_vQuantity.text = iCount == 0 ? string.Empty : " x " + iCount.ToString();
    }

    public override void Show() {
        base.Show();

        // A tip right of x 0.2 puts the panel 250 units to its left; otherwise the panel goes 250
        // to the right.
        if (transform.position.x > 0.2f) {
            fOffsetX = -250;
        } else {
            fOffsetX = 250;
        }

        // Beyond ±0.2 on y, the panel moves one description height toward the centre. Between
        // those values it stays level. For example, y 0.5 gives -mb_vDesc.height.
        if (transform.position.y > 0.2f) {
            fOffsetY = -mb_vDesc.height;
        } else if (transform.position.y < -0.2f) {
            fOffsetY = mb_vDesc.height;
        } else {
            fOffsetY = 0;
        }
        mb_vMainPanel.localPosition = new Vector3(fOffsetX, fOffsetY, 0);
    }

    public void OnClickHide() {
        Hide();
    }
}
