using System.Collections.Generic;
using UnityEngine;

public static class RandomTools {

	/// <summary>
	/// Up to n distinct elements of array in random order; all of them when the array has n or
	/// fewer, none for a null array.
	/// </summary>
	public static List<T> PickRandom<T> (T[] array, int n) {
		List<T> pool = array == null ? new List<T> () : new List<T> (array);
		int count = Mathf.Max (0, Mathf.Min (n, pool.Count));
		// Partial Fisher-Yates: slot i takes a random element from those not yet picked.
		for (int i = 0; i < count; i++) {
			int j = Random.Range (i, pool.Count);
			T picked = pool [j];
			pool [j] = pool [i];
			pool [i] = picked;
		}
		return pool.GetRange (0, count);
	}
}
