/*
 * Drives one authored animation entry on a model. It keeps a normalized phase that advances with
 * scaled real time, and it also runs the model's Animation clip, curve-driven translate and scale,
 * and one-shot effect and sound events keyed to that phase. Init binds the model's ShadingModel
 * and Animation components and must run before Play, while Reset clears per-run state. Play is
 * called repeatedly: the first call after Reset starts the clip, and later calls add elapsed time
 * times speed divided by the clip length to the phase. Every curve, event and ghost effect then
 * reads that phase. Clear tears down the ghost effect and the effects bound to the animation.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 这个类保存所有追加在该动画上的效果, 通过时间Time触发这些效果
*/
[System.Serializable]
public class ShadingAnimation {
	protected Transform		mb_vModelTransform;		// 创建出来的模型的transform
	protected ShadingModel mb_vModelComponent;
	protected Animation 		mb_vAnimationComponent; // 动画组件
	
	/// <summary>
	/// Must be nonzero before Init, because Init stores its reciprocal; the phase reaches 1 after
	/// this much process time at speed 1.
	/// </summary>
	public float 				mb_fAnimationLength; 	// 原始动画剪辑的长度, 该数据在导出模型的时候就确定
	public ShadingModel.AnimationType			mb_eAnimationType = ShadingModel.AnimationType.ANIM_MAX;   		// 动画cilp的类型,范现动作、攻击动作、重击动作等
	public string 				mb_vModelAnimaClipName = string.Empty;  // 模型文件中，Project List中已有动作的名字，这里的动作不会导出数据包，同时加载也不应该在数据包指定的目录下。
	/// <summary>
	/// Reciprocal of mb_fAnimationLength, set in Init, so a time delta converts to phase by a
	/// multiplication.
	/// </summary>
	protected float				mb_fInvLifeTime;
	/// <summary>
	/// Process time of the previous Play call. A value of 0 (anything up to 0.001) marks a run that
	/// has not started, and Play uses that to start the clip.
	/// </summary>
	protected float				mb_fLastPlayTime;

	/// <summary>
	/// State of the named clip, captured when the clip starts. It stays null if the clip is
	/// missing, and then speed updates are skipped.
	/// </summary>
	protected AnimationState	mb_vAnimationState;
	protected GameObject		mb_vRuntimeClipGameObject;
	protected string			mb_vRuntimeClipName = string.Empty;

	// 移动信息 --------------------------
	public bool					mb_bAnimTranslate = false;	
	public bool					mb_bFreeMove = false;			// 是否随着角色移动而相应的移动
	public AnimationCurve 		mb_vTranslateAnimCurve_PosX;
	public AnimationCurve		mb_vTranslateAnimCurve_PosZ;
	public AnimationCurve		mb_vTranslateAnimCurve_PosY;

	// 缩放信息 -------------------------
	public bool					mb_bAnimScale = false;
	public AnimationCurve		mb_vScaleAnimCurve_X;
	public AnimationCurve		mb_vScaleAnimCurve_Y;
	public AnimationCurve		mb_vScaleAnimCurve_Z;

	// 颜色信息 --------------------------
	public bool					mb_bUseDiffuseColorGradient = false; // 支持设定渐变颜色
	public Gradient				mb_vDiffuseColorGradient;


	// 这里分配的特效和创建出来的特效实体是不一样的。
	// 资源管理器中的里边的特效都打上了标签需要创建时，通过这个标签获取资源管理器中的资源，
	// 然后Object.Instance()，然后添加这个实体到ShadingGfxManager可管理的资源里。后续的Destroy统一管理。
	public List<ShadingAnimationEventFX> mb_vGfxEventList = new List<ShadingAnimationEventFX>();		// The effect list active with the animation.
	public List<ShadingRenderEffect> mb_vRdEffectList = new List<ShadingRenderEffect>();					// Real time rendering effects, such as color gradient, effect gradient, ghost motion blur.

	// 动作的声音事件，分为同步和异步两种，同步播放的声音，会受到动画播放速度的影响，同一跟随播放。异步是单独播放的，全体的动画速度不会影响他。
	public List<ShadingAnimationEventSound> mb_vSoundEventList = new List<ShadingAnimationEventSound>(); // 动作播放过程中对应的声音列表，数据已经被处理过了，装载时将多个声音名合成了一个，中间以 : 分隔。

	/// <summary>
	/// Normalized progress: 0 at the start and 1 once mb_fAnimationLength of scaled time has
	/// passed. It is not clamped and keeps growing past 1 when not looping.
	/// </summary>
	public float				mb_fPhase;
	public Fix64 				mb_fPlaySpeed;  // 动画的整体播放速度，动画播放速度、声音播放速度。特效生命周期那些不受mb_fPlaySpeed控制。程序里边还要区分客户端和服务器的动画播放速度TML，尽量让服务器上的播放速度也适应客户端。
	
	public ShadingAnimation() {
		mb_fPlaySpeed = Fix64.Zero;
		mb_fPhase = 0;
	}
	
	public void Init(Transform vModelTransform) { 
		mb_vModelTransform = vModelTransform;
		mb_vModelComponent = vModelTransform.GetComponent<ShadingModel>();
		mb_vAnimationComponent = vModelTransform.GetComponent<Animation>();
		// With a length of 2 this stores 0.5, so one unit of scaled time advances the phase by
		// 0.5.
		mb_fInvLifeTime = 1.0f / mb_fAnimationLength;
		mb_vRuntimeClipName = string.Empty;
		mb_vRuntimeClipGameObject = null;
		
		// Reset runs last because it reads mb_vModelComponent, which is assigned above.
		Reset();
	}
	
	public void Reset() {
		// reset action controlled varied.
		mb_fPhase = 0;
		mb_fPlaySpeed = Fix64.Zero;
		mb_fLastPlayTime = 0;

		// reset animation events.
		for (int iEventIndex = 0; iEventIndex < mb_vGfxEventList.Count; ++ iEventIndex) {
			mb_vGfxEventList[iEventIndex].mb_bIsTrigger = false;
			mb_vGfxEventList[iEventIndex].mb_iGfxID = ShadingHelper.INVALID_GFX_ID;
		}
		for (int iSoundEventIndex = 0; iSoundEventIndex < mb_vSoundEventList.Count; ++ iSoundEventIndex) {
			mb_vSoundEventList[iSoundEventIndex].mb_bIsTrigger = false;
		}

		// reset transform.
		mb_vModelComponent.transform.localPosition = Vector3.zero;
	}
	
	//! iPlaySpeed play speed.
	//! iCurrTime play time.
	public bool Play(Fix64 fPlaySpeed, bool bLoop, bool bForce, bool bAnimation) {
		float fRealTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
		Fix64 fRealTimeFix64 = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
		mb_fPlaySpeed = fPlaySpeed;
		
		// check start or stop.
		if (mb_fLastPlayTime <= 0.001f) {
			mb_fLastPlayTime = fRealTime;
			
			// play animation clip.
			mb_fPhase = 0;
			_startPlayAnimationClip((float)mb_fPlaySpeed, bForce);
		}
		
		// calculate delta time.
		float fDeltaTime = (fRealTime - mb_fLastPlayTime) * (float)mb_fPlaySpeed;
		mb_fLastPlayTime = fRealTime;
		
		// update play time.
		_udpatePlayTime(fDeltaTime);

		// Looping restarts once the phase is 1 or more. Reset zeroes the speed, so it is restored
		// before the clip restarts. Reset also zeroes mb_fLastPlayTime, so the next Play call
		// takes the first-call branch.
		if (mb_fPhase >= 1.0f && bLoop == true) {
			this.Reset();
			mb_fPlaySpeed = fPlaySpeed;
			_startPlayAnimationClip((float)mb_fPlaySpeed, bForce);
		}

		// 更新动作本身的播放速度，有些特效的播放是独立控制速度的，那一部分，不要通过这里更新速度。
		_setModelAnimationClipSpeed((float)mb_fPlaySpeed);

		// bAnimation gates only the transform curves; events and render effects still run.
		if (mb_bAnimTranslate == true && bAnimation == true) {
			_updateTranslateAnim();
		}

		if (mb_bAnimScale == true && bAnimation == true) {
			_updateScaleAnim();
		}

		if (mb_bUseDiffuseColorGradient == true) {
			// 全局颜色渐变	
			// 目前暂时不使用，大部分Shader都可以在动作的时候完成颜色的改变。
		}

		// more effects?
		_updateEvent_Gfx(); // 事件控制的特效
		_updateEvent_Sound();
		// Render effects are updated only in play mode.
		if (Application.isPlaying == true) {
			_updateRd_Effect(); // 一直会发生的特效。
		}

		return true;
	}

	/// <summary>
	/// Undoes the ghost effect and the effects bound to the animation; trigger flags stay set until
	/// Reset.
	/// </summary>
	public void Clear() {
		_clearEvent_Gfx();
		_clearEvent_Sound();
		_clearRd_Effect();
	}

	/// <summary>
	/// Removes the clip added by _allocRuntimeClip from the model and hands its source object back
	/// to the prefab pool.
	/// </summary>
	public void ClearRuntimeClip() {
		if (mb_vRuntimeClipName != string.Empty) {
			mb_vAnimationComponent.RemoveClip(mb_vRuntimeClipName);
		}
		if (mb_vRuntimeClipGameObject != null) {
			ToolKitBasePrefabPoolManager.Instance.Destroy(ToolKitBasePrefabPoolManager.PrefabType.PT_ANIMATION, mb_vRuntimeClipGameObject);
		}
	}
	
	/// <summary>
	/// Takes a pooled animation prefab named by mb_vModelAnimaClipName and copies its clip onto the
	/// model's Animation component under the same name. It remembers both so ClearRuntimeClip can
	/// undo this. A missing clip logs an error and adds nothing.
	/// </summary>
	private void _allocRuntimeClip() {
		GameObject vObject = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_ANIMATION, mb_vModelAnimaClipName, null) as GameObject;
		if (null != vObject) {
			Animation vAnimation = vObject.GetComponent<Animation>();
			AnimationClip vClip =  vAnimation.GetClip(mb_vModelAnimaClipName);
			
			if (vClip == null) {
				ToolKitBaseDebugManager.LogError ("Can't Find Run Time AnimClip" + mb_vModelAnimaClipName);
				return;
			}
			
			mb_vAnimationComponent.AddClip(vClip, mb_vModelAnimaClipName);
			
			mb_vAnimationState = mb_vAnimationComponent[mb_vModelAnimaClipName];
			mb_vRuntimeClipName = mb_vModelAnimaClipName ;
			mb_vRuntimeClipGameObject = vObject;
		}
	}
	
	/// <summary>
	/// Returns without playing if there is no Animation component, no clip name, or no state for
	/// that name.
	/// </summary>
	private void _startPlayAnimationClip(float fSpeed, bool bForce) {
		if (null == mb_vAnimationComponent || mb_vModelAnimaClipName.Length <= 0) {
			return;
		}

		mb_vAnimationState = mb_vAnimationComponent[mb_vModelAnimaClipName];
		
		if (null == mb_vAnimationState) {
			return;
		}
		
		mb_vAnimationState.speed = fSpeed;

		// maybe force to play not cross-fade.
		if (bForce == true) {
			// Rewinding first makes a forced start play from the beginning instead of fading from
			// wherever the clip was.
			mb_vAnimationComponent.Rewind(mb_vModelAnimaClipName);
		}
		// A 0.05 cross-fade smooths the switch from whatever clip was playing before.
		mb_vAnimationComponent.CrossFade(mb_vModelAnimaClipName, 0.05f);
	}	
	
	private void _setModelAnimationClipSpeed(float fSpeed) {
		if (null == mb_vAnimationState) {
			return;
		}
		mb_vAnimationState.speed = fSpeed;
	}

	/// <summary>
	/// The phase grows by the delta times the reciprocal length, so a negative speed moves it
	/// backwards.
	/// </summary>
	private void _udpatePlayTime(float fDeltaTime) {
		mb_fPhase = fDeltaTime*mb_fInvLifeTime + mb_fPhase;
	}
	
	
	private void _updateRd_Effect() {
		int iEffectCount = mb_vRdEffectList.Count;
		for (int iEffectIndex = 0; iEffectIndex < iEffectCount; ++ iEffectIndex) {
			ShadingRenderEffect vEffect = mb_vRdEffectList[iEffectIndex];
			if (vEffect.mb_eType == ShadingRenderEffect.EffectType.GHOST) {	
				_updateRd_Effect_Ghost(vEffect);
			}
		}
	}
	
	private void _updateRd_Effect_Ghost(ShadingRenderEffect vEffect) {
		float fWeight = 0;
		// Without a curve of at least two keys the weight stays 0.
		if (vEffect.mb_vFadeCurve != null && vEffect.mb_vFadeCurve.length >= 2) {
			fWeight = vEffect.mb_vFadeCurve.Evaluate(mb_fPhase);
		}
		
		// The phase is exactly 0 only on the first Play call of a run, because that call's delta
		// is zero. That call turns the ghost on with its colour, power and intensity, and later
		// calls only change its weight.
		if (mb_fPhase.Equals(0f) == true) {
			mb_vModelComponent.EnableGhostEffect(vEffect.mb_vColor, vEffect.mb_fPower, vEffect.mb_fIntensity, fWeight);
		} else {
			mb_vModelComponent.UpdateGhostEffectWeight(fWeight);
		}
	}
	
	// events controlled by time are here
	private void _updateEvent_Gfx() {
		if (null == mb_vModelComponent) {
			return;
		}
		
		int iEventCount = mb_vGfxEventList.Count;
		for (int iEventIndex = 0; iEventIndex < iEventCount; ++ iEventIndex) {
			ShadingAnimationEventFX vFXEvent = mb_vGfxEventList[iEventIndex];
			// not begin or triggered.
			if (vFXEvent.mb_bIsTrigger == true || vFXEvent.mb_fPhase > mb_fPhase) {
				continue;
			}
			
			float fStayTime = vFXEvent.mb_fGfxStayTime;
			// A stay time of 0 or less ties the effect to the animation: it gets the clip length,
			// and it is the kind that Clear removes.
			if (fStayTime <= 0) {	// is when playing.
				fStayTime = mb_fAnimationLength;
			}
			
			// The returned ID is kept so _clearEvent_Gfx can unregister the effect.
			int iGfxID = mb_vModelComponent.AttachGfxByAnimation(vFXEvent.mb_vGfxResName, 
											vFXEvent.mb_vDummyNode, 
											vFXEvent.mb_eAttachedMode, 
											fStayTime,
											vFXEvent.mb_bBindToDummyNode,
											vFXEvent.mb_vAttachedTranslate,
											Quaternion.Euler (vFXEvent.mb_vAttachedRotate),
											vFXEvent.mb_fAttachedScale,
											(float)mb_fPlaySpeed);
			vFXEvent.mb_bIsTrigger = true;
			vFXEvent.mb_iGfxID = iGfxID;
		}
	}

	private void _updateEvent_Sound() {
		if (null == mb_vModelComponent) {
			return;
		}
		for (int iEventIndex = 0; iEventIndex < mb_vSoundEventList.Count; ++ iEventIndex) {
			ShadingAnimationEventSound vSoundEvent = mb_vSoundEventList[iEventIndex];
			
			// not begin or triggered.
			if (vSoundEvent.mb_bIsTrigger == true || vSoundEvent.mb_fPhase > mb_fPhase) {
				continue;
			}
			
			// not effect in editor,
			if (Application.isPlaying == false) {
				string[] vAllSoundRes = vSoundEvent.mb_vSoundResName.Split('|');
				if (vAllSoundRes.Length > 0) {
					vSoundEvent.mb_vSoundResName = vAllSoundRes[0];
				}			
			}
			
			mb_vModelComponent.AttachSound(vSoundEvent.mb_vSoundResName, vSoundEvent.mb_fVolume, vSoundEvent.mb_iLoopCount, null);			
			vSoundEvent.mb_bIsTrigger = true;			// 可以被捕获一次						
		}
	}
	
	private void _clearEvent_Gfx() {
		if (null == mb_vModelComponent) {
			return;
		}
		
		for (int iEventIndex = 0; iEventIndex < mb_vGfxEventList.Count; ++ iEventIndex) {
			ShadingAnimationEventFX vFXEvent = mb_vGfxEventList[iEventIndex];
			// Only fired events with a valid ID are unregistered.
			if (vFXEvent.mb_bIsTrigger == false || vFXEvent.mb_iGfxID == ShadingHelper.INVALID_GFX_ID) {
				continue;
			}
			
			// skip specified effect.
			if (vFXEvent.mb_fGfxStayTime > 0) {
				continue;
			}

			ShadingGfxManager.Instance.UnRegisterActiveGfx(vFXEvent.mb_iGfxID);
			vFXEvent.mb_iGfxID = ShadingHelper.INVALID_GFX_ID;
		}
	}
	
	private void _clearEvent_Sound() {
		if (null == mb_vModelComponent) {
			return;
		}
	}
	
	private void _clearRd_Effect() {
		int iEffectCount = mb_vRdEffectList.Count;
		for (int iEffectIndex = 0; iEffectIndex < iEffectCount; ++ iEffectIndex) {
			ShadingRenderEffect vEffect = mb_vRdEffectList[iEffectIndex];
			if (vEffect.mb_eType == ShadingRenderEffect.EffectType.GHOST) {	
				_clearRd_Effect_Ghost(vEffect);
			}
		}		
	}
	
	private void _clearRd_Effect_Ghost(ShadingRenderEffect vEffect) {
		mb_vModelComponent.DisableGhostEffect();
	}	
	
	
	private void _updateTranslateAnim() {
		if (null == mb_vModelComponent) {
			return;
		}
		
		// Axes without a curve of at least two keys stay 0.
		Vector3 vTranslate = Vector3.zero;
		if (mb_vTranslateAnimCurve_PosX != null && mb_vTranslateAnimCurve_PosX.length >= 2) {
			vTranslate.x = mb_vTranslateAnimCurve_PosX.Evaluate(mb_fPhase);	
		}

		if (mb_vTranslateAnimCurve_PosZ != null && mb_vTranslateAnimCurve_PosZ.length >= 2) {
			vTranslate.z = mb_vTranslateAnimCurve_PosZ.Evaluate(mb_fPhase);
		}

		if (mb_vTranslateAnimCurve_PosY != null && mb_vTranslateAnimCurve_PosY.length >= 2) {
			vTranslate.y = mb_vTranslateAnimCurve_PosY.Evaluate(mb_fPhase);
		}

		// if in editor, the game is not actual, so mb_vAnimTranslateCallBack is not used.
		if (Application.isPlaying == true) {
			if (mb_vModelComponent.mb_vAnimTranslateCallBack != null) {
				mb_vModelComponent.mb_vAnimTranslateCallBack(new Vector3d(vTranslate));
			}
		} else {
			mb_vModelComponent.transform.localPosition = vTranslate;
		}
	}
	
	private void _updateScaleAnim() {
		if (null == mb_vModelComponent) {
			return;
		}
		
		// An axis without a usable curve keeps the model's current scale, so only the animated
		// axes change.
		float fScaleX = 1.0f;
		if (mb_vScaleAnimCurve_X != null && mb_vScaleAnimCurve_X.length >= 2) {
			fScaleX = mb_vScaleAnimCurve_X.Evaluate(mb_fPhase);
		} else {
			fScaleX = mb_vModelComponent.transform.localScale.x;
		}
		
		float fScaleY = 1.0f;
		if (mb_vScaleAnimCurve_Y != null && mb_vScaleAnimCurve_Y.length >= 2) {
			fScaleY = mb_vScaleAnimCurve_Y.Evaluate(mb_fPhase);
		} else {
			fScaleY = mb_vModelComponent.transform.localScale.y;
		}
		
		float fScaleZ = 1.0f;
		if (mb_vScaleAnimCurve_Z != null && mb_vScaleAnimCurve_Z.length >= 2) {
			fScaleZ = mb_vScaleAnimCurve_Z.Evaluate(mb_fPhase);
		} else {
			fScaleZ = mb_vModelComponent.transform.localScale.z;
		}
		
		Vector3 vScale = new Vector3(fScaleX, fScaleY, fScaleZ);
		mb_vModelComponent.transform.localScale = vScale;
	}
	
	/// <summary>
	/// Poses the model at the current phase by sampling the clip at phase times length; for
	/// example, phase 0.5 of a clip of length 2 samples at 1.
	/// </summary>
	private void _playAnimationInEditorMode() {
		if (null == mb_vAnimationComponent || mb_vModelAnimaClipName.Length <= 0) {
			return;
		}
		
		AnimationClip vAnimation = mb_vAnimationComponent.GetClip(mb_vModelAnimaClipName);
		if (null == vAnimation) {
			return;
		}
		
		mb_vModelTransform.gameObject.SampleAnimation(vAnimation, (mb_fPhase * mb_fAnimationLength));
	}
}
