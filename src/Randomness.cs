using System.Collections.Generic;

/// <summary>
/// Random helpers on UnityEngine.Random.
/// </summary>
public static class Randomness {

	/// <summary>
	/// Shuffles the list in place (Fisher-Yates).
	/// </summary>
	public static void ShuffleLists<T> (List<T> list) {
		for (int i = list.Count - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range (0, i + 1);
			T swap = list [i];
			list [i] = list [j];
			list [j] = swap;
		}
	}
}
