/*
 * Base buff lifecycle: mb_iBuffTypeID must be set before BuffStart, Init supplies the owner and
 * the end time, and BuffStart applies the config's attribute changes under mb_uiBuffID and turns
 * on its effects and sound. BuffProcess returns true once the buff should end. BuffEnd then undoes
 * the visuals, removes the owner's append map for mb_uiBuffID, recomputes its attributes and
 * detaches it. Subclasses override these steps and call the base versions.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// BUFF基类
/// </summary>
public class BuffBase
{
	public int mb_iBuffTypeID;
	public uint mb_uiBuffID;

    /// <summary>
    /// 效果结束时间
    /// </summary>
    public Fix64 mb_fTargetTime;
	/// <summary>
	/// Set by Init and cleared by BuffEnd; BuffEnd dereferences it, so it can run only once per
	/// Init.
	/// </summary>
	public ActiveObjectBase mb_vOwner;

    /// <summary>
    /// BUFF效果ID
    /// </summary>
	public int mb_iBuffGfxID;

    public int mb_iOverLap;

	/// <summary>
	/// BUFF音效
	/// </summary>
	protected ToolKitBaseAudio mb_vAudio;

    /// <summary>
    /// BUFF前状态备份
    /// </summary>
    private List<ST_Vector3Int_PB> mb_vBackUpAttr = new List<ST_Vector3Int_PB>();

	public BuffBase()
	{
	}

	/// <summary>
	/// 效果开始
	/// </summary>
	public virtual void BuffStart(Fix64 fCurrentTime)
	{
        // 效果开始
        ConfigBuffList.DataEntry vBuffData = ToolKitBaseDBManager.Instance.ConfigInfoBuffList.GetEntryPtr(mb_iBuffTypeID);
        // Without config or an owner, no attributes, effects or sound are applied.
        if (vBuffData != null && mb_vOwner != null)
        {
            // 修改属性
            BuffAttr(vBuffData);

            _activeBuffGfx(vBuffData);

            _playBuffSound(vBuffData);
        } 
	}

    /// <summary>
    /// 效果属性调整
    /// </summary>
    public void BuffAttr(ConfigBuffList.DataEntry vBuffData)
    {
        // GameControllerHelper.GetVector3IntList turns the attribute string into triples, and each
        // triple is applied to the owner under mb_uiBuffID.
        if (vBuffData.mb_vAttributeFunc != GameControllerHelper.INVALID_STRING)
        {
            List<ST_Vector3Int_PB> vAddAttriList = GameControllerHelper.GetVector3IntList(vBuffData.mb_vAttributeFunc);
            for (int i = 0; i < vAddAttriList.Count; i++)
            {
                ST_Vector3Int_PB vAttriVector = vAddAttriList[i];
                SkillHelper.ChangeAttr(vAttriVector, mb_vOwner, mb_uiBuffID);
            }
        }
    }

    /// <summary>
    /// 效果执行
    /// </summary>
    public virtual bool BuffProcess(Fix64 fCurrentTime)
    {
        // mb_fTargetTime is an absolute end time. Reaching it ends the buff, as does an owner that
        // is null or dead.
        if (fCurrentTime >= mb_fTargetTime)
        {
            // 效果结束
            return true;
        }
        if (mb_vOwner == null || mb_vOwner.mb_bIsDead)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 效果结束
    /// </summary>
    public virtual void BuffEnd(Fix64 fCurrenTime)
    {
        _deactiveBuffGfx();

        _stopBuffSound();

        // Removing the append map under mb_uiBuffID and recomputing makes the owner's final values
        // drop this buff's share at once.
        mb_vOwner.mb_vAttributeMap.RemoveAttributeAppendMap(mb_uiBuffID);
        mb_vOwner.mb_vAttributeMap.RecomputeAll();

        // The owner is detached last because the steps above still need it.
        mb_vOwner = null;
        mb_iOverLap = 0;
    }

    /// <summary>
    /// BUFF初始化
    /// </summary>
    public void Init(ActiveObjectBase vOwner, Fix64 fTargetTime)
    {
        mb_vOwner = vOwner;
        mb_fTargetTime = fTargetTime;
        mb_iOverLap = 0;
    }

    public virtual int OnSkillEvent(SkillEventBase.SkillEventType vEvent, int iSrc, LogicUnitObjectBase vAttacker, ActiveObjectBase vDefender)
    {
        return 0;
    }

	/// <summary>
	/// 播放BUFF效果
	/// </summary>
	protected void _activeBuffGfx(ConfigBuffList.DataEntry vBuffData)
	{
		// 添加Buff效果
        if (mb_vOwner.mb_vShadingData != null)
        {
            if (vBuffData.mb_vGfxResName != GameControllerHelper.INVALID_STRING)
            {
                ShadingModel vSm = mb_vOwner.mb_vShadingData;
                // The returned gfx id is kept so that _deactiveBuffGfx can unregister it; only ids
                // above 0 count as attached.
                mb_iBuffGfxID = vSm.AttachGfx(vBuffData.mb_vGfxResName, vBuffData.mb_vGfxBindNodeName, ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE, 0, true, Vector3.zero,
                Quaternion.identity, mb_vOwner.mb_fConfig_GfxScale, 1.0f);
            }

            if (vBuffData.mb_vRimParameter != GameControllerHelper.INVALID_STRING)
            {
                // The rim parameter needs exactly five '|'-separated invariant-culture numbers,
                // read as red, green, blue, rim value and rim exponent; any other count leaves the
                // rim light off.
                string[] aValue = vBuffData.mb_vRimParameter.Split('|');
                if (aValue.Length == 5)
                {
                    Color vRimColor = new Color();
                    vRimColor.r = float.Parse(aValue[0], System.Globalization.CultureInfo.InvariantCulture);
                    vRimColor.g = float.Parse(aValue[1], System.Globalization.CultureInfo.InvariantCulture);
                    vRimColor.b = float.Parse(aValue[2], System.Globalization.CultureInfo.InvariantCulture);
                    // Alpha is fixed at 1 and the throttle at 0, whatever the config says.
                    vRimColor.a = 1.0f;
                    float fRimVal = float.Parse(aValue[3], System.Globalization.CultureInfo.InvariantCulture);
                    float fRimExp = float.Parse(aValue[4], System.Globalization.CultureInfo.InvariantCulture);

                    float fRimThrottle = 0.0f;
                    mb_vOwner.mb_vShadingData.EnableRimLight(vRimColor, fRimVal, fRimExp, fRimThrottle);
                }
            }

            if (vBuffData.mb_vFlashParameter != GameControllerHelper.INVALID_STRING)
            {
                // The first three fields are taken as red, green and blue; any further fields are
                // ignored.
                string[] aValue = vBuffData.mb_vFlashParameter.Split('|');
                Color vFlashColor = new Color();
                vFlashColor.r = float.Parse(aValue[0], System.Globalization.CultureInfo.InvariantCulture);
                vFlashColor.g = float.Parse(aValue[1], System.Globalization.CultureInfo.InvariantCulture);
                vFlashColor.b = float.Parse(aValue[2], System.Globalization.CultureInfo.InvariantCulture);
                mb_vOwner.mb_vShadingData.EnableAdditiveColor(vFlashColor, Color.black, int.MaxValue, 0.1f);
            }
        }
	}

	/// <summary>
	/// 停止BUFF效果
	/// </summary>
	protected void _deactiveBuffGfx()
	{
        if (mb_vOwner == null)
        {
            return;
        }

		// 移除Buff效果
		if (mb_iBuffGfxID > 0)
		{
			ShadingGfxManager.Instance.UnRegisterActiveGfx(mb_iBuffGfxID);
		}
        // The config is read again to learn which shading effects BuffStart enabled, so that only
        // those are disabled.
        ConfigBuffList.DataEntry vBuffData = ToolKitBaseDBManager.Instance.ConfigInfoBuffList.GetEntryPtr(mb_iBuffTypeID);
        if (mb_vOwner.mb_vShadingData != null)
        {
            if (vBuffData.mb_vRimParameter != GameControllerHelper.INVALID_STRING)
            {
                mb_vOwner.mb_vShadingData.DisableRimLgiht();
            }

            if (vBuffData.mb_vFlashParameter != GameControllerHelper.INVALID_STRING)
            {
                mb_vOwner.mb_vShadingData.DisableAdditiveColor();
            }
        }
	}

	/// <summary>
	/// 播放BUFF音效
	/// </summary>
	public virtual void _playBuffSound(ConfigBuffList.DataEntry vBuffData)
	{
		// An audio name of "xx" means no sound; otherwise the created audio is kept so that
		// _stopBuffSound can stop it.
		if (vBuffData.mb_vAudioName != "xx")
		{
			mb_vAudio = ToolKitBaseAudioManager.Instance.CreateEffectAudio(vBuffData.mb_vAudioName);
			if (mb_vAudio != null)
			{
				mb_vAudio.Play(ToolKitBaseTimeManager.Instance.GetSystemTime());
			}
		}
	}

	/// <summary>
	/// 停止BUFF音效
	/// </summary>
	public virtual void _stopBuffSound()
	{
		if (mb_vAudio != null)
		{
			mb_vAudio.Stop();
		}
	}
}
