/*
 * Runs the level-failed flow: doGameFail hides the in-game buttons, shows the failure screen, logs
 * an event and pauses the game; doContinue reverses this, optionally reviving dead soldiers. The
 * levelFailed flag turns repeated failure calls into no-ops until doContinue clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelEndCheck : MonoBehaviour
{
	public GameObject levelFailedScreen;
	private bool levelFailed;

	public void doContinue(bool revive)
	{
		levelFailed = false;
		if (levelFailedScreen != null)
			levelFailedScreen.SetActive(false);
		// Revival touches only Soldier-tagged objects that have a CharacterBase and are dead,
		// restoring full health; living soldiers keep their current health.
		if (revive) {
			foreach (GameObject soldier in GameObject.FindGameObjectsWithTag("Soldier")) {
				CharacterBase character = soldier.GetComponent<CharacterBase>();
				if (character != null && character.isDead) {
					character.isDead = false;
					character.health = character.maxHealth;
				}
			}
		}
		// Resets Time.timeScale to 1, so PauseGame.IsPaused turns false and SoldierMove and
		// SoldierShoot take input again.
		PauseGame.Unpause();
		SetButtonsState(InGameButtonsNew.InGameButtonState.ButtonsOnly);
	}

	public void doGameFail()
	{
		if (levelFailed)
			return;
		levelFailed = true;
		SetButtonsState(InGameButtonsNew.InGameButtonState.ShowNothing);
		if (levelFailedScreen != null)
			levelFailedScreen.SetActive(true);
		LogToFlurry("Level_Failed", null, null);
		PauseGame.Pause();
	}

	public void AddInGameBoughtToFlurry(string item)
	{
		LogToFlurry("In_Game_Bought", "ITEM", item);
	}

	/// <summary>
	/// Every event carries a LEVEL parameter, e.g. "Level_7" when nextLevel is 7; the extra pair is
	/// added only when key is not null.
	/// </summary>
	private void LogToFlurry(string eventName, string key, string value)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("LEVEL", "Level_" + MenuProperties.nextLevel);
		if (key != null)
			parameters.Add(key, value);
		FlurryAgent.LogEventWithParameters(eventName, parameters);
	}

	/// <summary>
	/// Does nothing when no object has the InGameButtons tag or that object lacks an
	/// InGameButtonsNew component.
	/// </summary>
	private void SetButtonsState(InGameButtonsNew.InGameButtonState state)
	{
		GameObject buttons = GameObject.FindGameObjectWithTag("InGameButtons");
		if (buttons != null && buttons.GetComponent<InGameButtonsNew>() != null)
			buttons.GetComponent<InGameButtonsNew>().ChangeStateTo(state);
	}
}
