/*
 * Places the camera at a fixed height and distance from a center point and plays its approach,
 * retreat and shake clips on an assigned Animation component. SetCenter must be called before
 * ResetCamera for a new center to take effect.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShadingCamera : MonoBehaviour
{
	public Animation mb_vAnimation;

	enum ShakeType
	{
		ST_LOW,
		ST_MIDDLE,
		ST_HIGH,
	}

	static float mb_fHeightOffset = 27.0f;
	static float mb_fBackOffset = 18.0f;
	static float mb_fAngle = 60.0f;

	public void ResetCamera( bool bForward )
	{
		if (bForward) 
		{
			// Forward with center (0,0,0) gives position (0,27,-18), pitched 60 degrees down and
			// looking toward +Z. The other branch mirrors this to +18 with a 180 yaw.
			this.transform.position= mb_vCenter + new Vector3( 0.0f, mb_fHeightOffset, -mb_fBackOffset );
			this.transform.rotation = Quaternion.Euler( new Vector3( mb_fAngle, 0.0f, 0.0f ) );

		}
		else
		{
			this.transform.position = mb_vCenter + new Vector3( 0.0f, mb_fHeightOffset, mb_fBackOffset );
			this.transform.rotation = Quaternion.Euler( new Vector3( mb_fAngle, 180.0f, 0.0f ) );
		}
	}


	Vector3 mb_vCenter = new Vector3();
	public void SetCenter( Vector3 vCenter )
	{
		mb_vCenter = vCenter;
	}


	public void PlayStart()
	{
		mb_vAnimation.Play( "CameraFarToClose" );
	}

	public void PlayEnd()
	{
		mb_vAnimation.Blend( "CameraCloseToFar" );
	}


	public void PlayShake( int iType, bool bReverse )
	{
		// The values 0, 1 and 2 map to low, middle and high; any other value matches no case and
		// plays nothing.
		ShakeType eType = (ShakeType) iType;

		switch( eType )
		{
		case ShakeType.ST_LOW:
			{
				if ( bReverse )
				{
					mb_vAnimation.Blend( "CameraShakeLowReverse" );
				}
				else
				{
					mb_vAnimation.Blend( "CameraShakeLow" );
				}
			}break;

		case ShakeType.ST_MIDDLE:
			{
				if ( bReverse )
				{
					mb_vAnimation.Blend( "CameraShakeMiddleReverse" );
				}
				else
				{
					mb_vAnimation.Blend( "CameraShakeMiddle" );
				}
			}break;

		case ShakeType.ST_HIGH:
			{
				if ( bReverse )
				{
					mb_vAnimation.Blend( "CameraShakeHighReverse" );
				}
				else
				{
					mb_vAnimation.Blend( "CameraShakeHigh" );
				}
			}break;
		}
	}
}
