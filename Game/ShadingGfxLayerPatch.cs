/*
 * Builds a mesh layer of a shading effect. Init takes the MeshFilter's shared mesh, creating one
 * if absent, and has ShadingGeometry generate into it. In play mode it swaps in a copy of the
 * material, and it links the renderer to the UV animation. InitShape turns a rect, circle or fan
 * shape into a geometry type and arguments before running Init and setting a fixed colour. Each
 * Play that the base accepts passes the base phase to the UV animation and, when enabled, samples
 * the colour gradient at that phase into the shader's tint property.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class ShadingGfxLayerPatch : ShadingGfxLayerBase
{
    // 生成类型
    public enum MeshType
    {
        MT_PATCH = 0,  //patch
        MT_CYLINDER = 1,
        MT_MODEL = 2,//模型
        MT_CUSTOM = 3,//自定义类型
    }
	public enum UvAnimType
	{
		TAT_NONE = 0,
		TAT_UVANIM = 1,
		TAT_SHEET = 2,
	}

    // 自定义类型
    public enum CustomType
    {
        CT_RECT = 0, //方形
        CT_CIRCLE = 1, //圆形
        CT_FAN = 2, //扇形
    }



    public int mb_iGeometryType = (int)MeshType.MT_PATCH;
    protected MeshRenderer mb_vRender = null;
    protected MeshFilter mb_vMeshFilter = null;
    protected Mesh mb_vMesh;

    private ArrayList mb_vMatList;
    /// <summary>
    /// Compared in InitMaterial so that a repeated Init does not copy the copy.
    /// </summary>
    private Material mb_vMatCopy = null;

	public UVAni mb_vUVAni = new UVAni();
    public GfxShaderInfo mb_vShaderInfo = new GfxShaderInfo();
    public ShadingGeometry mb_vGeometry = new ShadingGeometry();

    public bool mb_bUseColGradient = false;
    public Gradient mb_vColGradient = null;

    public override void Init()
    {
        base.Init();

        mb_vMeshFilter = GetComponent<MeshFilter>();
        mb_vRender = GetComponent<MeshRenderer>();

        if (mb_vMeshFilter.sharedMesh == null)
        {
            // Because this is sharedMesh, the generated geometry goes into the mesh object that
            // any other filter sharing it also draws.
            mb_vMeshFilter.sharedMesh = new Mesh();
        }
        mb_vMesh = mb_vMeshFilter.sharedMesh;
        mb_vGeometry.mb_vMesh = mb_vMesh;

        InitMaterial();
        ConstructGeometry();
		mb_vUVAni._vRenderer = mb_vRender;
    }

    public void InitMaterial()
    {
        if (null == mb_vRender)
        {
            mb_vRender = GetComponent<MeshRenderer>();
        }

        // 非预览模式下,因为需要修改材质的ColorTint,需要copy一份新的材质
        if (Application.isPlaying)
        {
            // Once the copy is assigned, this condition is false and later calls keep the same
            // copy.
            if (null != mb_vRender.sharedMaterial && mb_vRender.sharedMaterial != mb_vMatCopy)
            {
                mb_vMatCopy = new Material(mb_vRender.sharedMaterial);
                // Outside play mode nothing is copied, so UpdateColor and UpdateGradientColor
                // write to the shared material itself.
                mb_vRender.sharedMaterial = mb_vMatCopy;
            }
        }
    }

    public void InitShape( ToolKitShapeBase vShape, Color32 vColor, float fCanStayTime )
    {
        mb_fEndTime = fCanStayTime;

        switch ( vShape._eShapeType )
        {
            case ShapeType.ST_RECT:
                ToolKitShapeRect vRect = vShape as ToolKitShapeRect;
                // Rect: type 0, with the arguments being the full width and length; half width 1.5
                // gives 3.
                mb_vGeometry.mb_iType = 0;
                mb_vGeometry._fArg1 = vRect.fHalfWidth * 2;
                mb_vGeometry._fArg2 = vRect.fHalfLength * 2;
                break;
            case ShapeType.ST_CIRCLE:
                ToolKitShapeCircle vCircle = vShape as ToolKitShapeCircle;
                // Circles and fans share type 1 and differ only in the third argument, the angle,
                // which is 360 for a full circle.
                mb_vGeometry.mb_iType = 1;
                mb_vGeometry._fArg1 = vCircle.fRadius;
                mb_vGeometry._fArg2 = 1;
                mb_vGeometry._fArg3 = 360;
                mb_vGeometry._fArg4 = 5;
                break;
            case ShapeType.ST_FAN:
                ToolKitShapeFan vFan = vShape as ToolKitShapeFan;
                mb_vGeometry.mb_iType = 1;
                mb_vGeometry._fArg1 = vFan.fRadius;
                mb_vGeometry._fArg2 = 1;
                mb_vGeometry._fArg3 = vFan.fAngle;
                mb_vGeometry._fArg4 = 5;
                break;
            // Other shape types keep whatever geometry arguments were already set.
            default:
                break;
        }

        // Runs after the arguments are set so that ConstructGeometry builds the chosen shape.
        Init();

        // 设置颜色
        vColor.a = 255;
        // Forces full opacity and writes to the default "_FixColor" property.
        UpdateColor(vColor);
    }

    public void ConstructGeometry()
    {
        mb_vGeometry.GenMesh(1);
    }


    public override bool Play(float fDeltaTime)
    {
        bool bPlay = base.Play(fDeltaTime);
        // When the base rejects this step, the UV animation and gradient keep their last state.
        if (bPlay == false)
        {
            return bPlay;
        }

        mb_vUVAni._fPhase = mb_fPhase;
        mb_vUVAni.AniUpdate(fDeltaTime);
        UpdateGradientColor();
        return true;
    }

    public void UpdateShaderInfo()
    {
        // Needs Init to have set mb_vRender and a material to be assigned; the result gates
        // UpdateGradientColor.
        mb_vShaderInfo.UpdateShaderId(mb_vRender.sharedMaterial.shader.name);
    }

    private void UpdateColor(Color32 vCol, string vColProp = "_FixColor")
    {
        if (null != mb_vRender && null != mb_vRender.sharedMaterial)
        {
            mb_vRender.sharedMaterial.SetColor(vColProp, vCol);
        }
    }

    public void UpdateGradientColor()
    {
        // The gradient applies only to shaders listed in GfxShaderInfo, so UpdateShaderInfo must
        // have run first.
        if (false == mb_bUseColGradient ||
            mb_vShaderInfo._iShader == (int)GfxShaderInfo.SHADER_TYPE.UNKNOWN_SHADER
            )
        {
            return;
        }

        mb_vShaderInfo._vTintCol = mb_vColGradient.Evaluate(mb_fPhase);
        // For "Particles/Additive", index 0 selects "_TintColor", and the gradient colour at
        // mb_fPhase is written there.
        mb_vRender.sharedMaterial.SetColor( GfxShaderInfo.COL_ITEMS[mb_vShaderInfo._iShader], mb_vShaderInfo._vTintCol );
    }
}
