/*
 * Implements the per-unit state units that a StateControllerBase drives: death, deploy, idle,
 * quick chase and skill. Each Init stamps mb_iStateType from the StateType enum. StateStart sets
 * up animation and movement. StateProcess runs on every controller update and returns a
 * StateProcessResult that decides whether the controller may switch, and StateEnd hands back to
 * the base. Most callbacks re-read the attribute speed rate, store it with SetStateUpdateSpeedRate
 * and read back GetStateUpdateSpeed (base speed times rate) to scale animation and movement.
 * Values that must outlive one call are kept as controller runtime parameters, because one unit
 * instance from the factory can serve several controllers.
 */
using UnityEngine;


/// <summary>
/// 被动物件的死亡状态元
/// </summary>
public class AOStateUnitNPCDead : AOStateUnitBase
{
	public AOStateUnitNPCDead() {}


	// 使用前的默认初始化
	public override void Init() {
		base.Init();
		mb_iStateType	= (int)StateUnitFactory.StateType.StateType_NPC_DEAD;
	}


	// 状态开始通知（当进入状态时）
	public	override	void	StateStart(	StateControllerBase	vStateController,
										Fix64				fCurrentTime,
										Fix64				fDeltaTime) {
		// The guard returns before base.StateStart, so without a controller or an object none of
		// the death sequence runs, including the LET_DEAD event.
		if( null == vStateController ||
			null == mb_vActiveObject ) {
			return;
		}

		base.StateStart( vStateController, fCurrentTime, fDeltaTime );
		
		// 停止移动
		mb_vActiveObject.mb_vTransControl.MoveSpeed		= Fix64.Zero;

		// The death effect is chosen in priority order. A special effect named by the last-hitting
		// skill always wins and no roll is made. Otherwise the unit's own effect is used only when
		// the random roll comes in below mb_iConfig_SpecDeathGfxRate, so larger rates pass more
		// rolls. If neither applies, the DEAD animation plays instead.
		bool	bNeedSpecDeathGfx	= false;
		string	vDeathGfxName		= string.Empty;

		int	iActiveObjectType	= mb_vActiveObject.mb_iConfig_ActiveObjectType;
		if(	mb_vActiveObject.mb_vLastHitSkillDeadthGfxName != GameControllerHelper.INVALID_STRING
		) {
			// 如果最后一个击中的技能定义了特殊死亡特效，则使用最后一个的该死亡特效，跳过指定单位的死亡特效
			bNeedSpecDeathGfx	= true;
			vDeathGfxName		= mb_vActiveObject.mb_vLastHitSkillDeadthGfxName;
		}
		else if(	mb_vActiveObject.mb_vConfig_SpecDeathGfxName	!= GameControllerHelper.INVALID_STRING
		) {
			// 最后一个技能没有定义死亡特效时，则使用该角色的死亡特效，当该角色设定了死亡特效时跳过系统死亡特效的概率
			int	iRandom	= ToolKitBaseHelper.RandomInt( 0, GameControllerHelper.MAX_RATE_NUMBER );
			// The special death audio plays only on this roll-based branch, not when the
			// skill-supplied effect is used.
			if( iRandom < mb_vActiveObject.mb_iConfig_SpecDeathGfxRate ) {
				// 满足概率时，使用该角色的特殊死亡特效
				bNeedSpecDeathGfx	= true;
				vDeathGfxName		= mb_vActiveObject.mb_vConfig_SpecDeathGfxName;
                
                //其他特效死亡音效播放
                GameControllerHelper.PlaySpecDeathAudio(mb_vActiveObject);

            }
		}

		// The effect path attaches the effect and hides the model in place of starting the DEAD
		// clip. StateProcess below still calls PlayAnimation with DEAD on every update for both
		// paths.
		if( bNeedSpecDeathGfx ) {
			// 使用特殊死亡特效需要做的操作

			// 播放单位的指定死亡特效
			if( null != mb_vActiveObject.mb_vShadingData ) {
				mb_vActiveObject.mb_vShadingData.AttachGfx(	vDeathGfxName,
															string.Empty,
															ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE,
															2.0f,
															false,
                                                            Vector3.zero,
                                                            Quaternion.identity,
															mb_vActiveObject.mb_fConfig_GfxScale,
															3.0f );
			}

			// 隐藏单位
			mb_vActiveObject.HideShadingData();

		}
		else {
			// 播放死亡动作
			Fix64	fAttributeSpeedRate	= GameControllerHelper.GetAttriButeSpeedRate( mb_vActiveObject );

			// The rate is stored before the speed is read, because GetStateUpdateSpeed multiplies
			// the base speed by this rate. With a base of 1 and a rate of 1.5, the clip plays at
			// 1.5.
			vStateController.SetStateUpdateSpeedRate( fAttributeSpeedRate );
			Fix64	fUpdateSpeed	= vStateController.GetStateUpdateSpeed();

			mb_vActiveObject.PlayAnimation( ShadingModel.AnimationType.DEAD,
											fUpdateSpeed,
											false,
											true );
		}

		// The obstacle is switched off on both the effect path and the animation path.
		mb_vActiveObject.mb_vShadingData.EnableObstacle( false );

		// 物件被死亡的逻辑事件触发
		LogicEventManager.Instance.TriggerLogicEvent(	LogicEventManager.LogicEventType.LET_DEAD,
														mb_vActiveObject );



	}


	// 状态处理通知（在状态启动和结束之间每帧调用）
	public override StateUnitBase.StateProcessResult StateProcess(	StateControllerBase	vStateController,
																	Fix64				fCurrentTime,
																	Fix64				fDeltaTime,
																	Fix64				fStateProcessTime) {
		// Returning CANFINISH even on the guard lets the controller leave this state once another
		// state is queued.
		if( null == vStateController ||
			null == mb_vActiveObject ) {
			return StateUnitBase.StateProcessResult.PROCESS_CANFINISH;
		}

		base.StateProcess( vStateController, fCurrentTime, fDeltaTime, fStateProcessTime );

		Fix64	fAttributeSpeedRate	= GameControllerHelper.GetAttriButeSpeedRate( mb_vActiveObject );

		vStateController.SetStateUpdateSpeedRate( fAttributeSpeedRate );
		Fix64	fUpdateSpeed	= vStateController.GetStateUpdateSpeed();

		// 停止移动
		mb_vActiveObject.mb_vTransControl.MoveSpeed = Fix64.Zero;

		mb_vActiveObject.PlayAnimation(	ShadingModel.AnimationType.DEAD,
										fUpdateSpeed,
										false,
										false );
		// CANFINISH makes UpdateController switch only when a next state other than NONE and other
		// than DEAD is queued. With nothing queued, the unit stays dead and keeps re-playing the
		// DEAD clip.
		return StateUnitBase.StateProcessResult.PROCESS_CANFINISH;
	}


	// 状态结束通知（当推出状态时）
	public	override	void	StateEnd(	StateControllerBase	vStateController,
											Fix64				fCurrenTime,
											Fix64				fDeltaTime) {
		base.StateEnd( vStateController, fCurrenTime, fDeltaTime );
	}

}
/// <summary>
/// 被动物件的布置状态元，表示卡牌被布置还未生效阶段
/// </summary>
public class AOStateUnitNPCDeploy : AOStateUnitBase
{
	public AOStateUnitNPCDeploy() {}


	// 使用前的默认初始化
	public override void Init() {
		base.Init();
		mb_iStateType	= (int)StateUnitFactory.StateType.StateType_NPC_DEPLOY;
	}


	// 状态开始通知（当进入状态时）
	public	override void StateStart(	StateControllerBase	vStateController,
										Fix64				fCurrentTime,
										Fix64				fDeltaTime) {
		if( null == vStateController ||
			null == mb_vActiveObject ) {
			return;
		}

		base.StateStart( vStateController, fCurrentTime, fDeltaTime );

		//计算状态机重的参数状态持续时间
		ActiveObjectNPC npc = mb_vActiveObject as ActiveObjectNPC;
        ShadingModel.AnimationType vAniType = ShadingModel.AnimationType.BORN;
        // The deploy hold excludes the BORN clip length. For example, a deploy time of 3 and a
        // BORN clip of 1.2 give 1.8. If the clip is longer than the deploy time, the result is
        // negative and StateProcess finishes on its first update.
        float AniLength = mb_vActiveObject.GetAnimationLength(vAniType);
        //参数 状态持续时间
        Fix64 fprocessTime = npc.mb_fDeployTime - (Fix64)AniLength;

        // The length is kept on the controller rather than in a field, because this unit instance
        // can be shared between controllers.
        vStateController.SetRunTimeParameter("DeployLength", fprocessTime);
	}


	// 状态处理通知（在状态启动和结束之间每帧调用）
	public	override StateUnitBase.StateProcessResult StateProcess(	StateControllerBase	vStateController,
																	Fix64				fCurrentTime,
																	Fix64				fDeltaTime,
																	Fix64				fStateProcessTime) {
		if( null == vStateController ||
			null == mb_vActiveObject ) {
			return StateUnitBase.StateProcessResult.PROCESS_CANFINISH;
		}

		base.StateProcess( vStateController, fCurrentTime, fDeltaTime, fStateProcessTime );

		//布阵持续时间到，切换状态
		Fix64 DeployLenth = vStateController.GetRunTimeParameter("DeployLength");

		// fStateProcessTime is the controller's speed-scaled time since entry. This state never
		// sets a rate, and the controller resets speed and rate to one on entry, so the hold runs
		// at normal speed unless something else changes it. FINISH switches to the queued state,
		// or to the default when none is queued.
		if (fStateProcessTime >= DeployLenth)
		    return StateUnitBase.StateProcessResult.PROCESS_FINISH;


		// 每帧保持
		return StateUnitBase.StateProcessResult.PROCESS_HOLD;
	}


	// 状态结束通知（当推出状态时）
	public	override	void	StateEnd(	StateControllerBase	vStateController,
											Fix64				fCurrenTime,
											Fix64				fDeltaTime) {
		base.StateEnd( vStateController, fCurrenTime, fDeltaTime );
	}


}

/// <summary>
/// 主动物件待机状态元
/// </summary>
public class AOStateUnitNPCIdel : AOStateUnitBase
{
	public AOStateUnitNPCIdel() {}


	// 使用前的默认初始化
	public override void Init() {
		base.Init();
		mb_iStateType	= (int)StateUnitFactory.StateType.StateType_NPC_IDLE;
	}


	// 状态开始通知（当进入状态时）
	public	override	void	StateStart(	StateControllerBase	vStateController,
										Fix64				fCurrentTime,
										Fix64				fDeltaTime) {
		if( null == vStateController ||
			null == mb_vActiveObject ) {
			return;
		}

		base.StateStart( vStateController, fCurrentTime, fDeltaTime );

		Fix64	fAttributeSpeedRate	= GameControllerHelper.GetAttriButeSpeedRate( mb_vActiveObject );

		vStateController.SetStateUpdateSpeedRate( fAttributeSpeedRate );
		Fix64	fUpdateSpeed	= vStateController.GetStateUpdateSpeed();

		// IDLE is played looped (third argument true), while the one-shot states in this file pass
		// false.
		mb_vActiveObject.PlayAnimation(	ShadingModel.AnimationType.IDLE,
										fUpdateSpeed,
										true,
										false );
		mb_vActiveObject.mb_vTransControl.MoveSpeed	= Fix64.Zero;

	}


	// 状态处理通知（在状态启动和结束之间每帧调用）
	public	override StateUnitBase.StateProcessResult StateProcess(	StateControllerBase	vStateController,
																	Fix64				fCurrentTime,
																	Fix64				fDeltaTime,
																	Fix64				fStateProcessTime) {
		if( null == vStateController ||
			null == mb_vActiveObject ) {
			return StateUnitBase.StateProcessResult.PROCESS_CANFINISH;
		}

		mb_vActiveObject.mb_vTransControl.MoveSpeed		= Fix64.Zero;

		base.StateProcess( vStateController, fCurrentTime, fDeltaTime, fStateProcessTime );

		Fix64	fAttributeSpeedRate	= GameControllerHelper.GetAttriButeSpeedRate( mb_vActiveObject );

		vStateController.SetStateUpdateSpeedRate( fAttributeSpeedRate );
		Fix64	fUpdateSpeed	= vStateController.GetStateUpdateSpeed();

		// Returning CANFINISH keeps idle running until SetNextState queues a different type; the
		// next UpdateController then switches.
		mb_vActiveObject.PlayAnimation(	ShadingModel.AnimationType.IDLE,
										fUpdateSpeed,
										true,
										false );
		// 永远不结束，由外部控制切入其他状态元
		return StateUnitBase.StateProcessResult.PROCESS_CANFINISH;
	}

	// 状态结束通知（当推出状态时）
	public	override	void	StateEnd(	StateControllerBase	vStateController,
											Fix64				fCurrenTime,
											Fix64				fDeltaTime) {
		base.StateEnd( vStateController, fCurrenTime, fDeltaTime );
	}

}


/// <summary>
/// 主动物件快速追赶状态元
/// </summary>
public class AOStateUnitNPCQuickChase : AOStateUnitBase
{
	public AOStateUnitNPCQuickChase() {}


	// 使用前的默认初始化
	public override void Init() {
		base.Init();
		mb_iStateType	= (int)StateUnitFactory.StateType.StateType_NPC_QUICK_CHASE;
	}


	// 状态开始通知（当进入状态时）
	public	override	void	StateStart(	StateControllerBase	vStateController,
										Fix64				fCurrentTime,
										Fix64				fDeltaTime) {
		if( null == vStateController ||
			null == mb_vActiveObject ) {
			return;
		}

		base.StateStart( vStateController, fCurrentTime, fDeltaTime );


		// 快速追赶需要读表中的加速倍数，这里只处理快速追赶状态
		LogicEvent	vLogicEvent	= LogicEventManager.Instance.FindEventByCharType(	LogicEventManager.LogicEventType.LET_QUICK_RUN,
																					mb_vActiveObject.mb_iCharType );
		// This requires FindEventByCharType to return an LET_QUICK_RUN event for this
		// mb_iCharType, and its config parameter must parse as a number. The result is not checked
		// before use.
		Fix64			fQuickRunMultiple	= Fix64.Parse( vLogicEvent.mb_vConfig_EventPara );
		
		Fix64			fAttributeSpeedRate	= GameControllerHelper.GetAttriButeSpeedRate( mb_vActiveObject );

		vStateController.SetStateUpdateSpeedRate( fAttributeSpeedRate );
		Fix64	fUpdateSpeed	= vStateController.GetStateUpdateSpeed();

		// Move speed is update speed times multiplier times attribute speed. For example, 1 × 2 ×
		// 3 gives 6. Rotation is scaled by the same two factors against the configured rotation
		// speed.
		mb_vActiveObject.mb_vTransControl.MoveSpeed	= fUpdateSpeed * fQuickRunMultiple * GameControllerHelper.GetAttriButeSpeed( mb_vActiveObject );
		mb_vActiveObject.mb_vTransControl.RotateSpeed = fUpdateSpeed * fQuickRunMultiple * mb_vActiveObject.mb_fConfig_RotSpeed;
		ShadingModel.AnimationType vAniType = ShadingModel.AnimationType.SKILL_1;

        mb_vActiveObject.PlayAnimation(	vAniType,
		                               	fUpdateSpeed,
		                               	false,
		                               	true );
		
		// The parsed multiplier is cached on the controller, so StateProcess reads it back instead
		// of looking up and parsing the event every update.
		vStateController.SetRunTimeParameter( GameControllerHelper.QUICK_CHASE_RUNTIME_PARA, fQuickRunMultiple );
	}


	// 状态处理通知（在状态启动和结束之间每帧调用）
	public	override StateUnitBase.StateProcessResult StateProcess(	StateControllerBase	vStateController,
																	Fix64				fCurrentTime,
																	Fix64				fDeltaTime,
																	Fix64				fStateProcessTime) {
		if( null == vStateController ||
			null == mb_vActiveObject ) {
			return StateUnitBase.StateProcessResult.PROCESS_CANFINISH;
		}

		base.StateProcess( vStateController, fCurrentTime, fDeltaTime, fStateProcessTime );


		// 快速追赶需要读表中的加速倍数，这里只处理快速追赶状态
		Fix64			fQuickRunMultiple	= vStateController.GetRunTimeParameter( GameControllerHelper.QUICK_CHASE_RUNTIME_PARA );
		Fix64			fAttributeSpeedRate	= GameControllerHelper.GetAttriButeSpeedRate( mb_vActiveObject );

		vStateController.SetStateUpdateSpeedRate( fAttributeSpeedRate );
		Fix64	fUpdateSpeed	= vStateController.GetStateUpdateSpeed();

		mb_vActiveObject.mb_vTransControl.MoveSpeed	= fUpdateSpeed * fQuickRunMultiple * GameControllerHelper.GetAttriButeSpeed( mb_vActiveObject );
		mb_vActiveObject.mb_vTransControl.RotateSpeed = fUpdateSpeed * fQuickRunMultiple * mb_vActiveObject.mb_fConfig_RotSpeed;
		ShadingModel.AnimationType vAniType = ShadingModel.AnimationType.SKILL_1;

		mb_vActiveObject.PlayAnimation( vAniType,
										fUpdateSpeed,
										true,
										false );
		// HOLD stops UpdateController from switching at all, so a queued SetNextState is ignored.
		// The state can only be left through FixCurrentState, which still calls StateEnd.
		return StateUnitBase.StateProcessResult.PROCESS_HOLD;
	}


	// 状态结束通知（当推出状态时）
	public	override	void	StateEnd(	StateControllerBase	vStateController,
											Fix64				fCurrenTime,
											Fix64				fDeltaTime) {
		// 触发快速奔跑的逻辑事件
		LogicEventManager.Instance.TriggerLogicEvent(	LogicEventManager.LogicEventType.LET_QUICK_RUN,
														mb_vActiveObject );

		// LET_QUICK_RUN is triggered on every exit path that calls StateEnd, before the base end.
		// Those paths are a normal switch, FixCurrentState and EndController.
		base.StateEnd( vStateController, fCurrenTime, fDeltaTime );
	}


}
/// <summary>
/// 技能状态元
/// </summary>
public class AOStateUnitSkillState : AOStateUnitBase
{
	public AOStateUnitSkillState() {}


	// 使用前的默认初始化
	public override void Init() {
		base.Init();
		mb_iStateType	= (int)StateUnitFactory.StateType.StateType_SkillState;
	}


	// 状态开始通知（当进入状态时）
	public	override	void	StateStart(	StateControllerBase	vStateController,
										Fix64				fCurrentTime,
										Fix64				fDeltaTime) {
		if( null == vStateController ||
			null == mb_vActiveObject ) {
			return;
		}

		base.StateStart( vStateController, fCurrentTime, fDeltaTime );

		ShadingModel.AnimationType vAniType = ShadingModel.AnimationType.IDLE;
		Fix64			fAttributeSpeedRate	= GameControllerHelper.GetAttriButeSpeedRate( mb_vActiveObject );

		vStateController.SetStateUpdateSpeedRate( fAttributeSpeedRate );
		Fix64	fUpdateSpeed	= vStateController.GetStateUpdateSpeed();
        if (mb_vActiveObject.mb_vShadingData.ContainAnimation(vAniType))
        {
            mb_vActiveObject.PlayAnimation(vAniType, fUpdateSpeed, true, false);
        }
        else 
        {
            mb_vActiveObject.PlayAnimation(ShadingModel.AnimationType.IDLE, fUpdateSpeed, true, false);
        }

		// 停止移动
		mb_vActiveObject.mb_vTransControl.MoveSpeed		= Fix64.Zero;
	}

	// 状态处理通知（在状态启动和结束之间每帧调用）
	public	override StateUnitBase.StateProcessResult StateProcess(	StateControllerBase	vStateController,
																	Fix64				fCurrentTime,
																	Fix64				fDeltaTime,
																	Fix64				fStateProcessTime) {
		if( null == vStateController ||
			null == mb_vActiveObject ) {
			return StateUnitBase.StateProcessResult.PROCESS_CANFINISH;
		}

		base.StateProcess( vStateController, fCurrentTime, fDeltaTime, fStateProcessTime );
		// Movement is forced to zero on every update, so a speed set elsewhere does not carry into
		// this state.
		mb_vActiveObject.mb_vTransControl.MoveSpeed		= Fix64.Zero;

		Fix64	fAttributeSpeedRate	= GameControllerHelper.GetAttriButeSpeedRate( mb_vActiveObject );

		vStateController.SetStateUpdateSpeedRate( fAttributeSpeedRate );
		Fix64	fUpdateSpeed	= vStateController.GetStateUpdateSpeed();

		mb_vActiveObject.PlayAnimation(	ShadingModel.AnimationType.IDLE,
										fUpdateSpeed,
										true,
										false );

		// 永远不结束，由外部控制切入其他状态元
		if( mb_vActiveObject.mb_bIsDead ) {
			// While the object is alive, HOLD blocks any queued state. Once mb_bIsDead is set,
			// CANFINISH lets a queued different state take over on the same update.
			return StateUnitBase.StateProcessResult.PROCESS_CANFINISH;
		}

		return StateUnitBase.StateProcessResult.PROCESS_HOLD;
	}


	// 状态结束通知（当推出状态时）
	public	override	void	StateEnd(	StateControllerBase	vStateController,
											Fix64				fCurrenTime,
											Fix64				fDeltaTime) {
		base.StateEnd( vStateController, fCurrenTime, fDeltaTime );
	}

}
