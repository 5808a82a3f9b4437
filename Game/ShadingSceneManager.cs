/*
 * Drives scene-wide shader lighting and a table of dynamic lights bound to character nodes. Each
 * frame, Update publishes the ambient, sun and time globals and the per-group player and NPC
 * lighting values. It then has every registered light update with one shared process timestamp.
 * RegisterDynamicLight pulls a light object from the prefab pool, binds it to a named child
 * transform and stores it under an increasing key. EnableDynamicLight and RemoveDynamicLight later
 * look lights up in that table by the ID they are given.
 */
using UnityEngine;
using System.Collections;

public class ShadingSceneManager : MonoBehaviour
{
    /// <summary>
    /// Returned by RegisterDynamicLight when the attach node or the prefab pool manager is missing.
    /// </summary>
    public const int INVALID_LIGHTID = -1;

    /// <summary>
    /// Holds the last info passed to UpdateSubDirLight; it reaches shaders only through that
    /// method, not through Update.
    /// </summary>
    public ShadingLightInfo mb_SubDirLight;

    //dynamic light related
    public bool mb_bDynamicLightsEnable;
    /// <summary>
    /// Holds a DynamicLightRenderMode value as an int; DynamicRenderMode exposes it statically.
    /// </summary>
    public int mb_eDynamicRenderMode;

    public enum DynamicLightRenderMode
    {
        BUILTIN_MODE = 0, // no highlight
        SMART_MODE, // with high light
    };

    /// <summary>
    /// Next key for the dynamic light table. It only grows, so keys are not reused after removal.
    /// </summary>
    public int mb_iDynamicLightIdx;
    public float mb_fLinearAtten = 1;
    public float mb_fQuadraticAtten = 1;
    /// <summary>
    /// Maps each key to its pooled light GameObject. The table is non-generic, so values are cast
    /// back with as.
    /// </summary>
    public Hashtable mb_vDynamicLightTable = new Hashtable();

    public ShadingCamera mb_vMainCamera;

    private static ShadingSceneManager instance;

    [HideInInspector] public Color mb_vPlayerSceneLightColor = new Color(0, 0, 0);
    [HideInInspector] public float mb_fPlayerSceneLightAmount = 0.2f;

    [HideInInspector] public Color mb_vPlayerAmbientLightColor = new Color(0.8f, 0.8f, 0.8f);
    [HideInInspector] public float mb_fPlayerAmbientLightAmount = 0.2f;

    [HideInInspector] public Color mb_vPlayerBackLightColor = new Color(0.5f, 0.5f, 0.5f);
    [HideInInspector] public float mb_fPlayerBackLightAmount = 0.2f;

    [HideInInspector] public float mb_fPlayerVertexColorWeight = 0.4f;
    [HideInInspector] public float mb_fPlayerIllumColorWeight = 0.5f;


    // From EditorDesigner For SmallNPC LightInfo
    [HideInInspector] public Color mb_vNormalNPCSceneLightColor = new Color(0.8f, 0.8f, 0.8f);
    [HideInInspector] public float mb_fNormalNPCSceneLightAmount = 0.2f;

    [HideInInspector] public Color mb_vNormalNPCAmbientLightColor = new Color(0.8f, 0.8f, 0.8f);
    [HideInInspector] public float mb_fNormalNPCAmbientLightAmount = 0.2f;


    [HideInInspector] public float mb_fNormalNPCVertexColorWeight = 0.4f;
    [HideInInspector] public float mb_fNormalNPCIllumColorWeight = 0.5f;

    // From EditorDesigner For BigNPC LightInfo
    [HideInInspector] public Color mb_vEliteNPCSceneLightColor = new Color(0.8f, 0.8f, 0.8f);
    [HideInInspector] public float mb_fEliteNPCSceneLightAmount = 0.2f;

    [HideInInspector] public Color mb_vEliteNPCAmbientLightColor = new Color(0.8f, 0.8f, 0.8f);
    [HideInInspector] public float mb_fEliteNPCAmbientLightAmount = 0.2f;

    [HideInInspector] public Color mb_vEliteNPCBackLightColor = new Color(0.5f, 0.5f, 0.5f);
    [HideInInspector] public float mb_fEliteNPCBackLightAmount = 0.2f;

    [HideInInspector] public float mb_fEliteNPCVertexColorWeight = 0.4f;
    [HideInInspector] public float mb_fEliteNPCIllumColorWeight = 0.5f;

    public Color AmbientLightColor = new Color(0.8f, 0.8f, 0.8f, 1);
    public Color SunLightColor = new Color(0.6f, 0.6f, 0.6f, 1);

    #region Singleton Pattern

    // Singleton for single instance
    public static ShadingSceneManager Instance
    {
        get
        {
            // A GameObject named ShadingSceneManager with this component must exist by the first
            // access. Once found, the instance stays cached.
            if (instance == null)
            {
                var tmpGameObject = GameObject.Find("ShadingSceneManager");
                instance = tmpGameObject.GetComponent<ShadingSceneManager>();
            }
            return instance;
        }
    }

    public static int DynamicRenderMode
    {
        // Compare this with DynamicLightRenderMode: 0 is BUILTIN_MODE and 1 is SMART_MODE.
        get { return Instance.mb_eDynamicRenderMode; }
    }

    #endregion

    public void Init()
    {
        var mainCamObj = GameObject.Find("GameCamera");
        // Without the camera object, an error is logged and mb_vMainCamera keeps its previous
        // value.
        if (null == mainCamObj)
        {
            ToolKitBaseDebugManager.LogError("Can't Find Game Camera");
            return;
        }
        mb_vMainCamera = mainCamObj.GetComponent<ShadingCamera>();
    }

    /// <summary>
    /// Unlike ShadingSceneInfoManager, this pushes the per-group light values every frame, so field
    /// edits reach shaders within a frame.
    /// </summary>
    public void Update()
    {
        // Ambient Color
        Shader.SetGlobalColor("g_globallightcolor", AmbientLightColor);

        // Sunlight Color
        Shader.SetGlobalColor("g_sunlightcolor", SunLightColor);

        // Process Running Time
        Shader.SetGlobalFloat("g_ProcessTime", Time.time);

        UpdateLightInfo();
        UpdateDynamicLights();
    }

    public void UpdateLightInfo()
    {
        Shader.SetGlobalColor("g_cPlayerSceneLightColor", mb_vPlayerSceneLightColor);
        Shader.SetGlobalFloat("g_fPlayerSceneLightIntensity", mb_fPlayerSceneLightAmount);

        Shader.SetGlobalColor("g_cPlayerGlobalLightColor", mb_vPlayerAmbientLightColor);
        Shader.SetGlobalFloat("g_fPlayerGlobalLightIntensity", mb_fPlayerAmbientLightAmount);

        Shader.SetGlobalColor("g_cPlayerBackGroundLightColor", mb_vPlayerBackLightColor);
        Shader.SetGlobalFloat("g_fPlayerBackGroundLightIntensity", mb_fPlayerBackLightAmount);

        Shader.SetGlobalFloat("g_fPlayerVertexColorIntensity", mb_fPlayerVertexColorWeight);
        Shader.SetGlobalFloat("g_fPlayerIllumColorIntensity", mb_fPlayerIllumColorWeight);

        Shader.SetGlobalColor("g_cSmallNPCSceneLightColor", mb_vNormalNPCSceneLightColor);
        Shader.SetGlobalFloat("g_fSmallNPCSceneLightIntensity", mb_fNormalNPCSceneLightAmount);

        Shader.SetGlobalColor("g_cSmallNPCGlobalLightColor", mb_vNormalNPCAmbientLightColor);
        Shader.SetGlobalFloat("g_fSmallNPCGlobalLightIntensity", mb_fNormalNPCAmbientLightAmount);

        Shader.SetGlobalFloat("g_fSmallNPCVertexColorIntensity", mb_fNormalNPCVertexColorWeight);
        Shader.SetGlobalFloat("g_fSmallNPCIllumColorIntensity", mb_fNormalNPCIllumColorWeight);

        Shader.SetGlobalColor("g_cBigNPCSceneLightColor", mb_vEliteNPCSceneLightColor);
        Shader.SetGlobalFloat("g_fBigNPCSceneLightIntensity", mb_fEliteNPCSceneLightAmount);

        Shader.SetGlobalColor("g_cBigNPCGlobalLightColor", mb_vEliteNPCAmbientLightColor);
        Shader.SetGlobalFloat("g_fBigNPCGlobalLightIntensity", mb_fEliteNPCAmbientLightAmount);

        Shader.SetGlobalColor("g_cBigNPCBackGroundLightColor", mb_vEliteNPCBackLightColor);
        Shader.SetGlobalFloat("g_fBigNPCBackGroundLightIntensity", mb_fEliteNPCBackLightAmount);

        Shader.SetGlobalFloat("g_fBigNPCVertexColorIntensity", mb_fEliteNPCVertexColorWeight);
        Shader.SetGlobalFloat("g_fBigNPCIllumColorIntensity", mb_fEliteNPCIllumColorWeight);
    }

    public void UpdateSubDirLight(ShadingLightInfo vInfo)
    {
        // The position, color and intensity of the stored info go to the three second-light shader
        // globals.
        mb_SubDirLight = vInfo;
        // set sub sun light param
        Shader.SetGlobalVector("g_fSecondDirLight", mb_SubDirLight.mb_vPos);
        Shader.SetGlobalColor("g_fSecondDirLightCol", mb_SubDirLight.mb_vCol);
        Shader.SetGlobalFloat("g_fSecondDirLightIntensity", mb_SubDirLight.mb_fIntensity);
    }

    public int RegisterDynamicLight(ShadingLightInfo vLightInfo, Transform vOwner)
    {
        GameObject lightSrcObject = null;
        //find bound bone
        Transform boundBone = ToolKitBaseHelper.FindChildRecursive(vOwner, vLightInfo.mb_strAttachNode);
        // The attach node is searched by name anywhere under the owner. If there is no match,
        // INVALID_LIGHTID is returned before anything is allocated.
        if (null == boundBone)
            return INVALID_LIGHTID;

        //alloc light object
        ToolKitBasePrefabPoolManager vPrefabPoolManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabPoolManager)
            return INVALID_LIGHTID;
        lightSrcObject =
            vPrefabPoolManager.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, "LightSrc", null) as GameObject;

        //active light object
        ShadingLightStatus vLightStatus = lightSrcObject.GetComponent<ShadingLightStatus>();
        // The light status receives the current table key, and the object is then renamed using
        // the global ID it reports.
        vLightStatus.Init(vLightInfo, boundBone, mb_iDynamicLightIdx);
        lightSrcObject.name = "Light" + vLightStatus.mb_iGlobalId;

        //regist light object
        mb_vDynamicLightTable.Add(mb_iDynamicLightIdx, lightSrcObject);
        ++mb_iDynamicLightIdx;

        return vLightStatus.mb_iGlobalId;
    }

    public void RemoveDynamicLight(int iId)
    {
        // Hashtable returns null for a missing key, so an unknown ID is skipped and the Remove
        // that follows does nothing.
        GameObject lightSrcObject = mb_vDynamicLightTable[iId] as GameObject;
        if (lightSrcObject != null)
            lightSrcObject.SetActive(false);
        mb_vDynamicLightTable.Remove(iId);
    }

    public void EnableDynamicLight(int iId, float fDuration)
    {
        if (fDuration <= 0)
            return; //let lightStatus to destroy this light source


        // The start time comes from the same process clock that UpdateDynamicLights uses, so the
        // light's duration is measured on one timeline.
        float fTimeStamp = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
        GameObject lightSrcObject = mb_vDynamicLightTable[iId] as GameObject;
        if (lightSrcObject == null)
            return;

        ShadingLightStatus vLightStatus = lightSrcObject.GetComponent<ShadingLightStatus>();
        vLightStatus.EnableLight(fTimeStamp, fDuration);
    }

    public void UpdateDynamicLights()
    {
        // One timestamp serves every light this frame. RemoveDynamicLight must not run during this
        // loop, because changing a Hashtable while enumerating it throws.
        float fTimeStamp = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
        foreach (DictionaryEntry tmpDicEntry in mb_vDynamicLightTable)
        {
            GameObject lightSrcObject = tmpDicEntry.Value as GameObject;
            ShadingLightStatus vLightStatus = lightSrcObject.GetComponent<ShadingLightStatus>();
            vLightStatus.UpdateLight(fTimeStamp);
        }
    }
}
