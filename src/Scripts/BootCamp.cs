/*
 * Steps the tutorial through its tasks and shows the matching text box, text and background. Start
 * hands the text box to InGameButtonsNew when the tagged object is present.
 */
using UnityEngine;

public class BootCamp : MonoBehaviour
{
	public enum TutorialTasks
	{
		Map,
		BuyBazookas,
		Finished
	}

	public Transform textBox;
	public SpriteText taskText;
	public GameObject background;
	public string[] taskTexts;
	private TutorialTasks task = TutorialTasks.Map;

	void Start()
	{
		GameObject buttons = GameObject.FindGameObjectWithTag("InGameButtons");
		if (textBox != null && buttons != null && buttons.GetComponent<InGameButtonsNew>() != null)
			buttons.GetComponent<InGameButtonsNew>().SetTutorialTextBox(textBox);
		ShowTextAndBackground();
	}

	public TutorialTasks GetTutorialTask()
	{
		return task;
	}

	public void NextTask()
	{
		// Once Finished, further calls do nothing.
		if (task == TutorialTasks.Finished)
			return;
		task++;
		// Reaching BuyBazookas lets the player buy bazookas in the boot camp.
		if (task == TutorialTasks.BuyBazookas)
			MenuProperties.canBuyBazookaInBootCamp = true;
		ShowTextAndBackground();
	}

	public void ShowTextAndBackground()
	{
		bool show = task != TutorialTasks.Finished;
		if (background != null)
			background.SetActive(show);
		if (textBox != null)
			textBox.gameObject.SetActive(show);
		if (taskText != null)
			taskText.Text = show && taskTexts != null && (int)task < taskTexts.Length ? taskTexts[(int)task] : string.Empty;
	}
}
