/*
 * Groups the ShadingGfxLayerBase components under one object into a single effect with an inactive
 * or active state. Active and Deactive switch the state, log a warning when repeated, and forward
 * to every layer, inactive children included. Play works only while active and passes each layer
 * the total speed-scaled time since activation. The remaining methods move the object toward a
 * target or size the particle layers of area hint effects, picking them by child name.
 */
using UnityEngine;
using System.Collections;

// 这个控件用于多层的图片特效！由多个模型特效组合成的完整控件。
public class ShadingGfx : MonoBehaviour {
	public enum AttachedGFXMode {
		AGM_TRANSLATE = 0, // just translate
		AGM_TRANSLATE_ROTATE, // translate and rotate
		AGM_MAX_COUNT,
	}
	
	public enum GfxState {
		GS_INACTIVE = 0,  // 没有激活的状态
		GS_ACTIVE,        // 激活的状态。
	}
	
	public enum LODFlag {
		LF_HIGH = 400,
		LF_LOW = 100,
	}

	/// <summary>
	/// Time value passed to the previous Active or Play call.
	/// </summary>
	protected float mb_fLastUpdateTime;
	/// <summary>
	/// Speed-scaled time accumulated since Active. Layers receive this total, not a per-frame
	/// delta.
	/// </summary>
	protected float mb_fUpdateDeltaTime;
	
	// 限制整个特效的时间长度
	public float mb_fTotalLiftTime = 4.0f;
	
	public enum LocationType { DEFAULT = 0, WITH_PLAYER, WITH_PLAYER_LOIN }
	// 绑定节点的位置。
	public LocationType mb_eLocationType = LocationType.DEFAULT;
	
	// 绑定的父节点
	public Transform mb_vBindNode;
	
	// 播放特效的状态
	protected GfxState mb_eGfxState = GfxState.GS_INACTIVE;
	
	public System.Collections.ArrayList mb_vHighLevelLayers = new System.Collections.ArrayList();
	public System.Collections.ArrayList mb_vLowLevelLayers = new System.Collections.ArrayList();
	
	public GfxState State { get { return mb_eGfxState; } }
	
	public AttachedGFXMode mb_eAttachedGfxMode = AttachedGFXMode.AGM_TRANSLATE_ROTATE;
	// 存储特效的初始化方向。
	Quaternion mb_vInitRotation = Quaternion.identity;
	
	// 可英雄的技能特效！所以都是相对坐标。
	public Vector3 SetStartLocation { set { mb_vEnergyStartPosition = value; } }

	Vector3 mb_vEnergyStartPosition = Vector3.zero;
	
	
	// 特效运动状态下，原始的属性数值。
	public Vector3 mb_vStartPosition = Vector3.zero;
	public Quaternion mb_vStartRotation  = Quaternion.identity;
	public float mb_fStartScale = 1.0f;
	
	// 此时相当于对 ShadingGfx 进行了初始化。该类的存在只是方便设计。
	public void Init() {	
		// Passing true includes inactive child objects, so disabled layers are initialised too.
		ShadingGfxLayerBase[] vGfxLayers = transform.GetComponentsInChildren<ShadingGfxLayerBase>(true); // 加true存储失效节点
		foreach (ShadingGfxLayerBase vLayer in vGfxLayers) {
			vLayer.Init();
		}
	}
	
	public void InitShape(ToolKitShapeBase vShape, Color32 vColor, float fCanStayTime) { // 技能区域绘制特效的。
		// Unlike the other lookups, this one leaves out inactive children.
		ShadingGfxLayerPatch[] vPatchLayers = transform.GetComponentsInChildren<ShadingGfxLayerPatch>();
		foreach (ShadingGfxLayerPatch vLayer in vPatchLayers) {
			vLayer.InitShape(vShape, vColor, fCanStayTime);
		}
	}
	
	public void Active(float fCurrentTime, int iLevel = 0) {
		// Activating twice only warns and returns, so the state and time are not reset.
		if (mb_eGfxState != GfxState.GS_INACTIVE) {
			ToolKitBaseDebugManager.LogWarning("重复激活特效 " + transform.name);
			return;
		}
		
		// 激活特效的状态 和 特效播放状态是有区别的。
		mb_eGfxState = GfxState.GS_ACTIVE;
		
		// 初始化数据。
		mb_fLastUpdateTime = fCurrentTime;
		mb_fUpdateDeltaTime = 0;
		
		mb_vInitRotation = transform.rotation;
		
		ShadingGfxLayerBase[] vGfxLayers = transform.GetComponentsInChildren<ShadingGfxLayerBase>(true); // 加true存储失效节点
		foreach (ShadingGfxLayerBase vLayer in vGfxLayers) {
			vLayer.Active();
		}
	}
	
	public void Deactive() {
		if (mb_eGfxState != GfxState.GS_ACTIVE) {
			ToolKitBaseDebugManager.LogWarning("重复关闭特效 " + transform.name);
			return;
		}
		
		// init values.
		mb_fLastUpdateTime = 0;
		mb_fUpdateDeltaTime = 0;
		
		mb_eGfxState = GfxState.GS_INACTIVE;
		// Clearing the binding and start values readies the object for its next activation.
		mb_vBindNode = null;
		mb_vStartPosition = Vector3.zero;
		mb_vStartRotation  = Quaternion.identity;
		mb_fStartScale = 1.0f;
		
		ShadingGfxLayerBase[] vGfxLayers = transform.GetComponentsInChildren<ShadingGfxLayerBase>(true); // 加true存储失效节点
		foreach (ShadingGfxLayerBase vLayer in vGfxLayers) {
			vLayer.Deactive();
		}
	}
	
	
	// 这个时候的 fCurrentTime 应该来自 Shading.CurrentTime
	public void Play(float fCurrentTime, float fPlaySpeed = 1.0f) {
		if (mb_eGfxState != GfxState.GS_ACTIVE) {
			return;
		}
		
		// Example: Active at 5.0, then Play(5.5, 2) adds 1.0 and Play(6.0, 1) adds 0.5, so layers
		// see 1.0 and then 1.5.
		float fDelta = fCurrentTime - mb_fLastUpdateTime;
		mb_fLastUpdateTime = fCurrentTime;
		
		fDelta *= fPlaySpeed;
		mb_fUpdateDeltaTime += fDelta;
		
		ShadingGfxLayerBase[] vGfxLayers = transform.GetComponentsInChildren<ShadingGfxLayerBase>(true); // 加true存储失效节点
		foreach (ShadingGfxLayerBase vLayer in vGfxLayers) {
			vLayer.Play(mb_fUpdateDeltaTime);
		}
	}
	
	// fSpeed: per second pos
	public Vector3 StraightMoveToTarget(Vector3 vTargetLocation, float fSpeed) {
		Vector3 vTarget = Vector3.zero;
		Vector3 vSelf = Vector3.zero;
		
		// Both points go through the helper's world-to-screen conversion. The step is their
		// difference times frame time times fSpeed, so moves shrink as the gap closes.
		ShadingHelper.TransWorldPosToScreenPos(transform.localPosition, out vSelf);
		ShadingHelper.TransWorldPosToScreenPos(vTargetLocation, out vTarget);
		
		Vector3 vDirection = vTarget - vSelf;
		transform.Translate(vDirection * Time.deltaTime * fSpeed);
		
		return transform.localPosition;
	}
	
	public Vector3 CurvedMoveToTarget(Vector3 vTargetLocation, float fAngel) {
		// The pivot is the XZ midpoint of the start location and the target, at the current
		// height. Start (0,y,0) and target (4,y,0) put it at (2,y,0), and each call turns fAngel
		// degrees about world up.
		float xPos = (vTargetLocation.x + mb_vEnergyStartPosition.x)/2;
		float zPos = (vTargetLocation.z + mb_vEnergyStartPosition.z)/2;
		
		Vector3 vCenter = new Vector3(xPos, transform.localPosition.y, zPos);
		transform.RotateAround(vCenter, Vector3.up, fAngel);
		return transform.localPosition;
	}
	
	public Vector3 SpiralMoveToTarget(Vector3 vTargetLocation, float fAngel) {
		// The pivot uses the current position instead of the start location, so it shifts after
		// every step.
		float xPos = (vTargetLocation.x + transform.localPosition.x)/2;
		float zPos = (vTargetLocation.z + transform.localPosition.z)/2;
		
		Vector3 vCenter = new Vector3(xPos, transform.localPosition.y, zPos);
		transform.RotateAround(vCenter, Vector3.up, fAngel);
		return transform.localPosition;
	}
	
	//路线矩形
	public void InitHintRect(float fWeight, float fLength, float fTime) {
		// Children are matched by object name. Both sides get a start size of fLength / 7.5 and
		// sit at plus and minus half of fWeight on X.
		foreach (ShadingGfxLayerParticle v in transform.GetComponentsInChildren<ShadingGfxLayerParticle>(true)) {
			if (v.gameObject.name == "LeftSide") {
				v.particleSystem.startSize = fLength/7.5f;
				v.transform.localPosition = new Vector3(fWeight/2,0,0);
				v.RefreshParticle();
			} else if (v.gameObject.name == "RightSide") {
				v.particleSystem.startSize = fLength/7.5f;
				v.transform.localPosition = new Vector3(-fWeight/2,0,0);
				v.RefreshParticle();
			} else if (v.gameObject.name == "Scope") {
				// A delay of 20% and a lifetime of 80% of fTime make the scope particle end at
				// fTime; fTime 2 gives a delay of 0.4 and a lifetime of 1.6.
				v.particleSystem.startDelay = fTime * 0.2f;
				v.particleSystem.startLifetime = fTime * 0.8f;
				v.particleSystem.startSize = fWeight/2;
				v.RefreshParticle();
				v.SetScopeVelocity(-(fLength + 5));
			}
		}
	}
	
	//路线扇形
	public void InitHintFan(float fAngle, float fLength, float fTime) {
		foreach (ShadingGfxLayerParticle v in transform.GetComponentsInChildren<ShadingGfxLayerParticle>(true)) {
			if (v.gameObject.name == "LeftSide") {
				v.particleSystem.startSize = fLength/7.5f;
				// The sides turn by half the fan angle either way about up; fAngle 90 puts them at
				// -45 and +45 degrees.
				v.transform.localRotation = Quaternion.AngleAxis(-fAngle/2, Vector3.up);
				v.RefreshParticle();
			} else if (v.gameObject.name == "RightSide") {
				v.particleSystem.startSize = fLength/7.5f;
				v.transform.localRotation = Quaternion.AngleAxis(fAngle/2, Vector3.up);
				v.RefreshParticle();
			} else if (v.gameObject.name == "Scope") {
				v.particleSystem.startDelay = fTime * 0.2f;
				v.particleSystem.startLifetime = fTime * 0.8f;
				v.particleSystem.startSize = fLength * 3;
				v.RefreshParticle();
			}
		}
	}
	
	//路线圆形
	public void InitHintCircle(float fRadius, float fTime) {
		foreach (ShadingGfxLayerParticle v in transform.GetComponentsInChildren<ShadingGfxLayerParticle>(true)) {
			// ScopeCircle lasts the whole fTime. TimeCircle uses the same 20/80 split of delay and
			// lifetime as the scope in the other hint methods.
			if (v.gameObject.name == "ScopeCircle") {
				v.particleSystem.startSize = fRadius * 2.5f;
				v.particleSystem.startLifetime = fTime ;
				v.RefreshParticle();
			} else if (v.gameObject.name == "TimeCircle") {
				v.particleSystem.startDelay = fTime * 0.2f;
				v.particleSystem.startLifetime = fTime * 0.8f;
				v.particleSystem.startSize = fRadius * 3;
				v.RefreshParticle();
			}
		}
	}
	
	/// <summary>
	/// In translate-only mode the rotation is pinned to the one captured in Active, so only the
	/// position follows.
	/// </summary>
	void _updateAttachedMode() {
		if (mb_eAttachedGfxMode == ShadingGfx.AttachedGFXMode.AGM_TRANSLATE)
			transform.rotation = mb_vInitRotation;
	}
}
