/*
 * Shows a quick-chat bubble, either a face or a line of text, near the character that NPCManager
 * finds by char type 10003 on the chosen side. SetFace and SetWord fill in the content, show the
 * panel and call PlayAniamtion. PlayAniamtion turns that character's world position into GUI
 * coordinates and replays the alpha, position and end tweens from there. OnAnimationFinish hides
 * the panel again.
 */
using UnityEngine;
using System.Collections.Generic;

//战斗系统

//战斗快捷聊天
public class GUIBattleChat : GUIBase
{
    public TweenAlpha mb_vAlpha = null;

    public TweenPosition mb_vPosition = null;

    public TweenAlpha mb_vEndAlpha = null;

    public TweenScale mb_vEndScale = null;

    public GameObject mb_vFace;

    public UILabel mb_vWord;

    public UISprite mb_vBgFace;

    public UISprite mb_vBgWord;

    public List<Transform> mb_vFaceList;
    private string mb_vAudioName;

    public override void Show()
    {
        base.Show();
    }

    //播放接口
    public void SetFace(string vFaceRes, string vAudioRes, bool bMine)
    {
        //显示表情
        foreach(var vItem in mb_vFaceList)
        {
            // Only the face whose transform name equals vFaceRes stays active. With no match every
            // face is hidden, but the bubble still shows.
            if (vItem.name == vFaceRes)
            {
                vItem.gameObject.SetActive(true);
            }
            else
            {
                vItem.gameObject.SetActive(false);
            }
        }
        mb_vAudioName = vAudioRes;
        mb_vFace.SetActive(true);
        mb_vWord.gameObject.SetActive(false);
        Show();
        PlayAniamtion(bMine);

        //播放快捷键的表情对应语音
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, mb_vAudioName);
    }
    
    //播放接口
    public void SetWord(string vWord, bool bMine = false)
    {
        // The text is localized here, so callers pass the untranslated key or word.
        mb_vWord.text = LangLocalize.Get(vWord);
        mb_vWord.gameObject.SetActive(true);
        mb_vFace.gameObject.SetActive(false);
        SetReverse(mb_vBgWord, bMine);
        Show();
        PlayAniamtion(bMine);
        
    }

    /// <summary>
    /// Own messages flip the word background 180° about x and sit 5 units up. The opponent's
    /// messages also turn 180° about z and sit 5 units down.
    /// </summary>
    private void SetReverse(UISprite vSprite, bool bMine)
    {
        if (bMine)
        {
            vSprite.gameObject.transform.localPosition = new Vector3(0f, 5f, 0f);
            vSprite.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(180f, 0f, 0f));
        }
        else
        {
            vSprite.gameObject.transform.localPosition = new Vector3(0f, -5f, 0f);
            vSprite.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(180f, 0f, 180f));
        }
    }

    public void PlayAniamtion(bool bMine)
    {
        ActiveObjectBase vActor;
        if (bMine)//播放自己的功能
        {
            vActor = NPCManager.Instance.FindByCharType(10003, BattleManager.Instance.LogicSide);
        }
        else
        {
            vActor = NPCManager.Instance.FindByCharType(10003, BattleManager.Instance.EnemyLogicSide);
            
        }
        // If no such character is found, the tweens are not restarted, so the shown bubble gets no
        // float-in.
        if (vActor != null)
        {
            Vector3 vPosition = new Vector3();
            ShadingHelper.TransWorldPosToScreenPos(vActor.Position.ToVector3(), out vPosition);
            // Dividing by the GUI scale turns screen pixels into the UI's local units.
            vPosition /= GUIManager.Instance.Scale;
            if (bMine)
            {
                // The own bubble starts 50 up and right of the character and drifts 170 left and
                // 100 down. The opponent's bubble starts 50 to the left and drifts 170 right and
                // 100 up.
                mb_vPosition.from = new Vector3(vPosition.x + 50f, vPosition.y + 50f, 0f);
                mb_vPosition.to = new Vector3(vPosition.x - 120f, vPosition.y - 50f, 0f);
            }
            else
            {
                mb_vPosition.from = new Vector3(vPosition.x - 50f, vPosition.y, 0f);
                mb_vPosition.to = new Vector3(vPosition.x + 120f, vPosition.y + 100f, 0f);
            }
            mb_vAlpha.ResetToBeginning();
            mb_vAlpha.PlayForward();
            mb_vPosition.ResetToBeginning();
            mb_vPosition.PlayForward();
            mb_vEndAlpha.ResetToBeginning();
            mb_vEndAlpha.PlayForward();
            mb_vEndScale.ResetToBeginning();
            mb_vEndScale.PlayForward();
        }
    }

    //完成回调
    public void OnAnimationFinish()
    {
        Hide();
    }
} 
