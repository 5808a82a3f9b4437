/*
 * Hands out sphere objects from a pool backed by a Resources prefab. A sphere can be requested
 * anonymously or keyed by a world position, so that asking again for the same position returns the
 * same sphere. A lazily created singleton owns both the free pool and the position-to-sphere list.
 * GiveBack deactivates an object and queues it for reuse, and GetAssistSphere takes pooled objects
 * before instantiating new ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssistSphereManager
{
	private GameObject vSpherePrefab;
	private List<GameObject> vPoolList = new List<GameObject>();
	/// <summary>
	/// Position-keyed spheres. The lookup uses Vector3 ==, which compares within Unity's small
	/// tolerance, so nearly equal positions share one sphere.
	/// </summary>
	private List<KeyValuePair<Vector3,GameObject>> mb_vAssignedSphereList = new List<KeyValuePair<Vector3,GameObject>>();
	//=====================================================================
	static private AssistSphereManager _instance = null;
	static public AssistSphereManager Instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = new AssistSphereManager();
			}
			return _instance;
		}
	}

	void  LoadPrefab()
	{
		if(vSpherePrefab == null)
		{
			vSpherePrefab = (GameObject)Resources.Load("Assist/AssistSphere");
		}
	}

	/// <summary>
	/// Returns the sphere already recorded for this position. Otherwise it takes one from the pool
	/// or the prefab, moves it to the position and records the pair.
	/// </summary>
	public GameObject GetAssistSphere(Vector3 position)
	{
		for(int i = 0 ; i < mb_vAssignedSphereList.Count ; ++i)
		{
			KeyValuePair<Vector3, GameObject> varPair = mb_vAssignedSphereList[i] ;
			if(varPair.Key == position)
			{
				return varPair.Value ;
			}
		}
		
		GameObject obj = GetAssistSphere();
		obj.transform.position = position;
		mb_vAssignedSphereList.Add(new KeyValuePair<Vector3, GameObject>(position, obj)) ;
		return obj;
	}

	/// <summary>
	/// Only drops the position's entry from the recorded list and leaves the sphere object itself
	/// untouched.
	/// </summary>
	public void RemoveAssistSphere(Vector3 vPoint)
	{
		for(int i = 0 ; i < mb_vAssignedSphereList.Count ; ++i)
		{
			KeyValuePair<Vector3, GameObject> itr = mb_vAssignedSphereList[i] ;
			if( itr.Key == vPoint)
			{
				mb_vAssignedSphereList.Remove(itr);
			}
		}
	}

	/// <summary>
	/// Returns null if the prefab cannot be loaded or instantiated. Each returned object is
	/// activated and set to scale 0.4, because pooled objects were deactivated by GiveBack.
	/// </summary>
	public GameObject GetAssistSphere()
	{
		GameObject obj = null ;
		if(vPoolList.Count > 0)
		{
			obj = vPoolList[0];
			vPoolList.Remove(obj) ;
		}
		else
		{
			LoadPrefab ();
			if( !vSpherePrefab ) return null ;
			obj = Object.Instantiate( vSpherePrefab, Vector3.zero, Quaternion.identity ) as GameObject;
			if( null == obj ) return null;
			obj.name = vSpherePrefab.name + "|" ;
		}
		obj.SetActive( true ) ;
		obj.transform.localScale = new Vector3( 0.4f, 0.4f, 0.4f );
		return obj ;
	}

	public void GiveBack(GameObject obj)
	{
		obj.SetActive( false );
		vPoolList.Add(obj) ;
	}
}
