/*
 * Shows up to four stacked warning lines, newest on top, each coloured with NGUI markup by warning
 * type. SetWarningLine pushes the text and its timestamp down the stack, splitting long text into
 * 50-character lines. Update works out each line's age from its own timestamp: the line is fully
 * shown for 1.5 seconds, partly fades, and is hidden at 3 seconds. The whole panel hides once the
 * newest line is more than 3.2 seconds old.
 */
using UnityEngine;

public class GUIWarning : GUIBase {
    private const float fLifeTime = 1.5f;
    private const float fTimeOut = 3f;
    public UILabel mb_vLabel1;
    public UILabel mb_vLabel2;
    public UILabel mb_vLabel3;
    public UILabel mb_vLabel4;
    private float time1;
    private float time2;
    private float time3;
    private float time4;
    private static int iGUIID;
    private GUIHelper.WaringType mb_eType;

    private string prefix_red = "[ff3600]";
    private string prefix_green = "[1cffb7]";
    private string prefix_yellow = "[f8fa4a]";
    private string endfix = "[-]";

    private void Awake() {
        // Starting every timestamp 5.2 seconds in the past makes all lines count as expired, so
        // the first Update hides the panel until a warning arrives.
        float currentTime = ToolKitBaseTimeManager.Instance.GetSystemTime() - 5.2f;
        time1 = currentTime;
        time2 = currentTime;
        time3 = currentTime;
        time4 = currentTime;
    }

    // 显示
    protected void _updateLabel(float passTime, UILabel mb_vLine) {
        if (passTime < 0) {
            mb_vLine.gameObject.SetActive(false);
        } else if (passTime < fLifeTime && passTime >= 0) {
            mb_vLine.gameObject.SetActive(true);
            mb_vLine.alpha = 1f;
        } else if (passTime >= fLifeTime && passTime < fTimeOut) {
            // Alpha drops by 0.5 per second after 1.5 seconds. For example, at 2.5 seconds it is
            // 0.5, and at 3 seconds the line is hidden while still at 0.25.
            mb_vLine.alpha = 1f - (passTime - fLifeTime) / 2f;
        } else {
            mb_vLine.gameObject.SetActive(false);
        }
    }

    private void Update() {
        float currentTime = ToolKitBaseTimeManager.Instance.GetSystemTime();
        // Only the newest line's age decides whether the panel stays; the older lines just follow
        // their own ages.
        if (currentTime - time1 < fTimeOut + 0.2f && currentTime - time1 > -0.2f) {
            _updateLabel(currentTime - time1, mb_vLabel1);
            _updateLabel(currentTime - time2, mb_vLabel2);
            _updateLabel(currentTime - time3, mb_vLabel3);
            _updateLabel(currentTime - time4, mb_vLabel4);
        } else {
            Hide();
        }
    }

    public void SetWarningLine(string str, GUIHelper.WaringType eType) {
        mb_eType = eType;
        float currentTime = ToolKitBaseTimeManager.Instance.GetSystemTime();
        // A warning arriving within 0.9 seconds (1.5 × 0.6) of the previous one is dropped, not
        // queued.
        if (currentTime - time1 < fLifeTime * 0.6f) {
            return;
        }
        string fullStr = LangLocalize.Get(str);
        // Every chunk gets the same timestamp. A 120-character text becomes lines of 50, 50 and
        // 20, with the last chunk on top. Anything past four lines pushes the earlier chunks out.
        while (fullStr.Length > 50) {
            _setWarningLine(fullStr.Substring(0, 50));
            _setTime(currentTime);
            fullStr = fullStr.Substring(50);
        }
        _setWarningLine(fullStr);
        _setTime(currentTime);
    }

    private void _setWarningLine(string str) {
        mb_vLabel4.text = mb_vLabel3.text;
        mb_vLabel3.text = mb_vLabel2.text;
        mb_vLabel2.text = mb_vLabel1.text;
        // A type not listed leaves the top label with its previous text, which was also just
        // copied to the second label.
        switch (mb_eType) {
            case GUIHelper.WaringType.WT_SERVER:
            case GUIHelper.WaringType.WT_CLIENT:
                mb_vLabel1.text = prefix_yellow+str+endfix;
                break;
            case GUIHelper.WaringType.WT_SUCCESS:
                mb_vLabel1.text = prefix_green+str+endfix;
                break;
            case GUIHelper.WaringType.WT_WARN:
                mb_vLabel1.text = prefix_red+str+endfix;
                break;
        }
    }

    private void _setTime(float fCurrentTime) {
        // The timestamps shift in step with the texts, so each label's age follows its own text.
        time4 = time3;
        time3 = time2;
        time2 = time1;
        time1 = fCurrentTime;
    }
}
