/*
 * Loads a rank texture from Resources; negative ranks become 0, and a missing texture gives null.
 */
using UnityEngine;

public static class RankTextureFetcher
{
	public static Texture GetTexture(int rank, bool big)
	{
		string path = (big ? "Rank/rank_big_" : "Rank/rank_") + Mathf.Max(0, rank);
		return Resources.Load(path, typeof(Texture2D)) as Texture;
	}
}
