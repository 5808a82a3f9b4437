using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Sys.Collections
{
	//
	// 摘要:
	//     Defines methods to support the comparison of objects for structural equality.
	public interface IStructuralComparable
	{
		//
		// 摘要:
		//     Determines whether the current collection object precedes, occurs in the same
		//     position as, or follows another object in the sort order.
		//
		// 参数:
		//   other:
		//     The object to compare with the current instance.
		//
		//   comparer:
		//     An System.Collections.IComparer object that compares the members of both collections.
		//
		// 返回结果:
		//     A signed integer that indicates whether the current collection object precedes
		//     (a negative value), follows (a positive value), or occurs in the same position
		//     (0) in the sort order as the other object.
		//
		// 异常:
		//   System.ArgumentException:
		//     This object and other do not have the same type.
		int CompareTo(object other, IComparer comparer);
	}
}
