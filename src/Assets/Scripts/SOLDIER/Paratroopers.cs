/*
 * Spawns paratroopers above a landing point and moves each one down with iTween. Landing points
 * sit beside the first Soldier-tagged object, or this object when there is none, shifted in x by
 * 3, 6, 9 or 12 units in turn; drops start dropHeight times yIncreaseFactor, at least once, above.
 * GetMaxSoldierCount takes the level's base count and adds one when a specialist is equipped.
 */
using UnityEngine;

public class Paratroopers : MonoBehaviour
{
	public Transform paratrooperPrefab;
	public float dropHeight = 30f;
	public float dropTime = 2f;
	private int calledCount;

	public int GetMaxSoldierCount()
	{
		int count = 0;
		int level = MenuProperties.nextLevel;
		// nextLevel is 1-based here, so level 1 reads index 0; levels outside the table give 0
		// before the specialist bonus.
		if (level >= 1 && level <= SoldiersGlobalData.soldierCountInLevel.Length)
			count = SoldiersGlobalData.soldierCountInLevel[level - 1];
		if (SpecialData.GetInstance().GetEquipSpecialist() != PlayerPurchasedStuff.ItemType.empty)
			count++;
		return count;
	}

	public void CallParatrooper(int yIncreaseFactor)
	{
		Vector3 landing = transform.position;
		GameObject leader = GameObject.FindGameObjectWithTag("Soldier");
		if (leader != null)
			landing = leader.transform.position;
		// Cycles through four offsets, e.g. the fifth call (calledCount 4) gives 4 % 4 + 1 = 1, an
		// offset of 3 again.
		landing.x += 3f * (calledCount % 4 + 1);
		calledCount++;
		Vector3 start = landing + new Vector3(0f, dropHeight * Mathf.Max(1, yIncreaseFactor), 0f);
		GameObject trooper = Spawn(paratrooperPrefab, start);
		iTween.MoveTo(trooper, iTween.Hash("position", landing, "time", dropTime, "easetype", "linear"));
	}

	internal static GameObject Spawn(Transform prefab, Vector3 position)
	{
		// Without a prefab a bare object is created; either way it is renamed, tagged Soldier and
		// given a CharacterBase so the movement, revival and targeting code find it.
		GameObject trooper = prefab != null ? ((Transform)Instantiate(prefab, position, Quaternion.identity)).gameObject : new GameObject("Paratrooper");
		trooper.name = "Paratrooper";
		trooper.tag = "Soldier";
		// Places the bare object, which Instantiate did not position.
		trooper.transform.position = position;
		if (trooper.GetComponent<CharacterBase>() == null)
			trooper.AddComponent<CharacterBase>();
		return trooper;
	}
}
