/*
 * Holds two shared static integers, gotoEquip and gotoSpecial, each starting at -1.
 */
using UnityEngine;

public static class LevelEnd
{
	public static int gotoEquip = -1;
	public static int gotoSpecial = -1;
}
