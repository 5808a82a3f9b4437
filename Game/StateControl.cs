/*
 * Implements a tick-driven state machine that runs one StateUnitBase at a time, chosen by integer
 * type. Units come from the controller's own map, filled from the singleton StateUnitFactory
 * through _addStateToMap, or from SkillManager for skill ids. The expected order is
 * InitStateController or ReUse, then adding states and setting mb_eDefaultStateType, then
 * StartController, then UpdateController on every tick and EndController at the end. SetNextState
 * only queues a type, which the current unit's StateProcessResult accepts or defers, while
 * FixCurrentState switches at once. Before every Start, Process and End call, the virtual
 * _prepareStateRuntimeData hook runs so shared unit instances can be given this controller's data.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


/// <summary>
/// 状态控制器基类
/// 维护状态元表
/// </summary>
public class StateControllerBase : MonoBehaviour
{
	// 当前状态类型
	public	int				mb_eCurrentStateType;
	// 当前状态指针
	public	StateUnitBase	mb_vCurrentState;
	// 下个状态类型（如果该值为空则维持），该值为StateType类型
	// 即使该值与mb_eCurrentStateType相同，预期的当前状态也会在下一次Update中进入初始化阶段
	// 如果该值设为mb_eCurrentStateType且当前状态不能FINISH是不会触发切换状态的
	public	int			mb_eNextStateType;


	// 控制器维护的Defalut状态，state_type，StateUnitBase *
	protected	int						mb_eDefaultStateType;
	// 上次更新时间
	protected	Fix64					mb_fLastUpdateTime;
	// 当前状态开始更新的时间
	protected	Fix64					mb_fCurrentStateStartTime;			
	// 当前状态开始后累计的处理时间（即NPC状态机参考的时间轴）
	protected	Fix64					mb_fCurrentStateProcessTime;

	// 当前状态的基准更新速度
	public		Fix64					mb_fCurrentStateUpdateSpeed;
	// 当前状态的系数速度，即状态受其他状态OVERRIDE后而获得的系数，会覆盖速度系数
	public		Fix64					mb_fCurrentStateUpdateSpeedRate;
	// 控制器包含的状态集合，state_type，StateUnitBase *
	protected	Hashtable				mb_vStateMap		= new Hashtable();
	// 控制器维护的运行时参数
	protected	Dictionary<string, Fix64>		mb_vfRunTimeParameters	= new Dictionary<string, Fix64>();


	public	virtual	void	InitStateController() {
		// This resets the default to NONE, so a derived controller must set mb_eDefaultStateType
		// after calling here, or StartController will fail its lookup.
		mb_eDefaultStateType	= (int)StateUnitFactory.StateType.StateType_NONE;
		ReUse();
	}

	/// <summary>
	/// 状态控制器的复用
	/// </summary>
	public	virtual void ReUse() {
		// Registered states are dropped here, so a reused controller must add its states again.
		// mb_eDefaultStateType is not touched.
		mb_vStateMap.Clear();
		mb_vfRunTimeParameters.Clear();

		mb_eCurrentStateType		= (int)StateUnitFactory.StateType.StateType_NONE;
		mb_vCurrentState			= null;

		mb_eNextStateType			= (int)StateUnitFactory.StateType.StateType_NONE;
		mb_fLastUpdateTime			= Fix64.Zero;
		mb_fCurrentStateStartTime	= Fix64.Zero;
		mb_fCurrentStateProcessTime	= Fix64.Zero;
		mb_fCurrentStateUpdateSpeed	= Fix64.One;
		mb_fCurrentStateUpdateSpeedRate	= Fix64.One;
	}


	/// <summary>
	/// 启动状态控制器（通常在进入游戏进入流程时需要调用）
	/// </summary>
	public	virtual	void 	StartController( Fix64 fCurrentTime ) {
		// 刷新当前的状态为Defalut状态元
		mb_eCurrentStateType		= mb_eDefaultStateType;
		mb_vCurrentState			= _findState( mb_eCurrentStateType );
		// On failure, mb_vCurrentState stays null. UpdateController then starts with a FINISH
		// result and tries to switch to the queued or default state on every update.
		if( null == mb_vCurrentState ) {
			ToolKitBaseDebugManager.LogError( "未找到默认状态元" + mb_eDefaultStateType + "，无法启动状态机" );
			return;
		}

		mb_fLastUpdateTime			= fCurrentTime;
		mb_fCurrentStateStartTime	= fCurrentTime;
		mb_fCurrentStateProcessTime	= Fix64.Zero;
		mb_fCurrentStateUpdateSpeed	= Fix64.One;
		mb_fCurrentStateUpdateSpeedRate	= Fix64.One;

		// 为状态准备运行时数据
		_prepareStateRuntimeData( mb_vCurrentState );

		// 调用当前状态的开始
		mb_vCurrentState.StateStart( this, fCurrentTime, Fix64.Zero );
	}


	/// <summary>
	/// 更新状态控制器的处理，调用时会调用当前状态元的Process函数，同时控制下一个状态元切入
	/// </summary>
	public	virtual void UpdateController( Fix64 fCurrentTime ) {
		// 以下基本不会出现，暂时做预防处理
		Fix64	fDeltaTime	= Fix64.Max( Fix64.Zero, fCurrentTime - mb_fLastUpdateTime );

		// 叠加状态机处理时间
		Fix64 fUpdateSpeed	= GetStateUpdateSpeed();
		// Speed is read before StateProcess runs, so a rate the unit sets inside StateProcess only
		// affects the next tick. For example, a delta of 0.1 with speed 1 and rate 0.5 adds 0.05.
		mb_fCurrentStateProcessTime = fDeltaTime * fUpdateSpeed + mb_fCurrentStateProcessTime;

		mb_fLastUpdateTime		= fCurrentTime;

		// 状态处理结果
		StateUnitBase.StateProcessResult results	= StateUnitBase.StateProcessResult.PROCESS_FINISH;

		// 每帧刷新控制器的当前状态
		if( null != mb_vCurrentState ) {
			_prepareStateRuntimeData( mb_vCurrentState );
			results	= mb_vCurrentState.StateProcess( this, fCurrentTime, fDeltaTime, mb_fCurrentStateProcessTime );
		}

		// 目前状态State_FINISH需要切换状态，如果没有设定则切回源状态，如果无源状态则切Default状态
		bool	bSwitchState	= false;
		// FINISH always switches. CANFINISH switches only to a queued type that differs from the
		// current one. REFRESH re-enters the current type. HOLD and any other value keep the
		// current state and leave the queue untouched.
		switch( results ) {
		case StateUnitBase.StateProcessResult.PROCESS_FINISH:
			// 下个状态还未设置则只接回默认状态
			bSwitchState	= true;
			break;
		case StateUnitBase.StateProcessResult.PROCESS_CANFINISH:
			// 如果下个状态处理结果可以切换，则切换
			if( mb_eNextStateType != (int)StateUnitFactory.StateType.StateType_NONE &&
				mb_eNextStateType != mb_eCurrentStateType ) {
				bSwitchState = true;
			}
			break;
		case StateUnitBase.StateProcessResult.PROCESS_REFRESH:
			// Queuing the current type makes the lookup return the same unit, so it is ended and
			// restarted with its process time reset.
			mb_eNextStateType = mb_eCurrentStateType;
			bSwitchState	= true;
			break;
		default:
			break;
		}

		// 状态切换
		if( bSwitchState ) {
			// 结束之前的状态
			if( null != mb_vCurrentState ) {
				_prepareStateRuntimeData( mb_vCurrentState );
				mb_vCurrentState.StateEnd( this, fCurrentTime, fDeltaTime );
			}

			// With nothing queued, the controller falls back to the default. If the current state
			// is the default, it is ended and restarted.
			if( (int)StateUnitFactory.StateType.StateType_NONE == mb_eNextStateType ) {
				mb_eNextStateType = mb_eDefaultStateType;
			}

			// 开始下个状态
			mb_vCurrentState			= _findState( mb_eNextStateType );
			// The old state has already ended, but both type fields keep their old values. The
			// next update sees a null state, gets FINISH, and retries the same queued type.
			if( null == mb_vCurrentState ) {
				ToolKitBaseDebugManager.LogError( "未找到状态元" + mb_eNextStateType + "，无法切换状态机" );
				return;
			}

			mb_eCurrentStateType		= mb_eNextStateType;
			mb_eNextStateType			= (int)StateUnitFactory.StateType.StateType_NONE;

			mb_fCurrentStateStartTime	= fCurrentTime;
			mb_fCurrentStateProcessTime	= Fix64.Zero;
			mb_fCurrentStateUpdateSpeed	= Fix64.One;
			mb_fCurrentStateUpdateSpeedRate	= Fix64.One;

			_prepareStateRuntimeData( mb_vCurrentState );
			// The entering state always gets a zero delta time.
			mb_vCurrentState.StateStart( this, fCurrentTime, Fix64.Zero );
		}
	}


	/// <summary>
	/// 结束状态控制器，调用时会调用当前状态元的End函数
	/// </summary>
	public	virtual	void	EndController( Fix64 fCurrentTime ) {
		// 以下基本不会出现，暂时做预防处理
		Fix64	fDeltaTime	= Fix64.Max( Fix64.Zero, fCurrentTime - mb_fLastUpdateTime );

		// This calls StateEnd only; the current state, its type and the timers are left as they
		// are.
		if( null != mb_vCurrentState ) {
			_prepareStateRuntimeData( mb_vCurrentState );
			mb_vCurrentState.StateEnd( this, fCurrentTime, fDeltaTime );
		}
	}


	/// <summary>
	/// 下次更新时切换到指定状态，其最终是否生效还要看当前状态中是否处理
	/// </summary>
	public	void	SetNextState( int iStateType ) {
		// 不支持重复切入
		if( iStateType == mb_eCurrentStateType ) {
			// Queuing the current type is ignored, so a unit re-enters itself only by returning
			// REFRESH. A different type overwrites any earlier queued one, so the last caller
			// wins.
			return;
		}

		// 不支持重复切入
		if( iStateType == mb_eNextStateType ) {
			return;
		}

		mb_eNextStateType = iStateType;
	}

	/// <summary>
	/// 立刻切换到指定状态元，调用强制切换当前状态元
	/// </summary>
	public	void	FixCurrentState( int iStateType, Fix64 fCurrentTime ) {
		// 不支持重复切入
		if( iStateType == mb_eCurrentStateType ) {
			return;
		}

		// 以下基本不会出现，暂时做预防处理
		Fix64	fDeltaTime	= Fix64.Max( Fix64.Zero, fCurrentTime - mb_fLastUpdateTime );
		// The last update time is advanced here, so the next UpdateController measures its delta
		// from this switch.
		mb_fLastUpdateTime	= fCurrentTime;

		// 结束之前的状态
		if( null != mb_vCurrentState ) {
			_prepareStateRuntimeData( mb_vCurrentState );
			mb_vCurrentState.StateEnd( this, fCurrentTime, fDeltaTime );
		}

		if( iStateType == (int)StateUnitFactory.StateType.StateType_NONE ) {
			// NONE is mapped to the default only after the old state has ended, so the default is
			// always entered freshly.
			iStateType = mb_eDefaultStateType;
		}
		
		// 开始下个状态
		mb_eNextStateType			= (int)StateUnitFactory.StateType.StateType_NONE;
		mb_eCurrentStateType		= iStateType;
		mb_vCurrentState			= _findState( mb_eCurrentStateType );
		// On a failed lookup, mb_eCurrentStateType already holds the new type while the state is
		// null. The next UpdateController then gets FINISH and falls back to the default.
		if( null == mb_vCurrentState ) {
			ToolKitBaseDebugManager.LogError( "未找到状态元" + mb_eCurrentStateType + "，无法切换状态机" );
			return;
		}

		mb_fCurrentStateStartTime	= fCurrentTime;
		mb_fCurrentStateProcessTime	= Fix64.Zero;
		// Like UpdateController, this resets both the speed and the rate to one, so the new state
		// starts at normal speed until it sets its own rate in StateStart.
		mb_fCurrentStateUpdateSpeed	= Fix64.One;
		mb_fCurrentStateUpdateSpeedRate	= Fix64.One;

		_prepareStateRuntimeData( mb_vCurrentState );
		mb_vCurrentState.StateStart( this, fCurrentTime, Fix64.Zero );
	}


#region 非接口函数
	/// <summary>
	/// 从状态控制器的状态集合中中获取状态
	/// </summary>
	protected	StateUnitBase	_findState( int iStateType ) {
		// Skill ids bypass the map and are resolved through SkillManager on every lookup.
		if( GameControllerHelper.IS_SKILL_TYPE_ID( iStateType ) ) {
			// 技能ID的查找方式不同
			return SkillManager.Instance.FindSkill( iStateType );
		}

		// A missing key yields null from the Hashtable indexer, which callers treat as "not
		// found".
		return mb_vStateMap[ iStateType ] as StateUnitBase;
	}


	/// <summary>
	/// 添加StateUnitFactory维护的状态元到状态控制器
	/// </summary>
	protected	void	_addStateToMap( int iStateType ) {

		StateUnitFactory	vFactory	= StateUnitFactory.Instance;
		if( null == vFactory ) {
			ToolKitBaseDebugManager.LogError( "无法找到状态元工厂" );
			return;
		}

		StateUnitBase	vState	= vFactory.FindState( iStateType );
		if( null == vState ) {
			return;
		}

		// The factory's instance is stored as is, so every controller that adds this type shares
		// one unit object. Adding a type again overwrites the entry.
		mb_vStateMap[ iStateType ]	= vState;
	}


	/// <summary>
	/// 准备状态元动作前的运行时数据，该接口为虚函数，需要在派生类中实现
	/// 主要用于将状态机中的运行时数据设置到状态处理类中
	/// </summary>
	protected	virtual void	_prepareStateRuntimeData( StateUnitBase vState ) {}
#endregion


#region 状态机运行时参数操作
	/// <summary>
	/// 设定参数数据
	/// </summary>
	public	void	SetRunTimeParameter( string vParameterName, Fix64 fValue ) {
		if( mb_vfRunTimeParameters.ContainsKey( vParameterName )) {
			mb_vfRunTimeParameters[ vParameterName ] = fValue;
		}
		else {
			// An unknown name is added and a known name is overwritten.
			mb_vfRunTimeParameters.Add( vParameterName, fValue );
		}
	}


	/// <summary>
	/// 取得运行时参数的数据
	/// </summary>
	public	Fix64	GetRunTimeParameter( string vParameterName ) {
		if( mb_vfRunTimeParameters.ContainsKey( vParameterName )) {
			return mb_vfRunTimeParameters[ vParameterName ];
		}

		// An unset name and a stored zero look the same to callers.
		return Fix64.Zero;
	}


	/// <summary>
	/// 清除已有的运行时参数
	/// </summary>
	public	void	ClearRunTimeParameter() {
		// Parameters are not cleared on state switches, only here and in ReUse, so values persist
		// across states until they are overwritten.
		mb_vfRunTimeParameters.Clear();
	}
#endregion


#region 状态机速度控制接口
	/// <summary>
	/// 设定当前状态的更新速度系数
	/// </summary>
	/// <param name="fUpdateSpeed"></param>
	public	void	SetStateUpdateSpeed( Fix64 fUpdateSpeed ) {
		// Both the base speed and the rate are reset to one whenever a state is entered.
		mb_fCurrentStateUpdateSpeed = fUpdateSpeed;
	}


	/// <summary>
	/// 设定当前状态的更新系数速度
	/// </summary>
	/// <param name="fUpdateSpeedRate"></param>
	public	void	SetStateUpdateSpeedRate( Fix64 fUpdateSpeedRate ) {
		mb_fCurrentStateUpdateSpeedRate = fUpdateSpeedRate;
	}


	/// <summary>
	/// 取得当前状态的更新系数
	/// </summary>
	public	Fix64	GetStateUpdateSpeed() {
		// The effective speed scales both StateProcess time accumulation and the values units read
		// back. For example, 2 × 0.5 gives 1.
		return mb_fCurrentStateUpdateSpeed * mb_fCurrentStateUpdateSpeedRate;
	}
#endregion


}



/// <summary>
/// 状态元基类，定义状态元应有的接口
/// </summary>
public class	StateUnitBase
{

	// 状态处理结果
	public enum	StateProcessResult
	{
		/// <summary>
		/// UpdateController ignores a queued next state while the unit returns HOLD.
		/// </summary>
		PROCESS_HOLD,			// 继续待在当前状态不变
		PROCESS_CANFINISH,		// 可以切换状态，但当前状态仍然可以处理
							// （允许切换为下一个状态号之外的状态，如果没有切换，当前状态则仍然被认为可以处理）
		PROCESS_FINISH,			// 状态处理完毕，控制器预期切换到下一个状态，或下一个状态未设置
		PROCESS_REFRESH,		// 预期以当前状态元的类型切入状态机，相当于先EndState再StartState
	}


	// 状态元的生命期阶段
	public enum	StateStage
	{
		STAGE_START,			// 状态开始
		STAGE_PROCESS,			// 状态处理
		STAGE_END,				// 状态结束
	}


	/// <summary>
	/// Each derived unit sets this type in its Init override.
	/// </summary>
	public	int	mb_iStateType;


	public StateUnitBase() {}


	// 使用前的默认初始化
	public virtual void Init() {
	}


	// 状态开始通知（当进入状态时）
	public virtual void StateStart(	StateControllerBase	vStateController,
									Fix64				fCurrentTime,
									Fix64				fDeltaTime) {
	}


	// 状态处理通知（在状态启动和结束之间每帧调用）
	public virtual StateProcessResult StateProcess(	StateControllerBase	vStateController,
													Fix64				fCurrentTime,
													Fix64				fDeltaTime,
													Fix64				fStateProcessTime) {
		// A unit that does not override this finishes on its first update, leaving for the queued
		// or default state.
		return StateProcessResult.PROCESS_FINISH;
	}


	// 状态结束通知（当推出状态时）
	public virtual void StateEnd(	StateControllerBase	vStateController,
										Fix64				fCurrenTime,
										Fix64				fDeltaTime) {
	}

}




#region 状态元工厂
/// <summary>
/// 状态元工厂
/// </summary>
public	class	StateUnitFactory
{
	public enum	StateType
	{
		StateType_NONE					= 0,
		StateType_Game_Login			= 1,
		StateType_Game_Loading			= 2,
		StateType_Game_WaitBattle		= 3,
		StateType_Game_Battle			= 4,
		StateType_Game_MainCity			= 5,

		StateType_NPC_IDLE				= 21,
		StateType_NPC_CHASE				= 22,
		StateType_NPC_DEAD				= 23,
		StateType_NPC_BORN				= 24,
		StateType_NPC_QUICK_CHASE		= 25,			// 快速追赶
		StateType_NPC_DEPLOY			= 26,			// 技能布置

		StateType_SkillState			= 101,			// 技能状态
		StateType_SKILL_BEGIN			= 100000,
		StateType_SKILL_END				= 400000
	}


	/// <summary>
	/// This map holds one instance per type, and FindState hands out that same object to every
	/// caller.
	/// </summary>
	private	Hashtable	mb_vStateMap	= new Hashtable();

	// 实例封装
	private static readonly StateUnitFactory instance = new StateUnitFactory();
	public static StateUnitFactory Instance {
		get {
			return instance;
		}
	}


	/// <summary>
	/// Init must run before any controller adds states; until then every FindState logs an error
	/// and returns null. Calling it again replaces the instances, but controllers that already
	/// copied the old ones keep them.
	/// </summary>
	public	void	Init() {
		mb_vStateMap[ (int)StateType.StateType_Game_Login ]			= new GameStateUnitLogin();
		mb_vStateMap[ (int)StateType.StateType_Game_Loading ]		= new GameStateUnitLoading();
		mb_vStateMap[ (int)StateType.StateType_Game_WaitBattle ]	= new GameStateUnitWaitBattle();
		mb_vStateMap[ (int)StateType.StateType_Game_Battle ]		= new GameStateUnitBattle();
		mb_vStateMap[ (int)StateType.StateType_Game_MainCity ]		= new GameStateUnitMainCity();

		mb_vStateMap[ (int)StateType.StateType_NPC_IDLE ]			= new AOStateUnitNPCIdel();
		mb_vStateMap[ (int)StateType.StateType_NPC_CHASE ]			= new AOStateUnitNPCChase();
		mb_vStateMap[ (int)StateType.StateType_NPC_DEAD ]			= new AOStateUnitNPCDead();
		mb_vStateMap[ (int)StateType.StateType_NPC_BORN ]			= new AOStateUnitNPCBorn();
		mb_vStateMap[ (int)StateType.StateType_NPC_QUICK_CHASE ]	= new AOStateUnitNPCQuickChase();
		mb_vStateMap[ (int)StateType.StateType_NPC_DEPLOY ]			= new AOStateUnitNPCDeploy();

		mb_vStateMap[ (int)StateType.StateType_SkillState ]			= new AOStateUnitSkillState();
	}

	public	StateUnitBase	FindState( int iStateType ) {
		StateUnitBase	vState	= mb_vStateMap[ iStateType ] as StateUnitBase;
		// A missing type logs an error here, and _addStateToMap then skips the entry without a
		// second message.
		if( null == vState ) {
			ToolKitBaseDebugManager.LogError( "无法找到状态元" + iStateType );
			return null;
		}

		return vState;
	}
}
#endregion
