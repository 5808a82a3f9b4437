/*
 * Publishes scene lighting values to global shader properties. Update sends the ambient color, sun
 * color and elapsed time every frame. UpdateLightInfo sends the player, normal NPC and elite NPC
 * colors, intensities and weights only when it is called, so edits to those fields reach shaders
 * on the next call. The hidden fields are still public and serialized; they are only kept out of
 * the inspector.
 */
using UnityEngine;

public class ShadingSceneInfoManager : MonoBehaviour
{
    private bool mb_bInit;

    /// <summary>
    /// Three-argument colors get alpha 1, so this default is opaque black.
    /// </summary>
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


    /// <summary>
    /// The normal NPC group has no back light pair, unlike the player and elite groups.
    /// </summary>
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

    /// <summary>
    /// Unlike the hidden fields, these show in the inspector; only Update sends them, not
    /// UpdateLightInfo.
    /// </summary>
    public Color AmbientLightColor = new Color(0.8f, 0.8f, 0.8f, 1);
    public Color SunLightColor = new Color(0.6f, 0.6f, 0.6f, 1);

    public void Init()
    {
    }

    /// <summary>
    /// Runs every frame. g_ProcessTime receives Time.time, the seconds since the game started.
    /// </summary>
    public void Update()
    {
        // Ambient Color
        Shader.SetGlobalColor("g_globallightcolor", AmbientLightColor);

        // Sunlight Color
        Shader.SetGlobalColor("g_sunlightcolor", SunLightColor);

        // Process Running Time
        Shader.SetGlobalFloat("g_ProcessTime", Time.time);
    }

    /// <summary>
    /// Sends 22 values: eight for the player, six for normal NPCs and eight for elite NPCs. There
    /// is no change check, so each call rewrites them all.
    /// </summary>
    public void UpdateLightInfo()
    {
        // Property names use a different vocabulary from the fields. Ambient becomes Global, Back
        // becomes BackGround, Amount and Weight become Intensity, NormalNPC becomes SmallNPC and
        // EliteNPC becomes BigNPC.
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

        // Nothing is set for a small NPC back light, so any shader property of that kind keeps
        // whatever global value it already had.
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
}
