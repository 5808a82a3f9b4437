/*
 * Provides shared sequences of grid step offsets: the four orthogonal unit steps, the four
 * diagonal steps made by summing two of them, and both sets joined through ChainedEnumerable. The
 * static constructor builds each sequence once, and each enumeration reruns its iterator, so no
 * list of values is stored.
 */
using System.Collections;
using System.Collections.Generic;
using Sys;

public class CardinalVector2Ints
{
	private static IEnumerable<Vector2Int> cardinalDirections;
	private static IEnumerable<Vector2Int> intercardinalDirections;
	private static IEnumerable<Vector2Int> all;

	public static IEnumerable<Vector2Int> Cardinal {
		get {
			return cardinalDirections;
		}
	}

	public static IEnumerable<Vector2Int> Intercardinal {
		get {
			return intercardinalDirections;
		}
	}

	public static IEnumerable<Vector2Int> All {
		get {
			return all;
		}
	}

	/// <summary>
	/// Runs before first use of any property; all is built from the same two instances that
	/// Cardinal and Intercardinal return.
	/// </summary>
	static CardinalVector2Ints()
	{
		cardinalDirections = new CardinalDirections();
		intercardinalDirections = new IntercardinalDirections();
		all = new ChainedEnumerable<Vector2Int>(cardinalDirections, intercardinalDirections);
	}

	private class CardinalDirections : IEnumerable, IEnumerable<Vector2Int>
	{
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<Vector2Int> GetEnumerator()
		{
			yield return Vector2Int.Up;
			yield return Vector2Int.Right;
			yield return Vector2Int.Down;
			yield return Vector2Int.Left;
		}
	}

	private class IntercardinalDirections : IEnumerable, IEnumerable<Vector2Int>
	{
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<Vector2Int> GetEnumerator()
		{
			// Each diagonal is the sum of two adjacent cardinal steps, listed in the same turning
			// order as the cardinal list.
			yield return Vector2Int.Up + Vector2Int.Right;
			yield return Vector2Int.Down + Vector2Int.Right;
			yield return Vector2Int.Down + Vector2Int.Left;
			yield return Vector2Int.Up + Vector2Int.Left;
		}
	}
}
