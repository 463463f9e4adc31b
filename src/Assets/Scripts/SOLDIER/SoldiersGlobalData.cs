/*
 * Keeps one static table of 35 soldier counts, shared by all callers.
 */
using UnityEngine;

public static class SoldiersGlobalData
{
	/// <summary>
	/// The array is public and writable, so any change reaches every reader.
	/// </summary>
	public static int[] soldierCountInLevel =
	{
		2, 2, 3, 1,
		3, 2, 3, 1,
		2, 2, 3, 1,
		3, 2, 3, 1,
		2, 3, 2, 1,
		2, 3, 3, 1,
		2, 3, 3, 2,
		1, 3, 3, 1,
		1, 1, 1
	};
}
