/*
 * Plays a pop-in for a widget. Awake sets the required TweenScale to shrink from 1.15 to 1 and the
 * TweenAlpha to fade from 0 to 1, both over 0.18 seconds. OnEnable restarts both each time the
 * object is enabled. InitTween must run before PlayTween, which uses the cached references.
 */
using UnityEngine;

/// <summary>
/// 处理弹出框的缩放和动画
/// </summary>
[AddComponentMenu("NordaRel/GUITweenScaleAndAlpha")]
[RequireComponent(typeof(UIWidget))]
[RequireComponent(typeof(TweenScale))]
[RequireComponent(typeof(TweenAlpha))]
public class GUITweenScaleAndAlpha : MonoBehaviour 
{
    [HideInInspector]
    public TweenScale mb_vScale;
    [HideInInspector]
    public TweenAlpha mb_vAlpha;

    private void Awake()
    {
        InitTween();
    }

    private void OnEnable()
    {
        PlayTween();
    }

    public  void InitTween()
    {
        mb_vScale = GetComponent<TweenScale>();
        mb_vScale.from = new Vector3(1.15f, 1.15f, 1.15f);
        mb_vScale.to = new Vector3(1f, 1f, 1f);
        mb_vScale.duration = 0.18f;

        mb_vAlpha = GetComponent<TweenAlpha>();
        mb_vAlpha.from = 0;
        mb_vAlpha.to = 1;
        mb_vAlpha.duration = 0.18f;
    }

    public void PlayTween()
    {
        mb_vScale.ResetToBeginning();
        mb_vScale.PlayForward();
        mb_vAlpha.ResetToBeginning();
        mb_vAlpha.PlayForward();
    }
}
