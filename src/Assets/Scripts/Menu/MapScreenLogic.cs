/*
 * Map screen controller that switches the side panels for zombie missions and shows the current
 * world as "n/4". Start runs both updates, and SlideChanged refreshes the label whenever the slide
 * changes.
 */
using UnityEngine;

public class MapScreenLogic : MonoBehaviour
{
	private const int WORLD_COUNT = 4;

	public GameObject topBar;
	public bool isShowTutorHand;

	private int currentWorld;

	void Start()
	{
		CheckZombieUI();
		ShowCurrentWorld();
	}

	public void CheckZombieUI()
	{
		// A zombie mission is any nonzero level divisible by 8, e.g. 8 or 16; level 0 is excluded
		// even though 0 % 8 is 0.
		bool zombieMission = MenuProperties.nextLevel != 0 && MenuProperties.nextLevel % 8 == 0;
		SetChildActive("Side", !zombieMission);
		SetChildActive("SideZombie", zombieMission);
		// The lock overlay stays shown until the player has ZombieUnlock, whichever mission is
		// next.
		SetChildActive("SideZombie/Lock", !PlayerInventory.DoesPlayerHave(ItemBase.ItemName.ZombieUnlock));
	}

	public void ClickBackround()
	{
		SetChildActive("LevelInfo", false);
	}

	public void SlideChanged(int newSlide, int oldSlide)
	{
		// Slides are zero-based, so slide 0 is shown as "1/4".
		currentWorld = newSlide;
		ShowCurrentWorld();
	}

	void ShowCurrentWorld()
	{
		Transform label = transform.Find("WorldNumber");
		if (label != null)
			label.GetComponent<SpriteText>().Text = (currentWorld + 1) + "/" + WORLD_COUNT;
	}

	/// <summary>
	/// Resolves nested paths such as "SideZombie/Lock" through Transform.Find and silently skips
	/// missing children.
	/// </summary>
	void SetChildActive(string path, bool active)
	{
		Transform child = transform.Find(path);
		if (child != null)
			child.gameObject.SetActive(active);
	}
}
