/*
 * A six-item version of the same immutable tuple. Equality, hashing and ordering all run through
 * the structural interface methods, which walk Item1 to Item6 in order with the supplied comparer,
 * and the object overrides and IComparable pass default comparers to them. Because Equals and
 * GetHashCode use the same EqualityComparer<object>.Default over the same items, equal tuples hash
 * alike.
 */
using System;
using System.Collections.Generic;

namespace Sys
{
	using Sys.Collections;

	[Serializable]
	  public class Tuple<T1, T2, T3, T4, T5, T6> : IStructuralEquatable, IStructuralComparable, IComparable
	{
		T1 item1;
		T2 item2;
		T3 item3;
		T4 item4;
		T5 item5;
		T6 item6;


		public Tuple(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6) {
			this.item1 = item1;
			this.item2 = item2;
			this.item3 = item3;
			this.item4 = item4;
			this.item5 = item5;
			this.item6 = item6;
		}

		int IComparable.CompareTo (object obj)
		{
			return ((IStructuralComparable)this).CompareTo(obj, Comparer<object>.Default);
		}
		
		int IStructuralComparable.CompareTo (object other, System.Collections.IComparer comparer)
		{
			var o = other as Tuple<T1, T2, T3, T4, T5, T6>;
			
			// Null other returns 1, so this tuple sorts after null; an object of any other type,
			// including a five-item tuple, raises ArgumentException.
			if (o == null) {
				if (other == null) {
					return 1;
				} else {
					throw new ArgumentException("other");
				}
			}
			
			// Comparison stops at the first non-zero item result, so Item6 is consulted only when
			// Items 1 to 5 all tie.
			int result = comparer.Compare(item1, o.item1);
			if (result != 0) {
				return result;
			}
			
			result = comparer.Compare(item2, o.item2);
			if (result != 0) {
				return result;
			}
			
			result = comparer.Compare(item3, o.item3);
			if (result != 0) {
				return result;
			}
			
			result = comparer.Compare(item4, o.item4);
			if (result != 0) {
				return result;
			}

			result = comparer.Compare(item5, o.item5);
			if (result != 0) {
				return result;
			}

			return comparer.Compare(item6, o.item6);
		}
		
		bool IStructuralEquatable.Equals (object other, System.Collections.IEqualityComparer comparer)
		{
			var o = other as Tuple<T1, T2, T3, T4, T5, T6>;
			// Null or a different tuple type is simply unequal, unlike CompareTo, which throws for
			// a different type.
			if (o == null) {
				return false;
			}
			
			return comparer.Equals(item1, o.item1)
				&& comparer.Equals(item2, o.item2)
				&& comparer.Equals(item3, o.item3)
				&& comparer.Equals(item4, o.item4)
				&& comparer.Equals(item5, o.item5)
				&& comparer.Equals(item6, o.item6);
		}
		
		int IStructuralEquatable.GetHashCode (System.Collections.IEqualityComparer comparer)
		{
			// Each step multiplies the running hash by 31 via (x << 5) - x and adds the next
			// item's hash; with item hashes all 1, the result runs 1, 32, 993, 30784, 954305,
			// 29583456.
			var result = comparer.GetHashCode(item1);
			
			result = ((result << 5) - result) + comparer.GetHashCode(item2);
			result = ((result << 5) - result) + comparer.GetHashCode(item3);
			result = ((result << 5) - result) + comparer.GetHashCode(item4);
			result = ((result << 5) - result) + comparer.GetHashCode(item5);
			result = ((result << 5) - result) + comparer.GetHashCode(item6);
			
			return result;
		}
		
		public T1 Item1 {
			get {
				return item1;
			}
		}
		
		public T2 Item2 {
			get {
				return item2;
			}
		}
		
		public T3 Item3 {
			get {
				return item3;
			}
		}
		
		public T4 Item4 {
			get {
				return item4;
			}
		}

		public T5 Item5 {
			get {
				return item5;
			}
		}

		public T6 Item6 {
			get {
				return item6;
			}
		}

		public override bool Equals (object obj)
		{
			return ((IStructuralEquatable)this).Equals(obj, EqualityComparer<object>.Default);
		}
		
		public override int GetHashCode ()
		{
			return ((IStructuralEquatable)this).GetHashCode (EqualityComparer<object>.Default);
		}
		
		public override string ToString ()
		{
			return "(" + item1 + ", " + item2 + ", " + item3 + ", " + item4 + ", " + item5 + ", " + item6 + ")";
		}
	}
}
