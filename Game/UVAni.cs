/*
 * Animates a renderer's shared material by moving and scaling its main texture offset over a grid
 * of tiles, either as sequential frames or as row-wise or column-wise scans. Call UpdateArgs to
 * size the tiles, then AniStart to enter play. AniUpdate then turns a time or a phase into a tile
 * index and skips the material write when the index has not changed since the last update.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UVAni
{
	public enum UV_ANI_TYPE
	{
		NONE			=	0,
		SEQUENTIAL_FRAME,
		UV_OFFSET,
		UV_HSCAN_OFFSET,			/* 行扫描偏移。像播放动画一样从左至右，再从上至下 */
		UV_VSCAN_OFFSET,			/* 列扫描偏移。像播放动画一样从上至下，再从左至右 */
	}

	public enum Status
	{
		IDLE	=	0,
		PLAY		
	}

	/// <summary>
	/// Display names indexed by UV_ANI_TYPE value, so their order must follow the enum.
	/// </summary>
	public static string[] UV_ANI_TYPE_NAME =
	{
		"无",
		"序列帧",
		"UV同步位移",
		"UV横向扫描位移",
		"UV纵向扫描位移",
	};

	public int	_iStatus		=	(int)Status.IDLE;
	public int	_iUVAniType		=	(int)UV_ANI_TYPE.NONE;
	public Renderer _vRenderer;

	private float _fStartTm;
	private float _fEndTm; 
	private float _fElapseTm;
	/// <summary>
	/// -1 matches no real tile, so the first update always writes the material.
	/// </summary>
	private int _iLastIdx			=	-1;

	public int _iUVTileX			=	4;
	public int _iUVTileY			=	4;
	public int _ifps				=	10;
	public float _fPhase			=	0.0f;
	public Vector2 _vSize			=	new Vector2();


	/// <summary>
	/// Tile size is one over the grid counts, e.g. 4 by 4 gives 0.25 by 0.25. Scan types return
	/// before touching it and keep whatever _vSize already holds.
	/// </summary>
	public void UpdateArgs()
	{
		if (_iUVAniType == (int)UV_ANI_TYPE.UV_HSCAN_OFFSET || _iUVAniType == (int)UV_ANI_TYPE.UV_VSCAN_OFFSET)
		{
			return;			//!扫描滚动，不更新纹理区域大小
		}

		if(_iUVTileX > 0 && _iUVTileY > 0)
		{
			_vSize.x =1.0f / _iUVTileX;
			_vSize.y =1.0f / _iUVTileY;
		}
	}
	/// <summary>
	/// Time to show every tile once, e.g. 16 tiles at 10 fps take 1.6 seconds.
	/// </summary>
	public float ComputeOnePeriod()
	{
		return (_iUVTileX * _iUVTileY) / (float)_ifps;
	}
	
	/// <summary>
	/// Starting requires a shared material, not already playing, and a positive grid; otherwise the
	/// call does nothing.
	/// </summary>
	public void AniStart( float fTime)
	{
		if(_vRenderer.sharedMaterial == null)
		{
			return;
		}

		if (_iStatus == (int)Status.PLAY)
		{
			return;
		}

		if(_iUVTileX <=0 || _iUVTileY <=0)
		{
			return;
		}
		_iStatus		=	(int)Status.PLAY;
		_fStartTm		=	fTime;	
	}

	public void AniStop()
	{
		_iStatus		=	(int)Status.IDLE;
	}
	
	public void AniUpdate( float fCurTime)
	{
		// AniUpdate does not check _iStatus, so it animates even when idle, measuring from the
		// last start time.
		_fElapseTm = fCurTime - _fStartTm;
		float fPeriod = ComputeOnePeriod();
		// Phase is the position within the current period, e.g. 2.0 s into a 1.6 s period gives
		// 0.25.
		_fPhase = Mathf.Repeat(_fElapseTm, fPeriod) / fPeriod;
		AniUpdate();
	}
	
	public void AniUpdate()
	{
		switch (_iUVAniType)
		{
		case (int)UV_ANI_TYPE.SEQUENTIAL_FRAME:
			AniFrameUpdate();
			break;

		// UV_OFFSET shares the scan path and, not being the horizontal scan, takes its column-wise
		// branch.
		case (int)UV_ANI_TYPE.UV_OFFSET:
			AniScanOffsetUpdate();
			break;

		case (int)UV_ANI_TYPE.UV_HSCAN_OFFSET:
		case (int)UV_ANI_TYPE.UV_VSCAN_OFFSET:
			AniScanOffsetUpdate();
			break;
			
		default:
			break;
		}
	}
	
	public void AniUpdateByRatio( float fPhase)
	{
		_fPhase = fPhase;
		AniUpdate();
	}

	public void AniFrameUpdate()
	{
		// E.g. a 4 by 4 grid at phase 0.6 gives index 9, column 1 and row 2, so the offset is
		// (0.25, 0.25).
		int index = (int)((_iUVTileX * _iUVTileY) * _fPhase);
		if(index == _iLastIdx)
		{
			return;
		}

		int ni = index % _iUVTileX;
		int nj = index / _iUVTileX;

		// Rows count down from the top of the texture, because UV y grows upward: row 0 starts at
		// 1 - tile height.
		Vector2 vOffset = new Vector2(ni * _vSize.x , 1.0f - _vSize.y - nj * _vSize.y);
		_vRenderer.sharedMaterial.SetTextureOffset("_MainTex", vOffset);
		_vRenderer.sharedMaterial.SetTextureScale("_MainTex", _vSize);
		_iLastIdx = index;
	}
	
	public void AniOffsetUpdate()
	{
	}

	public void AniScanOffsetUpdate()
	{
		int index = (int)((_iUVTileX * _iUVTileY) * _fPhase);
		if ( index == _iLastIdx )
		{
			return;
		}

		int ni, nj;
		if ( _iUVAniType == (int)UV_ANI_TYPE.UV_HSCAN_OFFSET )
		{
			ni = index % _iUVTileX;
			nj = index / _iUVTileX;
		}
		else
		{
			// Column-wise order: index 5 on a 4 by 4 grid is column 1, row 1, and tiles fill a
			// column before moving right.
			ni = index / _iUVTileY;
			nj = index % _iUVTileY;
		}

		Vector2 kUVTileSize	=	new Vector2(1.0f / _iUVTileX, 1.0f / _iUVTileY);
		Vector2 vOffset = new Vector2(ni * kUVTileSize.x , 1.0f - kUVTileSize.y - nj * kUVTileSize.y);
		_vRenderer.sharedMaterial.SetTextureOffset("_MainTex", vOffset);
		// The offset uses a tile size computed here, while the scale comes from _vSize, which
		// UpdateArgs leaves unchanged for the scan types.
		_vRenderer.sharedMaterial.SetTextureScale("_MainTex", _vSize);
		_iLastIdx = index;
	}
}
