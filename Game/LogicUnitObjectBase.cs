/*
 * Base for game units such as spells and triggers: it holds identity, type, group and level fields
 * and keeps a fixed-point position and facing mirrored onto the Unity transform. It can also own a
 * physics view and a shading model. Subclasses override Init, Reuse and UpdateLogic, and Reuse
 * wipes the per-use state.
 */
using UnityEngine;

public class LogicUnitObjectBase : MonoBehaviour
{
    public enum LogicObjectType
    {
        LT_GAME_NPC = 0,
        LT_SPELL,
        LT_BULLET,
        LT_TRIGGER,
        LT_MAX_COUNT,
    }
    [System.NonSerialized] public int mb_iLogicObjectType;
    [System.NonSerialized] public uint mb_uiID;
    [System.NonSerialized] public string mb_vName;
    [System.NonSerialized] public long mb_lGroupID = 0;
    [System.NonSerialized] public int mb_iLevel;
    [System.NonSerialized] public ShadingModel mb_vShadingData = null;
    [System.NonSerialized] private Vector3d mb_vPosition;
    [System.NonSerialized] private Vector3d mb_vForward;
    [System.NonSerialized] protected PhysicsObjectView mb_vPhysicObjectView = null;
    [System.NonSerialized] public ShadingModel.AnimationType mb_eCurrentAnimType = ShadingModel.AnimationType.ANIM_MAX;

    public virtual void Init()
    {

    }

    // SET AND GET
    public Vector3d Position
    {
        set
        {
            // The physics view is moved by marking it dirty with the manager, updating its center
            // and then refreshing it. Its center is the integer 2D form of the position multiplied
            // by 10.
            mb_vPosition = value;
            if (mb_vPhysicObjectView != null)
            {
                PhysicsManager.Instance.DirtyPhysicsObjectView(mb_vPhysicObjectView);
                mb_vPhysicObjectView.gameObject.Center = value.ToVector2Int() * 10;
                PhysicsManager.Instance.RefreshPhysicsObjectView(mb_vPhysicObjectView);
            }
             gameObject.transform.position = value.ToVector3();
        }
        get
        {
            return mb_vPosition;
        }
    }
    public Vector3d Forward
    {
        set
        {
            Vector3 vForward = value.ToVector3();
            // The stored forward is normalized, but the transform is rotated only when its facing
            // differs from the new direction by more than 0.1 degrees.
            mb_vForward = value.normalized;
            if (Vector3.Angle(vForward, gameObject.transform.forward) > 0.1f)
            {
                Quaternion rotation = Quaternion.LookRotation(vForward);
                gameObject.transform.rotation = rotation;
            }            
        }
        get
        {
            return mb_vForward;   
        }
    }

    public virtual void Reuse()
    {
        mb_uiID = GameControllerHelper.INVALID_ACTOR_ID;
        mb_vName = string.Empty;

        mb_vShadingData = null;
        mb_eCurrentAnimType = ShadingModel.AnimationType.ANIM_MAX;
        mb_vPosition = Vector3d.zero;
        mb_vForward = Vector3d.zero;

        // Only the reference is dropped here, not the view in PhysicsManager, so a live view must
        // be released with DestoryPhysicsObject before Reuse.
        mb_vPhysicObjectView = null;
    }

    public virtual void UpdateLogic( Fix64 fCurrentTime )
    {
        if( null != mb_vShadingData )
        {
            mb_vShadingData.UpdateEffect((float)fCurrentTime);
        }
    }

    public virtual void CreateShadingData()
    {

    }

    public virtual void DestoryShadingData()
    {

    }


    public virtual void CreatePhysicsObject(Vector3d vCenter, Fix64 fRadious, ColliderEnum colliderType, Fix64 fmass, Vector2Int vUpward)
    {
        Vector2Int vSrcCenter = vCenter.ToVector2Int();
        // Radius and mass are scaled by 100 and truncated to integers for the physics manager: a
        // radius of 0.5 becomes 50 and a mass of 1.25 becomes 125.
        int iRadious = (int)(long)(fRadious * (Fix64)100);
        int iMass = (int)(long)(fmass * (Fix64)100);
        
        mb_vPhysicObjectView = PhysicsManager.Instance.CreateGameObjectView(vSrcCenter, iRadious, colliderType, iMass, vUpward);
        // Attaching this unit to the physics object links the physics side back to this logic
        // object.
        mb_vPhysicObjectView.gameObject.Attach<LogicUnitObjectBase>(this);
    }

    public virtual void DestoryPhysicsObject()
    {
        if (mb_vPhysicObjectView != null)
        {
            PhysicsManager.Instance.DestoryGameObjectView(mb_vPhysicObjectView);
            mb_vPhysicObjectView = null;
        }
    }

    public virtual void HideShadingData()
    {

        if (null == mb_vShadingData)
        {
            return;
        }

        ShadingHelper.CloseModelShadowEffect(this.transform);
        mb_vShadingData.gameObject.SetActive(false);
    }
    public virtual void PlayAnimation(ShadingModel.AnimationType eAnimType, Fix64 fPlaySpeed, bool bLoop, bool bForce = false)
    {
        // The type is recorded even without a shading model, so ClearAnimation can later target
        // the last requested animation.
        mb_eCurrentAnimType = eAnimType;
        if (null != mb_vShadingData)
        {
            mb_vShadingData.PlayAnimation(eAnimType, fPlaySpeed, bLoop, bForce);
        }
    }

    public virtual void ClearAnimation()
    {
        if (null != mb_vShadingData)
        {
            mb_vShadingData.ClearAnimation(mb_eCurrentAnimType);
        }
    }

    public Fix64 GetCurrentAnimationPlaySpeed()
    {
        if (null != mb_vShadingData)
        {
            return mb_vShadingData.mb_fCurrentAnimationPlaySpeed;
        }
        else
        {
            // Without a shading model the play speed defaults to one.
            return Fix64.One;
        }
    }

    public float GetAnimationLength(ShadingModel.AnimationType eAnimType)
    {
        if (null == mb_vShadingData)
        {
            // Zero is returned both when there is no shading model and when it has no such
            // animation.
            return 0;
        }

        ShadingAnimation _kData = mb_vShadingData.GetAnimation(eAnimType);

        if (_kData == null)
        {
            return 0;
        }

        return _kData.mb_fAnimationLength;
    }


}
