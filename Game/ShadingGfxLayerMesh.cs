/*
 * Builds or adopts the mesh for an effect layer, and animates its tint and texture coordinates on
 * top of the transform animation of ShadingGfxLayerBase. Init calls the base Init, then generates
 * a patch, cylinder, rectangle, circle or fan mesh from mb_afProgramMeshParameter unless the type
 * is MT_MODEL. It also copies each renderer material that has a _DiffuseColor property, so those
 * copies can be changed on their own. Each successful Play evaluates the colour gradient and a
 * texture offset-and-tiling vector, then writes both to every copied material as _DiffuseColor and
 * _UVSpeed. Deactive writes back white with zero offset and the configured tiling.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class ShadingGfxLayerMesh : ShadingGfxLayerBase
{
    /// <summary>
    /// Holds a MeshType value as an int; CreateProgramMesh dispatches on it.
    /// </summary>
    public int mb_iMeshType;

    // CT_FAN mb_afProgramMeshParameter[0] = 120,mb_afProgramMeshParameter[1] = 0.1
    public int mb_iCustomType;
    /// <summary>
    /// Meaning depends on the mesh: patch and rectangle read width and height from [0] and [1]; the
    /// cylinder reads top radius, bottom radius, height and segment count from [0] to [3]; the fan
    /// reads its angle in degrees from [0] and its radius from [1].
    /// </summary>
    public float[] mb_afProgramMeshParameter = new float[4];
    protected Mesh mb_vProgramMesh = new Mesh();

    public bool mb_bUseDiffuseColorGradient;
    public Gradient mb_vDiffuseColorGradient;

    public bool mb_bRepeateTexture;
    public int mb_iTextureRepeateX = 1;
    public int mb_iTextureRepeateY = 1;

    public enum CustomType
    {
        CT_RECT,
        CT_CIRCLE,
        CT_FAN,
    }

    public enum TextureAnimType
    {
        TAT_NONE,
        TAT_UVANIM,
        TAT_SHEET,
    }
    public enum MeshType
    {
        MT_PATCH,
        MT_CYLINDER,
        MT_MODEL,
        MT_CUSTOM
    };

    /// <summary>
    /// Holds a TextureAnimType value as an int.
    /// </summary>
    public int mb_iTextureAnimType;
    public bool mb_bUVUniformSpeed;
    public AnimationCurve mb_vUVSpeedAnimCurve_SpeedX;
    public AnimationCurve mb_vUVSpeedAnimCurve_SpeedY;

    public AnimationCurve mb_vSheetFramAnimCurve_FrameSpeed;
    /// <summary>
    /// Sprite sheet layout: [0] is the number of columns and [1] the number of rows.
    /// </summary>
    public int[] mb_aiSheetCountConfig = new int[2];


    ArrayList mb_vMaterialList;
    public override void Init()
    {
        base.Init();
        // Clearing the field makes each mesh builder allocate a new Mesh, so the MeshFilter gets a
        // fresh mesh on every Init.
        mb_vProgramMesh = null;
        if (mb_iMeshType != (int)MeshType.MT_MODEL)//model类型由外部美术给资源
        {
            CreateProgramMesh();
        }
        else
        {
            // MT_MODEL keeps whatever mesh is already assigned to the MeshFilter, since
            // PrepareCustomMesh has an empty body.
            PrepareCustomMesh();
        }

        mb_vMaterialList = new ArrayList();
        // The search includes this object's own renderer as well as the renderers of its children.
        MeshRenderer[] renderArray = GetComponentsInChildren<MeshRenderer>();
        for (int index = 0, count = renderArray.Length; index < count; index++)
        {
            MeshRenderer render = renderArray[index];
            if (null == render)
            {
                continue;
            }

            render.castShadows = false;
            render.receiveShadows = false;
            if (null != render.sharedMaterial && render.sharedMaterial.HasProperty("_DiffuseColor"))
            {
                //实例化出一个新的材质                
                Material vMat = null;
                // The copy is assigned back to the renderer so that tint and UV changes reach only
                // this renderer, not others sharing the original material.
                vMat = new Material(render.sharedMaterial);
                render.sharedMaterial = vMat;
                // The wrap mode is set on the texture object, which the copy still references, so
                // it applies wherever that texture is used; Repeat is chosen only for scrolling
                // UVs with tiling enabled.
                if (mb_iTextureAnimType == (int)TextureAnimType.TAT_UVANIM && mb_bRepeateTexture)
                    vMat.mainTexture.wrapMode = TextureWrapMode.Repeat;
                else
                    vMat.mainTexture.wrapMode = TextureWrapMode.Clamp;
                mb_vMaterialList.Add(vMat);
            }
        }
    }

    /// <summary>
    /// 激活
    /// </summary>
    public override void Active()
    {
        base.Active();
    }

    /// <summary>
    /// 失效
    /// </summary>
    public override void Deactive()
    {
        base.Deactive();

        if (mb_bRepeateTexture)
        {
            // Offset 0 with the configured tiling matches the values Play sends in the non-sheet
            // case.
            _setMaterailParameter(Color.white, new Vector4(0, 0, mb_iTextureRepeateX, mb_iTextureRepeateY));
        }
        else
            _setMaterailParameter(Color.white, new Vector4(0, 0, 1, 1));
    }

    /// <summary>
    /// 播放不同
    /// </summary>
    public override bool Play(float fDeltaTime)
    {
        // Tint and UV updates are skipped while the base reports the time as outside the window,
        // so the materials keep their last values.
        bool bTimeValid = base.Play(fDeltaTime);
        if (!bTimeValid)
            return false;

        //更新颜色渐变
        Color vDiffuseColor = _updateDiffuseColor();

        //更新纹理动画
        Vector4 vUVSpeed = _updateTextureAnim();
        // z and w carry tiling; for sprite sheets they keep the frame size from
        // _computeUVCoordWithFrameIndex.
        if (mb_iTextureAnimType != (int)TextureAnimType.TAT_SHEET && mb_bRepeateTexture)
        {
            vUVSpeed.z = mb_iTextureRepeateX;
            vUVSpeed.w = mb_iTextureRepeateY;
        }
        else if (mb_iTextureAnimType != (int)TextureAnimType.TAT_SHEET)
        {
            vUVSpeed.z = 1;
            vUVSpeed.w = 1;
        }

        _setMaterailParameter(vDiffuseColor, vUVSpeed);

        return true;
    }

    public void CreateProgramMesh()
    {
        // MT_MODEL and unknown values build nothing here.
        switch (mb_iMeshType)
        {
            case (int)MeshType.MT_PATCH:
                _createPatch();
                break;
            case (int)MeshType.MT_CYLINDER:
                _createCylinder();
                break;
            case (int)MeshType.MT_CUSTOM:
                _createCustom();
                break;
            default:
                break;
        }
    }

    public void PrepareCustomMesh()
    {
    }

    void ResourceCollect(Renderer render)
    {
    }

    void _createPatch()
    {
        if (null == mb_vProgramMesh)
        {
            mb_vProgramMesh = new Mesh();
        }
        mb_vProgramMesh.Clear();
        float width = mb_afProgramMeshParameter[0];
        float height = mb_afProgramMeshParameter[1];

        int[] aiIndice = new int[4];
        float hWidth = width * 0.5f;
        float hHeight = height * 0.5f;
        // A quad in the XZ plane centred on the origin. Vertices 0 and 1 lie on the left edge and
        // 2 and 3 on the right, with v = 1 on the +Z side.
        Vector3[] aVertices = new Vector3[4]{
            new Vector3(-hWidth, 0, hHeight),
            new Vector3(-hWidth, 0, -hHeight),
            new Vector3(hWidth, 0, hHeight),
            new Vector3(hWidth, 0, -hHeight),
        };
        Color32[] aColors = new Color32[4];
        Vector2[] aUVs = new Vector2[4]{
			new Vector2(0, 1),
			new Vector2(0, 0),
			new Vector2(1, 1),
			new Vector2(1, 0)
		};

        for (int ii = 0; ii < 4; ++ii)
        {
            aColors[ii] = new Color32(255, 255, 255, 255);
            aiIndice[ii] = ii;
        }

        mb_vProgramMesh.vertices = aVertices;
        mb_vProgramMesh.uv = aUVs;
        mb_vProgramMesh.colors32 = aColors;
        int[] aiTri = ShadingHelper.ConvertIndiceListToTriangleList(aiIndice);

        //逆时针排列，调整下后面2个fan绘制方式
        int[] aiTriFinal = new int[6];
        // Swapping entries 1 and 2 reverses the winding of the first triangle only; the second
        // triangle is kept as returned.
        aiTriFinal[0] = aiTri[0];
        aiTriFinal[1] = aiTri[2];
        aiTriFinal[2] = aiTri[1];
        aiTriFinal[3] = aiTri[3];
        aiTriFinal[4] = aiTri[4];
        aiTriFinal[5] = aiTri[5];
        mb_vProgramMesh.SetTriangles(aiTriFinal, 0);
        mb_vProgramMesh.RecalculateBounds();
        MeshFilter vMeshFilt = GetComponent<MeshFilter>();
        vMeshFilt.sharedMesh = mb_vProgramMesh;
    }

    void _createCylinder()
    {
        if (null == mb_vProgramMesh)
        {
            mb_vProgramMesh = new Mesh();
        }
        mb_vProgramMesh.Clear();
        // The segment count is clamped to at least 3 and written back into the parameter array; a
        // fractional value is truncated, so 4.7 gives 4 segments.
        mb_afProgramMeshParameter[3] = Mathf.Max(3, mb_afProgramMeshParameter[3]);
        int iStepNum = (int)mb_afProgramMeshParameter[3];
        // One extra top-bottom pair repeats the first column at angle 2π with u = 1, so u spans 0
        // to 1 once around the side. Example: 4 segments give 10 vertices at 0, 90, 180, 270 and
        // 360 degrees, with u values 0, 0.25, 0.5, 0.75 and 1.
        int iVerCount = iStepNum * 2 + 2;
        float fTopR = mb_afProgramMeshParameter[0];
        float fBottomR = mb_afProgramMeshParameter[1];
        float fHeight = mb_afProgramMeshParameter[2];

        int[] aiIndice = new int[iVerCount]; ;
        Vector3[] aVertices = new Vector3[iVerCount];
        Color32[] aColors = new Color32[iVerCount];
        Vector2[] aUVs = new Vector2[iVerCount];
        float fStepAngle = Mathf.PI * 2 / iStepNum;
        for (int vIdx = 0; vIdx < iVerCount; vIdx += 2)
        {
            float fSin = Mathf.Sin(fStepAngle * (vIdx / 2));
            float fCos = Mathf.Cos(fStepAngle * (vIdx / 2));

            // Even indices form the top ring at y = height, using the top radius and v = 0; odd
            // indices form the bottom ring at y = 0, using the bottom radius and v = 1.
            aVertices[vIdx] = new Vector3(fTopR * fCos, fHeight, fTopR * fSin);
            aVertices[vIdx + 1] = new Vector3(fBottomR * fCos, 0, fBottomR * fSin);

            aColors[vIdx] = new Color32(255, 255, 255, 255);
            aColors[vIdx + 1] = new Color32(255, 255, 255, 255);

            aUVs[vIdx].x = (float)(vIdx / 2) / iStepNum;
            aUVs[vIdx + 1].x = (float)(vIdx / 2) / iStepNum;
            aUVs[vIdx].y = 0;
            aUVs[vIdx + 1].y = 1.0f;

            // Indices are listed alternately top and bottom, then passed to ShadingHelper to
            // become triangles.
            aiIndice[vIdx] = vIdx;
            aiIndice[vIdx + 1] = vIdx + 1;
        }


        mb_vProgramMesh.vertices = aVertices;
        mb_vProgramMesh.uv = aUVs;
        mb_vProgramMesh.colors32 = aColors;
        int[] aiTri = ShadingHelper.ConvertIndiceListToTriangleList(aiIndice);

        mb_vProgramMesh.SetTriangles(aiTri, 0);
        mb_vProgramMesh.RecalculateBounds();
        MeshFilter vMeshFilt = GetComponent<MeshFilter>();
        vMeshFilt.sharedMesh = mb_vProgramMesh;
    }

    void _createCustomRect()
    {
        if (null == mb_vProgramMesh)
        {
            mb_vProgramMesh = new Mesh();
        }
        mb_vProgramMesh.Clear();
        float width = mb_afProgramMeshParameter[0];
        float height = mb_afProgramMeshParameter[1];

        float hWidth = width * 0.5f;
        float hHeight = height * 0.5f;
        // Unlike the patch, this quad has its pivot on its bottom edge: it spans z from 0 to
        // height and is centred only in x.
        Vector3[] aVertices = new Vector3[4]{
            new Vector3(-hWidth, 0, 0),
            new Vector3(-hWidth, 0, hHeight*2.0f),
            new Vector3(hWidth, 0, hHeight*2.0f),
            new Vector3(hWidth, 0, 0),
        };
        Color32[] aColors = new Color32[4];
        Vector2[] aUVs = new Vector2[4]{
			new Vector2(0, 0),
			new Vector2(0, 1),
			new Vector2(1, 1),
			new Vector2(1, 0)
		};

        for (int ii = 0; ii < 4; ++ii)
        {
            aColors[ii] = new Color32(255, 255, 255, 255);
        }

        mb_vProgramMesh.vertices = aVertices;
        mb_vProgramMesh.uv = aUVs;
        mb_vProgramMesh.colors32 = aColors;

        // Two triangles, 0-1-2 and 0-2-3, cover the quad.
        int[] aiTri = new int[6];
        aiTri[0] = 0;
        aiTri[1] = 1;
        aiTri[2] = 2;

        aiTri[3] = 0;
        aiTri[4] = 2;
        aiTri[5] = 3;

        mb_vProgramMesh.SetTriangles(aiTri, 0);
        mb_vProgramMesh.RecalculateBounds();
        MeshFilter vMeshFilt = GetComponent<MeshFilter>();
        vMeshFilt.sharedMesh = mb_vProgramMesh;
    }

    void _createCustomCircle()
    {
        // Overwrites the configured angle in the parameter array itself, so a circle is a
        // 360-degree fan and the stored value stays 360 afterwards.
        mb_afProgramMeshParameter[0] = 360.0f;
        _createCustomFan();
    }

    void _createCustomFan()
    {
        if (null == mb_vProgramMesh)
        {
            mb_vProgramMesh = new Mesh();
        }
        mb_vProgramMesh.Clear();

        float width = mb_afProgramMeshParameter[0];
        float height = mb_afProgramMeshParameter[1];
        float stepAngle = 5;
        // The arc is split into steps of at most 5 degrees. Example: 120 degrees gives 24 steps,
        // 26 vertices (the centre plus one more rim point than there are steps) and 72 indices,
        // while 102 degrees gives 21 steps of about 4.86 degrees each.
        int stepCount = (int)Mathf.Ceil(width / stepAngle);
        int verticesCount = stepCount + 2;
        int indexCount = stepCount * 3;
        int[] aiIndice = new int[indexCount];
        Vector3[] aVertices = new Vector3[verticesCount];
        Color32[] aColors = new Color32[verticesCount];
        Vector2[] aUVs = new Vector2[verticesCount];

        // Every vertex shares one texture coordinate, so the mesh itself carries no texture
        // variation.
        for (int ii = 0; ii < verticesCount; ++ii)
        {
            aUVs[ii] = new Vector2(0.5f, 0);
        }

        float angleRad = width / 360f * Mathf.PI * 2 / stepCount;

        // The centre vertex keeps the default Color32, with all channels 0, because the colour
        // loop below starts at index 1.
        aVertices[0] = new Vector3(0, 0, 0);

        for (int ij = 1; ij < verticesCount; ++ij)
        {
            // Angles are measured from +Z toward +X and shifted back by stepCount / 2 steps
            // (integer division), so the arc is centred on +Z. With an odd count such as 21, the
            // arc runs from -10 to +11 steps. For a 360-degree circle (72 steps), the first and
            // last rim vertices both land at 180 degrees and close the ring.
            float fSin = Mathf.Sin(angleRad * (ij - 1 - stepCount / 2));
            float fCos = Mathf.Cos(angleRad * (ij - 1 - stepCount / 2));
            aVertices[ij] = new Vector3(height * fSin, 0, height * fCos);

            aColors[ij] = new Color32(255, 255, 255, 255);
        }

        for (int i = 0; i < stepCount; ++i)
        {
            int first = i + 1; int second = i + 2;

            // Triangle i joins the centre to rim vertices i+1 and i+2, so the highest index used
            // is stepCount+1, which is the last vertex.
            aiIndice[i * 3] = 0;
            aiIndice[i * 3 + 1] = first;
            aiIndice[i * 3 + 2] = second;
        }

        mb_vProgramMesh.vertices = aVertices;
        mb_vProgramMesh.colors32 = aColors;
        mb_vProgramMesh.uv = aUVs;
        mb_vProgramMesh.SetTriangles(aiIndice, 0);
        mb_vProgramMesh.RecalculateBounds();
        MeshFilter vMeshFilt = GetComponent<MeshFilter>();
        vMeshFilt.sharedMesh = mb_vProgramMesh;
    }

    void _createCustom()
    {
        switch (mb_iCustomType)
        {
            case (int)CustomType.CT_RECT:
                _createCustomRect();
                break;
            case (int)CustomType.CT_CIRCLE:
                _createCustomCircle();
                break;
            case (int)CustomType.CT_FAN:
                _createCustomFan();
                break;
            default:
                break;
        }

    }


    Color _updateDiffuseColor()
    {
        Color vDiffuseColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        // Without the gradient, the layer is tinted plain white.
        if (!mb_bUseDiffuseColorGradient)
            return vDiffuseColor;

        vDiffuseColor = mb_vDiffuseColorGradient.Evaluate(mb_fPhase);

        return vDiffuseColor;
    }
    Vector4 _updateTextureAnim()
    {
        // The result holds a UV offset in x and y and tiling in z and w; the default is no offset
        // and tiling of 1.
        Vector4 vUVSpeed = new Vector4(0, 0, 1, 1);
        switch (mb_iTextureAnimType)
        {
            case (int)TextureAnimType.TAT_UVANIM:
                {
                    if (mb_vUVSpeedAnimCurve_SpeedX != null && mb_vUVSpeedAnimCurve_SpeedX.length > 1)
                    {
                        vUVSpeed.x = mb_vUVSpeedAnimCurve_SpeedX.Evaluate(mb_fPhase);
                    }

                    // The Y offset copies X when uniform speed is set, or when the Y curve has
                    // fewer than two keys.
                    if (!mb_bUVUniformSpeed && mb_vUVSpeedAnimCurve_SpeedY != null && mb_vUVSpeedAnimCurve_SpeedY.length > 1)
                    {
                        vUVSpeed.y = mb_vUVSpeedAnimCurve_SpeedY.Evaluate(mb_fPhase);
                    }
                    else
                    {
                        vUVSpeed.y = vUVSpeed.x;
                    }
                }
                break;
            case (int)TextureAnimType.TAT_SHEET:
                {
                    int iFrameIndex = 0;
                    if (mb_vSheetFramAnimCurve_FrameSpeed != null && mb_vSheetFramAnimCurve_FrameSpeed.length > 1)
                    {
                        // The curve value is truncated to a whole frame number, so this curve maps
                        // the phase to a frame index rather than to a speed.
                        iFrameIndex = (int)(mb_vSheetFramAnimCurve_FrameSpeed.Evaluate(mb_fPhase));
                    }
                    vUVSpeed = _computeUVCoordWithFrameIndex(iFrameIndex);
                }
                break;
            default:
                break;
        }

        return vUVSpeed;
    }

    /// <summary>
    /// 纹理动画下计算每一帧的信息传给shader
    /// </summary>
    Vector4 _computeUVCoordWithFrameIndex(int iFrameIndex)
    {
        // Example: with 4 columns and 2 rows, frame 13 wraps to 5. That gives tiling (0.25, 0.5),
        // row 1 and column 1, so the offset is (0.25, 0.5).
        iFrameIndex = iFrameIndex % (mb_aiSheetCountConfig[0] * mb_aiSheetCountConfig[1]);
        Vector4 vUVSpeed = new Vector4(0, 0, 0, 0);
        vUVSpeed.z = 1.0f / mb_aiSheetCountConfig[0];
        vUVSpeed.w = 1.0f / mb_aiSheetCountConfig[1];
        int iVIndex = iFrameIndex / mb_aiSheetCountConfig[0];
        int iHIndex = iFrameIndex % mb_aiSheetCountConfig[0];

        vUVSpeed.x = iHIndex * vUVSpeed.z;
        vUVSpeed.y = iVIndex * vUVSpeed.w;

        return vUVSpeed;
    }
    void _setMaterailParameter(Color diffuseColor, Vector4 uvSpeed) {
        // Does nothing until Init has built the material list.
        if (mb_vMaterialList == null)
        {
            return;
        }
        for (int index = 0, count = mb_vMaterialList.Count; index < count; index++)
        {
            Material m = mb_vMaterialList[index] as Material;
            if (null != m)
            {
                m.SetColor("_DiffuseColor", diffuseColor);
                m.SetVector("_UVSpeed", uvSpeed);
            }
        }
    }

    void _setMaterailFixColor(Color fixColor)
    {
        if (mb_vMaterialList == null)
        {
            return;
        }
        for (int index = 0, count = mb_vMaterialList.Count; index < count; index++)
        {
            Material m = mb_vMaterialList[index] as Material;
            if (null != m)
            {
                // Sets _FixColor on the same copied materials that _setMaterailParameter updates.
                m.SetColor("_FixColor", fixColor);
            }
        }
    }
}
