/*
 * Static helpers for rendering and camera work. They switch a model's real and fake shadows,
 * convert between screen and terrain points, scale the field of view for screen aspect, and change
 * the quality level. They also unroll index strips into triangle lists and pick a warning-effect
 * resource name from a skill's shape and fan angle. Most helpers read Camera.main or Unity static
 * settings and hold no state between calls. The exception is the shared ray-hit field written by
 * the screen-to-world conversion.
 */
using UnityEngine;

public class ShadingHelper
{
	/// <summary>
	/// Shared hit result overwritten by every TransScreenPosToWorldPos call.
	/// </summary>
	public static RaycastHit mb_skRayHit = new RaycastHit();

	public static int INVALID_GFX_ID = -1;
	/// <summary>
	/// Resource names returned by FindHintGFXName for each hint shape and fan angle.
	/// </summary>
	public static string SKILL_HINT_GFX_RES_NAME_RECT = "特效_预警_直线模板";
	public static string SKILL_HINT_GFX_RES_NAME_FAN_30 = "特效_预警_扇形模板_F30";
	public static string SKILL_HINT_GFX_RES_NAME_FAN_60 = "特效_预警_扇形模板_F60";
	public static string SKILL_HINT_GFX_RES_NAME_FAN_90 = "特效_预警_扇形模板_F90";
	public static string SKILL_HINT_GFX_RES_NAME_FAN_120 = "特效_预警_扇形模板_F120";
	public static string SKILL_HINT_GFX_RES_NAME_CIRCLE = "特效_预警_圆形模板";

	public static float CAMERA_DEFAULT_FOV = 30.0f;
	public static float CREATE_CHAR_FOV = 24.7f;

	public static float TOP_HEIGHT_OFFSET = 0.3f;

	public static string TOP_BONE = "Top";

	public static int OPTIMIZE_GFX_COLOR_CHANGE_MAX_VERTEX_COUNT = 300;

	public enum EnumTagType
	{
		/// <summary>
		/// Values are used as physics layer indices; TT_TERRAIN builds the mask 1 &lt;&lt; 8 = 256.
		/// </summary>
		TT_UI				=	5,    // ---- UI
		TT_TERRAIN			=	8,    // ---- Terrain
	}

	public enum QualitySettingType
	{
		QST_FSTST			=	0,
		QST_FST				=	1,
		QST_SIMPLE			=	2,
		QST_GOOD			=	3
	}
	
	/// <summary>
	/// 将IndiceList转换成triangle的IndiceList
	/// 规则：
	/// 0 1 2 3 => 0 1 2 1 2 3
	/// 0 1 2 3 4 5=>012 123 234 345
	/// </summary>
	/// <param name="aIndiceList"></param>
	/// <returns></returns>
	public static int[] ConvertIndiceListToTriangleList(int[] aIndiceList)
	{
		// N strip indices become N - 2 triangles with no winding swap, e.g. 5 indices give 9.
		// Fewer than two indices make the array size negative and the allocation throws.
		int length = aIndiceList.Length;
		int oldTriangleCount = length - 2;
		int newVertexCount = oldTriangleCount * 3;
		int[] newIndices = new int[newVertexCount];

		int newIndicesIndex = 0;
		for(int i = 2; i < length; i++)
		{
			newIndices[newIndicesIndex++] = aIndiceList[i - 2];
			newIndices[newIndicesIndex++] = aIndiceList[i - 1];
			newIndices[newIndicesIndex++] = aIndiceList[i];
		}
		return newIndices;
	}
	
	public static void OpenModelShadowEffect(Transform vModel, int iShadowLevel, float fSize)
	{
		// 阴影等级：0-无阴影，1-假阴影，2-真实动态阴影
		bool bRealShadow = (2 == iShadowLevel);
		// Any level other than 1 or 2 turns off both real and fake shadows.
		bool bFakeShadow = (1 == iShadowLevel);

		// Searches the model and its active descendants, so renderers on inactive children keep
		// their previous shadow settings.
		MeshRenderer[] renderers = vModel.GetComponentsInChildren<MeshRenderer>();
		for (int i = 0, oCnt = renderers.Length; i < oCnt; ++i)
		{
			MeshRenderer renderer = renderers[i];
			if (null == renderer)
			{
				continue;
			}
			renderer.castShadows = bRealShadow;
			renderer.receiveShadows = bRealShadow;
		}
		
		SkinnedMeshRenderer[] skinRenderers = vModel.GetComponentsInChildren<SkinnedMeshRenderer>();
		for (int i = 0, oCnt = skinRenderers.Length; i < oCnt; ++i)
		{
			SkinnedMeshRenderer renderer = skinRenderers[i];
			if (null == renderer)
			{
				continue;
			}
			renderer.castShadows = bRealShadow;
			renderer.receiveShadows = bRealShadow;
		}

		// The fake shadow component is looked up only on the root object, not on children.
		FS_ShadowSimple skFakeShadow = vModel.GetComponent<FS_ShadowSimple>();
		if (null != skFakeShadow)
		{
			if (bFakeShadow)
			{
				skFakeShadow.enabled = true;
				// girth is updated only when the fake shadow is switched on.
				skFakeShadow.girth = fSize;
			}
			else
			{
				skFakeShadow.enabled = false;
			}
		}
	}

	/// <summary>
	/// Same effect as OpenModelShadowEffect with level 0, except that girth is left untouched.
	/// </summary>
	public static void CloseModelShadowEffect(Transform vModel)
	{
		MeshRenderer[] renderers = vModel.GetComponentsInChildren<MeshRenderer>();
		for (int i = 0, oCnt = renderers.Length; i < oCnt; ++i)
		{
			MeshRenderer renderer = renderers[i];
			if (null == renderer)
			{
				continue;
			}
			renderer.castShadows = false;
			renderer.receiveShadows = false;
		}
		
		SkinnedMeshRenderer[] skinRenderers = vModel.GetComponentsInChildren<SkinnedMeshRenderer>();
		for (int i = 0, oCnt = skinRenderers.Length; i < oCnt; ++i)
		{
			SkinnedMeshRenderer renderer = skinRenderers[i];
			if (null == renderer)
			{
				continue;
			}
			renderer.castShadows = false;
			renderer.receiveShadows = false;
		}

		FS_ShadowSimple skFakeShadow = vModel.GetComponent<FS_ShadowSimple>();
		if (null != skFakeShadow)
		{
			skFakeShadow.enabled = false;
		}
	}
	
	public static bool TransScreenPosToWorldPos(Vector3 vScreenPos, out Vector3 vWorldPos)
	{
		// Requires a camera tagged MainCamera; only terrain-layer hits within 500 units count.
		Ray ray = Camera.main.ScreenPointToRay(vScreenPos);
		int layer_mask = (1 << (int)EnumTagType.TT_TERRAIN);		/* 只检测点击地表 */
		if( false == Physics.Raycast( ray, out mb_skRayHit, 500.0f, layer_mask) )
		{
			// A miss reports false and a zero position rather than leaving the out value unset.
			vWorldPos = Vector3.zero;
			return false;
		}

		vWorldPos = mb_skRayHit.point;
		return true;
	}


	public static bool TransWorldPosToScreenPos(Vector3 vWorldPos, out Vector3 vScreenPos)
	{
		// Full pixel size; halved below to move the origin to the screen centre.
		float fCenterPointX = (float)Camera.main.pixelWidth;
		float fCenterPointY = (float)Camera.main.pixelHeight;

		vScreenPos = Camera.main.WorldToScreenPoint(vWorldPos);

		// Result is centred, e.g. on a 1920 by 1080 camera the pixel (960,540) maps to (0,0);
		// depth is discarded and the method always returns true.
		vScreenPos.x = vScreenPos.x - fCenterPointX / 2;
		vScreenPos.y = vScreenPos.y - fCenterPointY / 2;
		vScreenPos.z = 0;

		return true;
	}

	public static Fix64 GetTerrainHeight()
	{
		// Fixed value, the same for every position.
		return (Fix64)0.05f;
	}

	public static float GetScaleFOV(float fOriginFOV)
	{
		// Ratio of the actual aspect to the standard aspect. At 1 the input FOV comes back
		// unchanged; above 1 the half-angle tangent shrinks, giving a narrower FOV on wider
		// screens.
		float fRatio = (Screen.width * ToolKitBaseHelper.STANDARD_HEIGHT) / (Screen.height * ToolKitBaseHelper.STANDARD_WIDTH);
		float fScaleNear = Mathf.Tan(fOriginFOV * Mathf.Deg2Rad / 2) / fRatio;
		float fScaleFOV = (Mathf.Atan(fScaleNear) * 2) * Mathf.Rad2Deg;

		return fScaleFOV;
	}

	public static void ChangeGameQuality(int iLevel)
	{
		if (iLevel != QualitySettings.GetQualityLevel())
		{
			// Skips redundant calls and passes false so expensive quality changes are not applied.
			QualitySettings.SetQualityLevel(iLevel, false);
		}
	}

	public static string FindHintGFXName(ShapeType eShapeType, float fParameter = 0)
	{
		switch (eShapeType)
		{
			case ShapeType.ST_RECT:
				return SKILL_HINT_GFX_RES_NAME_RECT;
			case ShapeType.ST_FAN:
				{
					// Exact float comparison: only 30, 60 and 120 pick their own templates, and
					// any other angle, including the default 0, falls through to the 90-degree
					// one.
					if (fParameter == 30)
					{
						return SKILL_HINT_GFX_RES_NAME_FAN_30;
					}
					else if (fParameter == 60)
					{
						return SKILL_HINT_GFX_RES_NAME_FAN_60;
					}
					else if (fParameter == 120)
					{
						return SKILL_HINT_GFX_RES_NAME_FAN_120;
					}
					return SKILL_HINT_GFX_RES_NAME_FAN_90;
				}
			case ShapeType.ST_CIRCLE:
				return SKILL_HINT_GFX_RES_NAME_CIRCLE;
			default:
				// Unlisted shapes get an empty name.
				return string.Empty;
		}
	}
}
