/*
 * Drives a ParticleSystem as one layer of a shading effect built on ShadingGfxLayerBase. Init
 * records the system's start size and speed once as a base. For world effects, Active and Play
 * rescale that base by the transform's lossyScale.x; for UI effects, OnEnable rescales it by the
 * manager's UIGfxScale instead. Deactive writes the base back. For UI effects, LateUpdate also
 * sets the material's render queue from the enclosing UIWidget's draw call and cancels
 * Time.timeScale. In the editor the system is stepped with Simulate and paused rather than played.
 */
using UnityEngine;
using System;

//==================================
// 粒子系统效果

[RequireComponent(typeof(ParticleSystem))]
public class ShadingGfxLayerParticle : ShadingGfxLayerBase   {

	// 内部使用
	private ParticleSystem mb_vParticleSystem = null;
 	/// <summary>
 	/// Unscaled base values; Active, Play and OnEnable multiply them, and Deactive restores them so
 	/// the scaling never compounds.
 	/// </summary>
 	private float mb_fInitParticleStartSize = 0;   //资源中运行时设置的sizes值
 	private float mb_fInitParticleStartSpeed = 0;  //资源中运行时设置的speed值

    /// <summary>
    /// Zero means no queue has been found yet, and LateUpdate then leaves the material's queue
    /// untouched.
    /// </summary>
    private int mb_iTargetQueue = 0;
    public bool mb_bUIGfx = false;
    public int mb_iUIDepth = 0;
    /// <summary>
    /// When non-zero, LateUpdate replaces every live particle's velocity with (0, this value, 0)
    /// each frame.
    /// </summary>
    private float mb_fScopeVelocity = 0;

    public void OnEnable()
    {
        if ( mb_bUIGfx == true )
        {
            Init();
            if (null != mb_vParticleSystem)
            {
                // UI effects scale by the global UI scale rather than by their transform, because
                // Active and Play skip the lossyScale scaling when mb_bUIGfx is set.
                mb_vParticleSystem.startSize = mb_fInitParticleStartSize * ShadingGfxManager.Instance.UIGfxScale;
                mb_vParticleSystem.startSpeed = mb_fInitParticleStartSpeed * ShadingGfxManager.Instance.UIGfxScale;
            }
        }
    }

    public void OnDisable()
    {
        if (mb_bUIGfx == true)
        {
            Deactive();
        }
    }

    public override void Init()
    {
        if (mb_bUIGfx == true)
        {
            mb_iTargetQueue = 0;
        }

        base.Init();

        mb_vParticleSystem = GetComponent<ParticleSystem>();
        if (null == mb_vParticleSystem)
        {
            ToolKitBaseDebugManager.LogError("找不到粒子系统");
            return;
        }

        // 因为编辑器里把粒子系统初始大小改小了，在项目中运行使用设置的大小。特效编辑器中显示会变小。
        if (mb_fInitParticleStartSize.Equals(0))
        {
            // A stored 0 counts as not yet recorded, so a system authored with start size 0 is
            // read again on every Init.
            mb_fInitParticleStartSize = mb_vParticleSystem.startSize;
        }

        if (mb_fInitParticleStartSpeed.Equals(0))
        {
            mb_fInitParticleStartSpeed= mb_vParticleSystem.startSpeed;
        }
        mb_fScopeVelocity = 0;
    }

    // 记录当前粒子大小以备下次使用
    public void RefreshParticle()
    {
        if (null != mb_vParticleSystem)
        {
            // Whatever the system holds now becomes the base; if Active or Play has already
            // multiplied it by lossyScale, the next call multiplies the scaled value again.
            mb_fInitParticleStartSize = mb_vParticleSystem.startSize;
            mb_fInitParticleStartSpeed = mb_vParticleSystem.startSpeed;
        }
    }

    public void SetScopeVelocity(float fScopeVelocity)
    {
        mb_fScopeVelocity = fScopeVelocity;
    }

    public void LateUpdate()
    {
        if (mb_bUIGfx == true)
        {
            // Looked up every frame, so reparenting under another widget takes effect on the next
            // frame.
            UIWidget targetWidget = GetComponentInParent<UIWidget>();
            if ((targetWidget != null) && (targetWidget.drawCall != null))
            {
                // Places the particles just after the widget's draw call; for example, queue 3000
                // with mb_iUIDepth 2 gives 3002.
                mb_iTargetQueue = targetWidget.drawCall.renderQueue + mb_iUIDepth;
            }

            if ((renderer != null) && (renderer.material != null) && (mb_iTargetQueue != 0))
            {
                // Unity's renderer.material returns this renderer's own material instance, so
                // other users of the shared material keep their queue.
                renderer.material.renderQueue = mb_iTargetQueue;
            }

            if (mb_vParticleSystem != null)
            {
                // Counteracts Time.timeScale so UI particles run at real-time speed; for example,
                // timeScale 0.5 gives playbackSpeed 2.
                mb_vParticleSystem.playbackSpeed = 1.0f / Time.timeScale;
            }
        }

        // 按范围过滤的粒子
        if (!mb_fScopeVelocity.Equals(0) && null != mb_vParticleSystem)
        {
            // GetParticles fills at most the array's length and returns the number it copied,
            // which bounds the loop and SetParticles.
            ParticleSystem.Particle[] vParticle = new ParticleSystem.Particle[mb_vParticleSystem.particleCount];

            int iParticleNum = mb_vParticleSystem.GetParticles(vParticle);
            for (int i = 0; i < iParticleNum; i++ )
            {
                // Any sideways or downward motion is dropped; with 2, every particle rises at 2
                // units per second.
                vParticle[i].velocity = new Vector3(0, mb_fScopeVelocity, 0);
            }

            mb_vParticleSystem.SetParticles(vParticle, iParticleNum);
        }
    }

    public override void Active()
    {
        if (mb_bUIGfx == true)
        {
            mb_iTargetQueue = 0;
        }

        base.Active();

        if (false == mb_bUIGfx) //由UI管理材质
        {
            // Only the x scale is used; base size 0.5 under a lossyScale.x of 2 gives 1.
            mb_vParticleSystem.startSize = mb_fInitParticleStartSize * this.transform.lossyScale.x;
            mb_vParticleSystem.startSpeed = mb_fInitParticleStartSpeed * this.transform.lossyScale.x;
        }

        // 编辑器下通过Simulate方式播放
        if (false == Application.isPlaying)
        {
            // Restarts the simulation at time zero, including child systems, so that Play can step
            // it forward.
            mb_vParticleSystem.Simulate(0, true, true);
        }
        else
        {
            mb_vParticleSystem.Play();
        }
    }


    public override void Deactive()
    {
        base.Deactive();
        if (null != mb_vParticleSystem)
        {
            // Restores the authored values, so the next Active scales from the base and not from
            // an already scaled value.
            mb_vParticleSystem.startSize = mb_fInitParticleStartSize;
            mb_vParticleSystem.startSpeed = mb_fInitParticleStartSpeed;
        }

        mb_iTargetQueue = 0;
    }

    public override bool Play(float fDeltaTime)
    {
        // Read before base.Play runs; in the editor this difference is the time simulated in this
        // call.
        float fRevise = fDeltaTime - mb_fLastPlayTime;

        base.Play(fDeltaTime);

        if (false == mb_bUIGfx)
        {
            mb_vParticleSystem.startSize = mb_fInitParticleStartSize * this.transform.lossyScale.x;
            mb_vParticleSystem.startSpeed = mb_fInitParticleStartSpeed * this.transform.lossyScale.x;
        }

        // 编辑器下Simulate
        if (false == Application.isPlaying)
        {
            // Advances without restarting, then pauses so the editor preview holds at the
            // requested time.
            mb_vParticleSystem.Simulate(fRevise, true, false);
            mb_vParticleSystem.Pause(true);
        }
        else //运行状况下play
        {
        }

        return true;
    }



    // 资源清理
    private void ResourceCollect()
    {
    }
}
