using UnityEngine;

public class SwapPoint : MonoBehaviour
{
	public Transform paratrooperPrefab;
	public float spacing = 3f;

	public void CreateParatrooper(int count)
	{
		for (int i = 0; i < count; i++) {
			Vector3 position = transform.position + new Vector3(spacing * i, 0f, 0f);
			GameObject trooper = paratrooperPrefab != null ? ((Transform)Instantiate(paratrooperPrefab, position, transform.rotation)).gameObject : new GameObject("Paratrooper");
			trooper.name = "Paratrooper";
			trooper.tag = "Soldier";
			trooper.transform.position = position;
			if (trooper.GetComponent<CharacterBase>() == null)
				trooper.AddComponent<CharacterBase>();
		}
	}
}
