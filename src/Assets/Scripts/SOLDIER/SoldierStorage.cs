/*
 * Keeps the soldier roster in static state: a list of living soldiers, an array of active soldiers
 * and a recruited count. GetLivingSoldier takes from the front of the list or recruits a new
 * soldier. MoveActiveSoldiersToLiving returns surviving active soldiers to that front, and
 * Serialize and Deserialize turn either list to and from text. Each soldier's hp is cached from a
 * per-rank table that resetHpRelatedToLevel rebuilds from GameSettings.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class SoldierStorage
{
	public struct SoldierData
	{
		public int xp;
		public string name;
		public int id;
		public int faceId;
		public bool isDead;
		internal int hp;
	}

	public static SoldierData[] activeSoldiers = new SoldierData[0];

	private static List<SoldierData> livingSoldiers = new List<SoldierData>();
	private static int recruitedCount;
	/// <summary>
	/// Minimum XP for each rank, indexed by rank; GetRank's upward scan needs the values in
	/// ascending order.
	/// </summary>
	private static readonly int[] rankXP = { 0, 100, 250, 500, 800, 1200, 1700, 2300, 3000, 4000 };
	private static int[] hpByRank = new int[rankXP.Length];

	static SoldierStorage()
	{
		resetHpRelatedToLevel();
	}

	public static int GetRank(int xp)
	{
		int rank = 0;
		// xp 600 passes 100, 250 and 500 but not 800, so it gives rank 3. Any xp from 4000 up
		// gives rank 9, and negative xp gives rank 0.
		while (rank + 1 < rankXP.Length && xp >= rankXP[rank + 1])
		{
			rank++;
		}
		return rank;
	}

	public static int GetRankXPValue(int rank)
	{
		return rankXP[Mathf.Clamp(rank, 0, rankXP.Length - 1)];
	}

	public static void SetDataValuesRelatedToRank(ref SoldierData data)
	{
		data.hp = hpByRank[GetRank(data.xp)];
	}

	public static void resetHpRelatedToLevel()
	{
		int[] hp = new int[rankXP.Length];
		for (int i = 0; i < hp.Length; i++)
		{
			hp[i] = 100;
		}
		// Both tables hold rank#hp entries joined by |, and the default table is applied first so
		// the custom one overrides it. Entries with a bad shape, a rank outside 0..9 or hp of zero
		// or less are skipped, so "2#150|12#9" only sets rank 2.
		foreach (string table in new string[] { GameSettings.defaultHpRelatedToLevel, GameSettings.hpRelatedToLevel })
		{
			foreach (string entry in (table ?? string.Empty).Split('|'))
			{
				string[] values = entry.Split('#');
				int rank, value;
				if (values.Length == 2 && int.TryParse(values[0], out rank) && int.TryParse(values[1], out value) && rank >= 0 && rank < hp.Length && value > 0)
				{
					hp[rank] = value;
				}
			}
		}
		hpByRank = hp;
		// Soldiers cache their hp, so every stored soldier is refreshed against the new table.
		for (int i = 0; i < livingSoldiers.Count; i++)
		{
			SoldierData data = livingSoldiers[i];
			SetDataValuesRelatedToRank(ref data);
			livingSoldiers[i] = data;
		}
		for (int i = 0; activeSoldiers != null && i < activeSoldiers.Length; i++)
		{
			SetDataValuesRelatedToRank(ref activeSoldiers[i]);
		}
	}

	public static int GetLivingSoldierCount()
	{
		return livingSoldiers.Count;
	}

	public static SoldierData GetLivingSoldier()
	{
		SoldierData data;
		if (livingSoldiers.Count > 0)
		{
			data = livingSoldiers[0];
			livingSoldiers.RemoveAt(0);
		}
		else
		{
			data = new SoldierData();
			// The new id is one past the highest known id. Face ids cycle through 1..faceIdMax, so
			// with faceIdMax 4, id 6 gets face 2.
			data.id = GetRectruitedSoldierCount() + 1;
			data.name = NamePool.getName(data.id - 1);
			data.faceId = (data.id - 1) % GameSettings.faceIdMax + 1;
			data.xp = GetRankXPValue(PlayerPurchasedStuff.GetRecruitLevel());
			SetDataValuesRelatedToRank(ref data);
			recruitedCount = data.id;
		}
		return data;
	}

	public static int GetRectruitedSoldierCount()
	{
		int count = recruitedCount;
		for (int i = 0; activeSoldiers != null && i < activeSoldiers.Length; i++)
		{
			count = Mathf.Max(count, activeSoldiers[i].id);
		}
		return count;
	}

	public static int GetTotalSoldierCount()
	{
		int count = livingSoldiers.Count;
		for (int i = 0; activeSoldiers != null && i < activeSoldiers.Length; i++)
		{
			if (!activeSoldiers[i].isDead)
			{
				count++;
			}
		}
		return count;
	}

	public static void MoveActiveSoldiersToLiving()
	{
		// Active ids are folded into recruitedCount first, because clearing the array would hide
		// them from GetRectruitedSoldierCount.
		recruitedCount = GetRectruitedSoldierCount();
		List<SoldierData> back = new List<SoldierData>();
		for (int i = 0; activeSoldiers != null && i < activeSoldiers.Length; i++)
		{
			// Dead and nameless slots are dropped; the survivors go ahead of the existing list and
			// keep their array order.
			if (!activeSoldiers[i].isDead && activeSoldiers[i].name != null)
			{
				back.Add(activeSoldiers[i]);
			}
		}
		livingSoldiers.InsertRange(0, back);
		activeSoldiers = new SoldierData[0];
	}

	internal static string Serialize(bool active)
	{
		StringBuilder builder = new StringBuilder();
		IList<SoldierData> soldiers = active ? (IList<SoldierData>)activeSoldiers : livingSoldiers;
		foreach (SoldierData soldier in soldiers)
		{
			// Fields are xp,id,faceId,dead as 1/0,hp,name, with the name last so that Parse's
			// six-way split keeps any commas inside a name.
			builder.Append(soldier.xp).Append(',').Append(soldier.id).Append(',').Append(soldier.faceId).Append(',').Append(soldier.isDead ? 1 : 0).Append(',').Append(soldier.hp).Append(',').Append(soldier.name).Append(';');
		}
		return builder.ToString();
	}

	internal static void Deserialize(string living, string active, int recruited)
	{
		livingSoldiers = Parse(living);
		activeSoldiers = Parse(active).ToArray();
		recruitedCount = recruited;
	}

	private static List<SoldierData> Parse(string serialized)
	{
		List<SoldierData> list = new List<SoldierData>();
		foreach (string entry in (serialized ?? string.Empty).Split(';'))
		{
			// Pieces that fail to parse, such as the empty one after the final semicolon, are
			// skipped. The hp is read as saved, not recomputed from rank.
			string[] values = entry.Split(new char[] { ',' }, 6);
			SoldierData soldier = new SoldierData();
			if (values.Length == 6 && int.TryParse(values[0], out soldier.xp) && int.TryParse(values[1], out soldier.id) && int.TryParse(values[2], out soldier.faceId) && int.TryParse(values[4], out soldier.hp))
			{
				soldier.isDead = values[3] == "1";
				soldier.name = values[5];
				list.Add(soldier);
			}
		}
		return list;
	}
}
