/*
 * Holds movement settings for a LogicUnitObjectBase owner. Position and facing are read from and
 * written to the owner through CurrentLocation and CurrentForwardDir, while target location,
 * target direction, speeds and the moving flag are stored here. Owner must be assigned before any
 * position or facing access. Subclasses override UpdateMovement and can use
 * _updateMovementInStraight to step toward TargetLocation at MoveSpeed.
 */
using UnityEngine;


public class TransControlBase : MonoBehaviour
{
// 成员，对位置，速度等数据控制影响最大的内容
	// 是否始终贴地
	public		bool		mb_bStickOnTerrain;
	// 单位当前所在的地形高度，在切换移动状态时重新获取
	public		Fix64		mb_fTerrainHeight;

	protected	Vector3d		mb_vTargetLocation;
	// 单位的转向需要使用方向信息
	protected	Vector3d		mb_vTargetForwardDir;
	protected	bool		mb_bIsMoving;
	protected	Fix64		mb_fMoveSpeed;
	protected	Fix64		mb_fRotateSpeed;

	protected	LogicUnitObjectBase	mb_vOwner;

	public		Fix64		mb_fStickOnTerrainDeltaHeight = Fix64.Zero;


	// 上次更新的有效时间相对时间
	protected	Fix64		mb_fLastUpdateTime			= Fix64.Zero;


	// 当前位置
	public	virtual	Vector3d	CurrentLocation {
		get {
			return mb_vOwner.Position;
		}
		set
        {
			Vector3d	vLocation	= value;

			// When sticking is on, any assigned height is replaced by the terrain height plus the
			// offset, and that height is cached in mb_fTerrainHeight.
			if( mb_bStickOnTerrain ) {
				mb_fTerrainHeight	= ShadingHelper.GetTerrainHeight() + mb_fStickOnTerrainDeltaHeight;
				vLocation.y			= mb_fTerrainHeight;
			}

			Owner.Position = vLocation;
		}
	}

	// 目标位置
	public	virtual	Vector3d	TargetLocation {
		get {
			return mb_vTargetLocation;
		}
		set {
			mb_vTargetLocation = value;
		}
	}

	// 当前朝向
	public	virtual	Vector3d	CurrentForwardDir {
		get {
			return mb_vOwner.Forward;
		}
		set
        {
			if( RotateSpeed == Fix64.Zero ) {
				// 旋转速度为零时无法旋转，也不可以设置朝向
				return;
			}
			Owner.Forward = value;
		}
	}

	// 目标朝向
	public	virtual	Vector3d	TargetForwardDir {
		get {
			return mb_vTargetForwardDir;
		}
		set {
			mb_vTargetForwardDir = value.normalized;
		}
	}

	// 移动速度
	public	virtual	Fix64	MoveSpeed {
		get {
			return mb_fMoveSpeed;
		}
		set {
			mb_fMoveSpeed = value;
		}
	}

	// 旋转速度
	public	virtual	Fix64	RotateSpeed {
		get {
			return mb_fRotateSpeed;
		}
		set {
			mb_fRotateSpeed = value;
		}
	}

	// 是否正在移动
	public	bool		IsMoving {
		get {
			return mb_bIsMoving;
		}
		set {
			mb_bIsMoving = value;
		}
	}

	// 移动控制所属者
	public LogicUnitObjectBase Owner {
		get {
			return mb_vOwner;
		}
		set {
			mb_vOwner = value;
		}
	}








	//////////////////////////////////////////////////////////////////////////
	// 操作接口
	// 复用重新初始化
	public	virtual	void Reuse() {
		mb_vTargetLocation		= Vector3d.zero;
		mb_bIsMoving			= false;
		mb_fMoveSpeed			= Fix64.Zero;
		mb_fRotateSpeed			= Fix64.Zero;
		mb_fLastUpdateTime		= Fix64.Zero;
		// Reuse leaves the owner, target direction, terrain offset and cached terrain height
		// unchanged.
		mb_bStickOnTerrain	= false;
	}


	// 初始化设置朝向（必须实现，其他设置朝向方式为FaceTo）
	public	void	InitForwardDir( Vector3d vInitDir ) {
		// This writes Owner.Forward directly, so the initial facing applies even while RotateSpeed
		// is zero, which the CurrentForwardDir setter would refuse.
		Owner.Forward = vInitDir;
	}


	// 修正物件的高度
	virtual	public	void	FixTerrainHeight() {
		Vector3d		vLocation	= CurrentLocation;
		Fix64	fHeight		= ShadingHelper.GetTerrainHeight();

		// 单位站立在地面上时，永远计算单位在地形上的站立位置
		vLocation.y = fHeight + mb_fStickOnTerrainDeltaHeight;
		// Writing through the property reapplies the terrain-sticking rule when it is enabled.
		CurrentLocation = vLocation;
	}


	// 面朝向指定位置
	public	void	FaceToLocation( Vector3d vTargetLocation, bool bFastFace = true ) {
		Vector3d	vDir	= vTargetLocation - CurrentLocation;
		FaceToDir( vDir, bFastFace );
	}


	// 面朝向指定方向
	public	void	FaceToDir( Vector3d	vTargetDir, bool bFastFace = true ) {
		// Only the XZ direction counts. For example, (3, 5, 4) becomes (3, 0, 4) and then (0.6, 0,
		// 0.8). A zero vector is ignored.
		if( vTargetDir.NotZero() ) {
			// 面朝向只考虑XZ平面
			vTargetDir.y = Fix64.Zero;
			vTargetDir.Normalize();

			if( false == bFastFace ) {
				// 渐变面朝向
				TargetForwardDir	= vTargetDir;
			}
			else {
				// 立刻的面朝向
				CurrentForwardDir	= vTargetDir;
				// The instant path still goes through the setter, so it has no effect while
				// RotateSpeed is zero. It also clears any gradual target left by an earlier
				// non-fast call.
				TargetForwardDir	= Vector3d.zero;
			}
		}
	}


	virtual	public	void	UpdateMovement() {}

	virtual	public	void	ClearMovePath() {
		mb_fLastUpdateTime = Fix64.Zero;
	}


	public	void	SetPos( Vector3d vPos ) {
		CurrentLocation = vPos;
		// Setting both makes the straight mover see zero distance and stop on its next step.
		TargetLocation	= vPos;
	}

	// 直线移动过程，当物件到达目标点时，返回false，否则返回true
	protected	bool	_updateMovementInStraight( Fix64 fDeltaTime ) {
        Vector3d    move_direction  = TargetLocation - CurrentLocation;
        Fix64      distance_to_target = move_direction.Magnitude();
		// Returns false below the stop distance without moving, which tells the caller the target
		// has been reached.
		if( distance_to_target < GameControllerHelper.STRAIGHT_MOVEMENT_STOP_DISTANCE ) {
			// 快要移动到目标距离时，停止移动
			return false;
		}
		// 前进和转动
		Vector3d		vDirectionNormalized= move_direction.normalized;
		// The step is clamped to the remaining distance. For example, with a distance of 0.5,
		// speed 4 and delta 0.2, the raw step of 0.8 becomes 0.5.
		Fix64		fRealMoveDistance	= Fix64.Min( distance_to_target, MoveSpeed * fDeltaTime );
        
		CurrentLocation = CurrentLocation + vDirectionNormalized*fRealMoveDistance;
        // The blend factor is RotateSpeed times delta. The setter ignores the result when
        // RotateSpeed is zero, so the unit then moves without turning.
        CurrentForwardDir = Vector3d.Lerp( CurrentForwardDir, vDirectionNormalized, RotateSpeed * fDeltaTime );
        
		return true;
	}
}
