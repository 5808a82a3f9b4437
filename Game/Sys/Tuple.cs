/*
 * An immutable five-item tuple whose equality, hashing and ordering are structural. Each goes
 * through the IStructuralEquatable or IStructuralComparable method with a default comparer, so
 * every path compares items pairwise from Item1 to Item5. Fields are set only by the constructor
 * and are read through the Item properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sys
{
	using Sys.Collections;

	[Serializable]
	public class Tuple<T1, T2, T3, T4, T5> : IStructuralEquatable, IStructuralComparable, IComparable
	{
		T1 item1;
		T2 item2;
		T3 item3;
		T4 item4;
		T5 item5;

		public Tuple(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5) {
			this.item1 = item1;
			this.item2 = item2;
			this.item3 = item3;
			this.item4 = item4;
			this.item5 = item5;
		}

		/// <summary>
		/// Delegates to the structural comparison with Comparer&lt;object&gt;.Default.
		/// </summary>
		int IComparable.CompareTo (object obj)
		{
			return ((IStructuralComparable)this).CompareTo(obj, Comparer<object>.Default);
		}

		int IStructuralComparable.CompareTo (object other, IComparer comparer)
		{
			var o = other as Tuple<T1, T2, T3, T4, T5>;

			// A null other sorts this tuple after it by returning 1; any non-null value that is
			// not this exact tuple type throws.
			if (o == null) {
				if (other == null) {
					return 1;
				} else {
					throw new ArgumentException("other");
				}
			}

			// Lexicographic: the first item pair that differs decides the result, and later items
			// are compared only on ties.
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

			return comparer.Compare(item5, o.item5);
		}

		bool IStructuralEquatable.Equals (object other, IEqualityComparer comparer)
		{
			var o = other as Tuple<T1, T2, T3, T4, T5>;
			if (o == null) {
				return false;
			}

			return comparer.Equals(item1, o.item1)
				&& comparer.Equals(item2, o.item2)
				&& comparer.Equals(item3, o.item3)
				&& comparer.Equals(item4, o.item4)
				&& comparer.Equals(item5, o.item5);
		}

		int IStructuralEquatable.GetHashCode (IEqualityComparer comparer)
		{
			// Folds the item hashes by multiplying by 31, written as (x << 5) - x, and adding the
			// next hash; e.g. item hashes 1, 2, 0, 0, 0 give 1*31+2 = 33, then 1023, 31713 and
			// 983103.
			var result = comparer.GetHashCode(item1);
			
			result = ((result << 5) - result) + comparer.GetHashCode(item2);
			result = ((result << 5) - result) + comparer.GetHashCode(item3);
			result = ((result << 5) - result) + comparer.GetHashCode(item4);
			result = ((result << 5) - result) + comparer.GetHashCode(item5);
			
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
			return "(" + item1 + ", " + item2 + ", " + item3 + ", " + item4 + ", " + item5 + ")";
		}
	}
}
