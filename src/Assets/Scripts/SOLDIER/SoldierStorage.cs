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
	private static readonly int[] rankXP = { 0, 100, 250, 500, 800, 1200, 1700, 2300, 3000, 4000 };
	private static int[] hpByRank = new int[rankXP.Length];

	static SoldierStorage()
	{
		resetHpRelatedToLevel();
	}

	public static int GetRank(int xp)
	{
		int rank = 0;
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
		foreach (string text in new string[] { GameSettings.defaultHpRelatedToLevel, GameSettings.hpRelatedToLevel })
		{
			foreach (string entry in (text ?? string.Empty).Split('|'))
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
		recruitedCount = GetRectruitedSoldierCount();
		List<SoldierData> back = new List<SoldierData>();
		for (int i = 0; activeSoldiers != null && i < activeSoldiers.Length; i++)
		{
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
		StringBuilder text = new StringBuilder();
		IList<SoldierData> soldiers = active ? (IList<SoldierData>)activeSoldiers : livingSoldiers;
		foreach (SoldierData s in soldiers)
		{
			text.Append(s.xp).Append(',').Append(s.id).Append(',').Append(s.faceId).Append(',').Append(s.isDead ? 1 : 0).Append(',').Append(s.hp).Append(',').Append(s.name).Append(';');
		}
		return text.ToString();
	}

	internal static void Deserialize(string living, string active, int recruited)
	{
		livingSoldiers = Parse(living);
		activeSoldiers = Parse(active).ToArray();
		recruitedCount = recruited;
	}

	private static List<SoldierData> Parse(string text)
	{
		List<SoldierData> list = new List<SoldierData>();
		foreach (string entry in (text ?? string.Empty).Split(';'))
		{
			string[] v = entry.Split(new char[] { ',' }, 6);
			SoldierData s = new SoldierData();
			if (v.Length == 6 && int.TryParse(v[0], out s.xp) && int.TryParse(v[1], out s.id) && int.TryParse(v[2], out s.faceId) && int.TryParse(v[4], out s.hp))
			{
				s.isDead = v[3] == "1";
				s.name = v[5];
				list.Add(s);
			}
		}
		return list;
	}
}
