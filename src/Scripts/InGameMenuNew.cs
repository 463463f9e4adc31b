/*
 * Shows and hides this menu's direct children, refreshing the CommandPoints and DogTags labels
 * first when showing; unassigned labels are skipped. StartBazookaAnimation pulses the bazooka
 * button to 1.2 times its current scale in an endless half-second ping-pong that ignores time
 * scale. OpenRealMoney instantiates the assigned prefab.
 */
using UnityEngine;

public class InGameMenuNew : MonoBehaviour
{
	public SpriteText cpAmountText;
	public SpriteText medalAmountText;
	public Transform bazookaBuyButton;
	public GameObject realMoneyMenuPrefab;

	public void ShowAllElements(bool useAnimation)
	{
		UpdateCPamount();
		UpdateMedalamount();
		foreach (Transform element in transform)
			element.gameObject.SetActive(true);
	}

	public void HideAllElements(bool useAnimation)
	{
		foreach (Transform element in transform)
			element.gameObject.SetActive(false);
	}

	public void UpdateCPamount()
	{
		if (cpAmountText != null)
			cpAmountText.Text = CommandPoints.GetCommandPoints().ToString().GetSpaceToCPAmount();
	}

	public void UpdateMedalamount()
	{
		if (medalAmountText != null)
			medalAmountText.Text = DogTags.GetDogTags().ToString();
	}

	public void StartBazookaAnimation()
	{
		if (bazookaBuyButton != null)
			iTween.ScaleTo(bazookaBuyButton.gameObject, iTween.Hash("scale", bazookaBuyButton.localScale * 1.2f, "time", 0.5f, "looptype", "pingPong", "ignoretimescale", true));
	}

	public void OpenRealMoney()
	{
		// Instantiate names a copy after its source plus "(Clone)", so this finds an earlier copy
		// of a prefab named RealMoneyMenuNew; GameObject.Find sees only active objects, so an
		// inactive copy does not block a new one.
		if (GameObject.Find("RealMoneyMenuNew(Clone)") == null)
			Instantiate(realMoneyMenuPrefab);
	}
}
