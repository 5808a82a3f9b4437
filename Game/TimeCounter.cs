/*
 * Turns an external clock reading into a 0 to 1 progress value, applying a start delay, a life
 * span, a speed factor and optional looping. Each ComputePhase call adds the scaled time since the
 * previous call to an accumulated elapse, so it must be called with steadily increasing times, and
 * Reset restarts the accumulation from zero.
 */
using UnityEngine;

[System.Serializable]
public class TimeCounter
{
	protected float _fLastEpoch		=	0.0f;
	protected float _fElapse		=	0.0f;

	public float	_fStartEpoch	=	0.0f;
	public float	_fLifeScope		=	0.0f;
	public bool		_bLoop			=	false;
	public float	_fSpeedUpRatio	=	1.0f;
	
	protected int	_iLoopNum		=	0;			/* 循环总次数.0代表未知 */

	public void Init(float fStart, float fLifeScope, float fSpeedUpRatio, bool bLoop)
	{
		_fStartEpoch	=	fStart;
		_fLifeScope		=	fLifeScope;
		_fSpeedUpRatio	=	fSpeedUpRatio;
		_bLoop			=	bLoop;
	}

	public void Reset()
	{
		_fLastEpoch	=	0.0f;
		_fElapse	=	0.0f;
	}

	public float ComputePhase(float fCurrent)
	{
		_fElapse += (fCurrent - _fLastEpoch) * _fSpeedUpRatio;
		_fLastEpoch = fCurrent;

		// E.g. start 1, scope 2 and elapse 4 give 1.5; looping stores 1 whole loop and returns
		// 0.5, otherwise -1 marks the end. -1 also marks before the start.
		float fPhase = (_fElapse - _fStartEpoch) / _fLifeScope;
		if (fPhase < 0.0f)
		{
			//! 还没开始
			return -1.0f;
		}
		else if (fPhase > 1.0f)
		{
			if (_bLoop)
			{
				_iLoopNum = Mathf.FloorToInt(fPhase);
				fPhase -= _iLoopNum;
			}
			else
			{
				//! 没有循环播放，则说明已经结束
				return -1.0f;
			}
		}

		return fPhase;
	}
}
