/*
 * Shows and hides this menu's direct children. When showing, it first refreshes two counter
 * labels: one from CommandPoints, spaced by GetSpaceToCPAmount, and one from DogTags. Unassigned
 * labels and an unassigned back button are skipped. StartBackAnimation pulses the back button to
 * 1.2 times the scale it has at that moment, in an endless half-second ping-pong that ignores time
 * scale.
 */
using UnityEngine;

public class InGameMapMenu : MonoBehaviour
{
	public SpriteText cpAmountText;
	public SpriteText medalAmountText;
	public Transform backButton;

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

	public void StartBackAnimation()
	{
		if (backButton != null)
			iTween.ScaleTo(backButton.gameObject, iTween.Hash("scale", backButton.localScale * 1.2f, "time", 0.5f, "looptype", "pingPong", "ignoretimescale", true));
	}
}
