/*
 * Implements an in-game debug console: submitted text is first checked against a few client-side
 * commands and, if none matches, is sent whole to the game server as a debug command message.
 * Helper methods send batches of server commands, skip the tutorial through a server command, and
 * change rendering quality. CaptureCamera saves the game camera's view as a PNG, and LateUpdate
 * runs it when the capture flag is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class GUIDebugLine : GUIBase {

    public UIInput mb_vDebugLine;
    private Camera mb_vGameCam;
    private Rect mb_vCaptureRect;
    private bool mb_bCapture = false;

    static Dictionary<string,int> m_Test = new Dictionary<string, int>(); 

	// Use this for initialization
	public void Awake () { 
        // Requires an object named GameCamera in the scene; the capture rectangle is fixed to the
        // screen size as it is at Awake time.
        mb_vGameCam     = GameObject.Find("GameCamera").GetComponent<Camera>();
        mb_vCaptureRect.x = 0;
        mb_vCaptureRect.y = 0;
        mb_vCaptureRect.width = Screen.width;
        mb_vCaptureRect.height = Screen.height;
    }

    public void OnSubmit()
    {
        MSG_C2S_DebugCommand vDebugMsg = new MSG_C2S_DebugCommand();
        // Commands handled on the client return true and are not forwarded; anything else,
        // including empty input, goes to the server.
        if (ClientCMD(mb_vDebugLine.value))
        {

        }
        else
        {
            SendDebugCMD(mb_vDebugLine.value);
        }
    }

    private void SendDebugCMD(string vCMD)
    {
        MSG_C2S_DebugCommand vDebugMsg = new MSG_C2S_DebugCommand();

        vDebugMsg.debugCommandList = vCMD;

        ToolKitNWHelper.Instance.SendMessageToGameServer(
           GameServerMessageType.MSG_C2S_DEBUG_COMMANDLINE, vDebugMsg);
    }

    public bool ClientCMD(string vCMD)
    {
        bool bSkip = false;
        // Only the first space-separated word selects the command; Split always returns at least
        // one element, so empty input reaches the switch as an empty string and matches no case.
        string[] aCMD = vCMD.Split(' ');
        if(aCMD.Length > 0)
        {
            switch(aCMD[0])
            {
                case "showfight":
                    // Toggles logging of skill events on the client.
                    SkillEventManager.Instance.mb_bLogSkillEvent = !SkillEventManager.Instance.mb_bLogSkillEvent;
                    bSkip = true;
                    break;

                case "senior":
                    Senior();
                    bSkip = true;
                    break;
                case "quit":
                    ControlCenter.Instance.ExitGame();
                    bSkip = true;
                    break;

            }
        }


        return bSkip;
    }

    public void Senior()
    {
        // Each command is its own message: two cash commands, then one card command for each ID
        // from 102 to 149, 48 in all.
        SendDebugCMD("addcash 1 1000000");
        SendDebugCMD("addcash 2 1000000");

        for(int i=102; i <= 149; ++i)
        {
            SendDebugCMD("addcard " + i + " 1000");
        }
    }

    public void CaptureCamera()
    {
        // The camera renders once into a temporary texture with a 24-bit depth buffer, which is
        // then made active so ReadPixels copies from it rather than from the screen.
        RenderTexture vRenderTexture = new RenderTexture((int)mb_vCaptureRect.width,(int)mb_vCaptureRect.height,24);
        mb_vGameCam.targetTexture = vRenderTexture;
        mb_vGameCam.Render();

        RenderTexture.active = vRenderTexture;
        Texture2D vCaptureTexture = new Texture2D((int)mb_vCaptureRect.width,(int)mb_vCaptureRect.height,TextureFormat.RGB24,false);
        vCaptureTexture.ReadPixels(mb_vCaptureRect,0,0);
        vCaptureTexture.Apply();

        // The camera target and the active render texture are cleared before the temporary texture
        // is destroyed.
        mb_vGameCam.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(vRenderTexture);

        byte[] vBytes = vCaptureTexture.EncodeToPNG();
        // The file name carries a timestamp to the second, so two captures within the same second
        // write the same file.
        string vFileName = Application.dataPath + "/Screenshot" +
            System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
        System.IO.File.WriteAllBytes(vFileName,vBytes);
    }

    public void OnClick()
    {
        ToolKitBaseDebugManager.LogError("test");
        List<int> listIdx = new List<int>();
        int i = listIdx[1];
    }

    public void LateUpdate()
    {
        // Running in LateUpdate captures after the frame's updates; clearing the flag limits each
        // request to one capture.
        if (mb_bCapture)
        {
            CaptureCamera();
            mb_bCapture = false;
        }
    }

    public static void SkipTutorial()
    {
        Protocol.MSG_C2S_DebugCommand vMsg = new Protocol.MSG_C2S_DebugCommand();

        // Sent directly, with no client-side command check.
        vMsg.debugCommandList = "setstep 7";

        ToolKitNWHelper.Instance.SendMessageToGameServer(
            Protocol.GameServerMessageType.MSG_C2S_DEBUG_COMMANDLINE, vMsg);
    }

    private void SetQuality(int iIndex)
    {
        ShadingHelper.ChangeGameQuality(iIndex);
    }

    private void DesQuality()
    {
        QualitySettings.DecreaseLevel();
    }

    private void UpQuality()
    {
        QualitySettings.IncreaseLevel();
    }

}
