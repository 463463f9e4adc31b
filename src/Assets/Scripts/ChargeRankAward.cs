/*
 * Holds one shared table of 15 ints, each starting at -1, built once when the class initializes.
 */
using UnityEngine;

public static class ChargeRankAward
{
    public static int[] getServerRank = NewRanks();

    internal static int[] NewRanks()
    {
        int[] ranks = new int[15];
        for (int i = 0; i < ranks.Length; i++)
        {
            ranks[i] = -1;
        }
        return ranks;
    }
}
