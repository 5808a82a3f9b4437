/*
 * Collects log output and debug drawing for a Unity scene object found by name. When logging is
 * enabled, messages go to GUICommonManager and a timestamped log file. Otherwise, errors caught
 * through Unity's log callback are queued in three parallel lists, and OnUpdate posts them one per
 * frame to a report URL; launch, update, login-scene and character-creation reports go to the same
 * URL. The drawing helpers build flat meshes for circle, fan and rectangle shapes and keep them in
 * a timed list that OnUpdate prunes. Init must run before HandleLog or OnUpdate, since it creates
 * the report queues.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

public class ToolKitBaseDebugManager : MonoBehaviour
{
    #region Static 
    /// <summary>
    /// Static and false until EnableLog is set. It decides whether messages go to the file and GUI,
    /// or are queued for remote reporting.
    /// </summary>
    private static bool mb_bLogEnable = false;  // 捕获和打印log
	private static ToolKitBaseDebugManager instance;
    public bool EnableLog
    {
		set
		{
			ToolKitBaseDebugManager.mb_bLogEnable = value;
		}
    }

	public bool mb_bDebugSkillShape = false;
	public bool mb_bAutoDeleteDebugShape = false;
	public float mb_fAutoDeleteDebugShapeTime;
	public Material mb_vDebugMaterial;

	/// <summary>
	/// Resolved lazily by looking up a scene object named ToolKitBaseDebugManager. That object must
	/// exist and carry this component on first access.
	/// </summary>
	public static ToolKitBaseDebugManager Instance
	{
		get 
		{
			if (instance == null)
			{
				GameObject vMangerObject = GameObject.Find("ToolKitBaseDebugManager");
				instance = vMangerObject.GetComponent<ToolKitBaseDebugManager>();
			}
			return instance;
		}
	}
    #endregion

    #region Remote Collection
    /// <summary>
    /// True while postReport has a request in flight. OnUpdate starts a queued report only when
    /// this is false.
    /// </summary>
    private static bool mb_bSendingReport = false;

    public enum PostReportType
    {
        PRT_ExceptionLog	= 0,        // 异常log                            BEGIN:0 END:0
        PRT_LaunchStart		= 1,        // 发送开始                           BEGIN:0 END:1
        PRT_UpdateSuccess	= 2,        // 更新检查成功                       BEGIN:0 END:1
        PRT_LoginScene		= 3,        // 进入LoginScene                     BEGIN:0 END:1
        PRT_CreateChar		= 4         // 创建角色                           BEGIN:0 END:1
    }

    /// <summary>
    /// Filled from GameSetting on the first postReport call that finds it null or empty.
    /// </summary>
    private static string mb_vReportURL = null;
    private static byte[] mb_vIDFA;
    /// <summary>
    /// Separator placed between fields of a launch report, for example
    /// OS&amp;|&amp;model&amp;|&amp;mac&amp;|&amp;android&amp;|&amp;version&amp;|&amp;wifi.
    /// </summary>
    private static string mb_vSeperator = "&|&";
    #endregion
    #region Debug
    public class DebugShape
	{
		public float _fStartDebugTime;
		public GameObject _kMeshObject;
	}
	protected List<DebugShape> mb_vDebugShapeList;
	public GameObject mb_vDebugPlayer;
    
    /// <summary>
    /// mb_vLog, mb_vStack and mb_vPostType are parallel queues. Entry i in each belongs to one
    /// report, so they must always be added to and removed from together.
    /// </summary>
    private static List<string> mb_vLog;
    private static List<string> mb_vStack;
    private static List<PostReportType> mb_vPostType;

    public static void Log(object message)
    {
        if (mb_bLogEnable)
        {
            // The message is converted to a string, so any argument can be logged when logging is
            // enabled.
            GUICommonManager.Instance.AddLog(Convert.ToString(message));
            WriteLog(Convert.ToString(message));
            return;
        }
    }

    /// <summary>
    /// When logging is disabled, falls back to Unity's Debug.Log rather than a warning.
    /// </summary>
    public static void LogWarning(object message)
    {
        if (mb_bLogEnable)
        {
            GUICommonManager.Instance.AddLog("[f0e000]" + Convert.ToString(message) + "[-]");
            WriteLog(Convert.ToString(message));
        }
        else
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Always goes to Unity. Once Init has registered HandleLog, it also reaches the file, GUI or
    /// report queue as an Error.
    /// </summary>
    public static void LogError(object message)
    {
		UnityEngine.Debug.LogError(message);
    }
    #endregion
    #region Improve
    public void Init()
	{
        // From here on, every Unity log message passes through HandleLog.
        Application.RegisterLogCallback(new UnityEngine.Application.LogCallback(HandleLog));
        mb_vLog = new List<string>();
        mb_vStack = new List<string>();
        mb_vPostType = new List<PostReportType>();
        // The device identifier is encoded once as UTF-8 and sent as the IDFA field of every
        // report.
        mb_vIDFA = System.Text.Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier);
    }

    /// <summary>
    /// Handles only Exception, Error and Assert. With logging enabled, both the message and the
    /// stack trace are written to the file and GUI, and the GUI log is shown.
    /// </summary>
    public static void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Exception || type == LogType.Error || type == LogType.Assert)
        {
            if (mb_bLogEnable)
            {
                WriteLog(logString);
                WriteLog(stackTrace);
                GUICommonManager.Instance.AddLog("[f02334]" + logString + "[-]");
                GUICommonManager.Instance.AddLog("[f02334]" + stackTrace + "[-]");
                GUICommonManager.Instance.ShowLog();
            }
            else
            {
                // Skips a message already waiting in the queue. After it is sent and dequeued, the
                // same message can be queued again.
                for (int i = 0, imax = mb_vLog.Count; i < imax; ++i)
                {
                    if (logString == mb_vLog[i]) return;
                }
                mb_vLog.Add(logString);
                mb_vStack.Add(stackTrace);
                mb_vPostType.Add(ToolKitBaseDebugManager.PostReportType.PRT_ExceptionLog);
            }
        }
    }

    /// <summary>
    /// A coroutine that posts one report as four binary form fields. If the URL is not yet known,
    /// it loads the URL and re-queues the report instead of sending it. An empty URL from
    /// GameSetting therefore keeps the report cycling through the queue.
    /// </summary>
    public IEnumerator postReport(string logString, string stackTrace, PostReportType eType)
    {
        if (mb_vReportURL == null || mb_vReportURL == string.Empty)
        {
            mb_vReportURL = GameSetting.Instance.ReportURL;
            mb_vLog.Add(logString);
            mb_vStack.Add(stackTrace);
            mb_vPostType.Add(eType);
            yield break;
        }

        mb_bSendingReport = true;

        WWWForm vForm = new WWWForm();
        // The enum is sent as a 4-byte Int32 in the platform's byte order, for example 2 for
        // PRT_UpdateSuccess.
        vForm.AddBinaryData("TYPE", BitConverter.GetBytes((Int32)eType));
        vForm.AddBinaryData("IDFA", mb_vIDFA);
        vForm.AddBinaryData("LOG", Encoding.UTF8.GetBytes(logString));
        vForm.AddBinaryData("STACK", Encoding.UTF8.GetBytes(stackTrace));

        WWW www = new WWW(mb_vReportURL, vForm);
        // Yielding the WWW waits until the request finishes. The extra frame afterwards delays
        // clearing the flag, so OnUpdate cannot start the next report in the same frame.
        yield return www;
        yield return null;
        mb_bSendingReport = false;
    }

    public IEnumerator ReportLaunch()
    {
        string vInfo = SystemInfo.operatingSystem;
        vInfo += mb_vSeperator + SystemInfo.deviceModel;
        vInfo += mb_vSeperator + ToolKitBaseHelper.GetMacAddress();
        vInfo += mb_vSeperator + "android";
        vInfo += mb_vSeperator + GameSetting.Instance.GameVersionObj.VersionString;
        if( Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ) 
        {
            vInfo += mb_vSeperator + "wifi";
        } 
        else 
        {
            vInfo += mb_vSeperator + "nowifi";
        }
        // Passes the separator as the log text and the joined device info as the stack field, so
        // the info arrives in STACK.
        yield return StartCoroutine(postReport(mb_vSeperator, vInfo, ToolKitBaseDebugManager.PostReportType.PRT_LaunchStart));
    }

    public IEnumerator ReportUpdateSuccess(float fUseTime)
    {
        string vNetwork;
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            vNetwork = "wifi";
        }
        else
        {
            vNetwork = "nowifi";
        }
        // Send time is rounded up to whole seconds, for example 3.2 becomes "3".
        yield return StartCoroutine(postReport(Mathf.CeilToInt(fUseTime).ToString(), vNetwork, 
                                               ToolKitBaseDebugManager.PostReportType.PRT_UpdateSuccess));
    }

    /// <summary>
    /// Started directly rather than queued, so it does not wait for mb_bSendingReport to clear.
    /// </summary>
    public void ReportEnterLoginScene()
    {
        StartCoroutine(postReport(Mathf.CeilToInt(ToolKitBaseTimeManager.Instance.GetProcessTimeFloat()).ToString(),
                                  SystemInfo.deviceModel, 
                                  ToolKitBaseDebugManager.PostReportType.PRT_LoginScene));
    }

    public void ReportCreateChar()
    {
        StartCoroutine(postReport(Mathf.CeilToInt(ToolKitBaseTimeManager.Instance.GetProcessTimeFloat()).ToString(), 
                                  SystemInfo.deviceModel, 
                                  ToolKitBaseDebugManager.PostReportType.PRT_CreateChar));
    }

    public void OnUpdate()
	{
		float fCurTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
		// Removes at most one expired shape per call. The break is required because removing from
		// the list ends the foreach enumerator.
		if (mb_bAutoDeleteDebugShape)
		{
			foreach (DebugShape Shape in mb_vDebugShapeList)
			{
				if (fCurTime > Shape._fStartDebugTime + mb_fAutoDeleteDebugShapeTime)
				{
					UnityEngine.Object.DestroyImmediate(Shape._kMeshObject);
					mb_vDebugShapeList.Remove(Shape);
					break;
				}
			}
		}

        // Sends the head of the queue. StartCoroutine runs postReport up to its first yield, so
        // when the URL is unknown, the head is appended to the tail before RemoveAt(0) drops the
        // original; the net effect moves it to the back.
        if (!mb_bSendingReport && mb_vLog.Count > 0)
        {
            StartCoroutine(postReport(mb_vLog[0], mb_vStack[0], mb_vPostType[0]));
            mb_vLog.RemoveAt(0);
            mb_vStack.RemoveAt(0);
            mb_vPostType.RemoveAt(0);
        }
	}
    #endregion

    #region Tools
    
    public void DrawDebugShape_Cirle(ToolKitShapeCircle vShape)
	{
		if (!mb_bDebugSkillShape)
			return;

		DebugShape vDebugShape = new DebugShape();
		vDebugShape._fStartDebugTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
		vDebugShape._kMeshObject = CreateShape_Circle(vShape);

		vDebugShape._kMeshObject.transform.localPosition = vShape.vCenter.ToVector3();
		// Assigning parent after localPosition keeps the world position, so the shape's center
		// stays at the given coordinates whatever this object's transform is.
		vDebugShape._kMeshObject.transform.parent = transform;

		mb_vDebugShapeList.Add(vDebugShape);
	}

	public void DrawDebugShape_Fan(ToolKitShapeFan vShape)
	{
		if (!mb_bDebugSkillShape)
			return;

		DebugShape vDebugShape = new DebugShape();
		vDebugShape._fStartDebugTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
		vDebugShape._kMeshObject = CreateShape_Fan(vShape);

		vDebugShape._kMeshObject.transform.localPosition = vShape.vCenter.ToVector3();
		
		// Vector3.Angle is unsigned (0 to 180), so the sign is taken from the axis's x: negative x
		// rotates the mesh counter-clockwise about up.
		float fAngle = Vector3.Angle(vShape.vAxis.ToVector3(), Vector3.forward);
		
		if (vShape.vAxis.x < Fix64.Zero) 
			fAngle = -fAngle;
		vDebugShape._kMeshObject.transform.localRotation = Quaternion.AngleAxis(fAngle, Vector3.up);
		
		
		
		vDebugShape._kMeshObject.transform.parent = transform;
		
		mb_vDebugShapeList.Add(vDebugShape);
	}
	
	public void DrawDebugShape_Rect(ToolKitShapeRect vShape)
	{
		if (!mb_bDebugSkillShape)
			return;
		
		DebugShape vDebugShape = new DebugShape();
		vDebugShape._fStartDebugTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
		vDebugShape._kMeshObject = CreateShape_Rect(vShape);
		
		// The rectangle mesh grows forward from its origin, so vBase is its near edge, not its
		// center.
		vDebugShape._kMeshObject.transform.localPosition = vShape.vBase.ToVector3();
		
		float fAngle = Vector3.Angle(vShape.vAxis.ToVector3(), Vector3.forward);
		
		if (vShape.vAxis.x < Fix64.Zero) 
			fAngle = -fAngle;
		vDebugShape._kMeshObject.transform.localRotation = Quaternion.AngleAxis(fAngle, Vector3.up);
		
		
		
		vDebugShape._kMeshObject.transform.parent = transform;
		
		mb_vDebugShapeList.Add(vDebugShape);
	}
		
	/// <summary>
	/// Builds a 12-segment disc in the XZ plane. Vertex 0 is the center, and vertices 1 to 12 lie
	/// on the rim at 30-degree steps.
	/// </summary>
	public GameObject CreateShape_Circle(ToolKitShapeCircle vCircle)
	{
		GameObject vCircleObject = new GameObject();
		MeshFilter vCircleMeshFilter 	= vCircleObject.AddComponent<MeshFilter>();
		MeshRenderer vCircleMeshRender 	= vCircleObject.AddComponent<MeshRenderer>();
		Mesh vCircleMesh = new Mesh();
		
		vCircleMesh.Clear();
		
		int vNumber				= 12;
		int vNumberPlus1        = vNumber + 1;
		float vRadius           = (float)vCircle.fRadius;
		// Six indices per segment: two index triples over the same center and rim pair, passed
		// through ShadingHelper before use.
		int[] indexs            = new int[vNumber * 6];
		Vector3[] DrawVertices	= new Vector3[vNumberPlus1];
		Color32[] DrawColor		= new Color32[vNumberPlus1];
		Vector2[] DrawUV		= new Vector2[vNumberPlus1];

		float vAngle    = 2 * Mathf.PI / vNumber;
		DrawVertices[0] = new Vector3(0, 0, 0);
		for ( int i = 1; i < vNumberPlus1; ++i )
		{
			float c  = Mathf.Sin(vAngle * i);
			float v = Mathf.Cos(vAngle * i);
			float fx = vRadius * v;
			float fy = 0;
			float fz = vRadius * c;

			DrawVertices[i] = new Vector3(fx, fy, fz);
			DrawColor[i] = new Color32(255, 255, 255, 255);
		}
		
		for(int i = 0,imax = vNumber; i < imax; ++i)
		{
			int ia=i+1; int ib=i+2; 
			// The last segment wraps to rim vertex 1. For i = 11, ia = 12 and ib = 13 becomes 1.
			if(ib==vNumberPlus1) ib=1;
			
			indexs[i * 6 + 0]=0;  indexs[i * 6 + 1]=ib; indexs[i * 6 + 2]=ia;
            indexs[i * 6 + 3] = ib; indexs[i * 6 + 4] = ia; indexs[i * 6 + 5] = 0;
        }
		
		vCircleMesh.vertices	= DrawVertices;
		vCircleMesh.colors32	= DrawColor;
		vCircleMesh.uv			= DrawUV;

        // 实际拼3个三角形，要重复3次，比较费，必须要做转换！
        int[] vTriangleList = ShadingHelper.ConvertIndiceListToTriangleList(indexs);
        vCircleMesh.SetTriangles(vTriangleList, 0);

        vCircleMesh.RecalculateBounds();
		vCircleMeshFilter.sharedMesh = vCircleMesh;
		vCircleMeshRender.sharedMaterial = mb_vDebugMaterial;
		return vCircleObject;
	}
	
	/// <summary>
	/// Builds a 12-segment fan centered on +Z, spanning fAngle degrees across 13 rim vertices, with
	/// vertex 0 at the center.
	/// </summary>
	public GameObject CreateShape_Fan(ToolKitShapeFan vFan)
	{
		GameObject vFanObject 			= new GameObject();
		MeshFilter vFanMeshFilter 		= vFanObject.AddComponent<MeshFilter>();
		MeshRenderer vFanMeshRender 	= vFanObject.AddComponent<MeshRenderer>();
		Mesh vFanMesh = new Mesh();

		vFanMesh.Clear();

		int vNumber				= 12;
		int vNumberPlus2        = vNumber + 2;
		float vRadius           = (float)vFan.fRadius;
		int[] indexs            = new int[vNumber * 3];
		Vector3[] DrawVertices	= new Vector3[vNumberPlus2];
		Color32[] DrawColor		= new Color32[vNumberPlus2];
		Vector2[] DrawUV		= new Vector2[vNumberPlus2];

		// fAngle is in degrees. For 90, each step is 90/360*2π/12, which is 7.5 degrees.
		float vAngle    = (float)vFan.fAngle / 360 * Mathf.PI * 2 / vNumber;
		DrawVertices[0] = new Vector3(0, 0, 0);
		for ( int i = 1; i < vNumberPlus2; ++i )
		{
			// The offset runs from -6 to +6 steps, so the fan is symmetric about +Z. With 90
			// degrees it spans -45 to +45.
			float c  = Mathf.Sin(vAngle * (i - 1 - vNumber / 2));
			float v = Mathf.Cos(vAngle * (i - 1 - vNumber / 2));
			float fx = vRadius * c;
			float fy = 0;
			float fz = vRadius * v;
			
			DrawVertices[i] = new Vector3(fx, fy, fz);
			DrawColor[i] = new Color32(255, 255, 255, 255);
		}
		
		for(int i = 0,imax = vNumber; i < imax; ++i)
		{
			int ia=i+1; 
            int ib=i+2; 

            indexs[i * 3 + 0]=0;  indexs[i * 3 + 1]=ia; indexs[i * 3 + 2]=ib;
        }
		
		vFanMesh.vertices	= DrawVertices;
		vFanMesh.colors32	= DrawColor;
		vFanMesh.uv			= DrawUV;
		vFanMesh.SetTriangles(indexs, 0);
        vFanMesh.RecalculateBounds();
        vFanMeshFilter.sharedMesh = vFanMesh;
		vFanMeshRender.sharedMaterial = mb_vDebugMaterial;
		return vFanObject;
	}
	
	/// <summary>
	/// Two triangles over four corners. Width runs from -fHalfWidth to +fHalfWidth, and length runs
	/// from 0 to 2·fHalfLength along +Z.
	/// </summary>
	public GameObject CreateShape_Rect(ToolKitShapeRect vRect)
	{
		GameObject vRectObject 			= new GameObject();
		MeshFilter vRectMeshFilter 		= vRectObject.AddComponent<MeshFilter>();
		MeshRenderer vRectMeshRender 	= vRectObject.AddComponent<MeshRenderer>();
		Mesh vRectMesh = new Mesh();
		
		vRectMesh.Clear();

		int vIndexNumber		= 4;
		int[] indexs            = new int[6];
		Vector3[] DrawVertices	= new Vector3[vIndexNumber];
		Color32[] DrawColor		= new Color32[vIndexNumber];
		Vector2[] DrawUV		= new Vector2[vIndexNumber];
		
		DrawVertices[0] = new Vector3(-(float)vRect.fHalfWidth, 0,                 0);
		DrawVertices[1] = new Vector3(-(float)vRect.fHalfWidth, 0,                 (float)vRect.fHalfLength * 2);
		DrawVertices[2] = new Vector3( (float)vRect.fHalfWidth, 0,                 (float)vRect.fHalfLength * 2);
		DrawVertices[3] = new Vector3( (float)vRect.fHalfWidth, 0,                 0);
		
		indexs[0] = 0;
		indexs[1] = 1;
		indexs[2] = 2;
		indexs[3] = 0;
		indexs[4] = 2;
		indexs[5] = 3;

		vRectMesh.vertices	= DrawVertices;
		vRectMesh.colors32	= DrawColor;
		vRectMesh.uv		= DrawUV;
		vRectMesh.SetTriangles(indexs, 0);
		vRectMesh.RecalculateBounds();
		vRectMeshFilter.sharedMesh = vRectMesh;
		vRectMeshRender.sharedMaterial = mb_vDebugMaterial;
		return vRectObject;
	}
    #endregion
    #region Write log
    /// <summary>
    /// Shared by all WriteLog calls, opened in append mode on first use.
    /// </summary>
    static StreamWriter wf = null;
    /// <summary>
    /// Appends one line to log.txt in persistentDataPath, opened on first use. A failure to write
    /// is dropped, so logging never throws.
    /// </summary>
    private static void WriteLog(string content)
    {
        try
        {
            if (wf == null)
            {
                wf = new StreamWriter(Path.Combine(Application.persistentDataPath, "log.txt"), true, Encoding.UTF8);
                wf.AutoFlush = true;
            }
            // Each line is prefixed with the local time, for example 2000-01-31 13:05:09 followed
            // by a space and the message.
            wf.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + content);
        }
        catch (Exception)
        {
        }
    }
    #endregion
}
