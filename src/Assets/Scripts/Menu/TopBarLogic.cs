/*
 * Holds the top bar's state and handles the shop button, which opens the real-money menu prefab
 * only while no open copy of it is found.
 */
using UnityEngine;

public class TopBarLogic : MonoBehaviour
{
	public enum TopBarState
	{
		MainScreen,
		MapScreen,
		SquadScreen,
		Loading
	}

	public GameObject realMoneyMenuPrefab;

	private TopBarState state = TopBarState.MainScreen;

	public TopBarState GetState()
	{
		return state;
	}

	public void SetState(TopBarState newState)
	{
		state = newState;
	}

	public bool IsRealMoneyMenuActive()
	{
		// Matches the name Unity gives an instance of a prefab called RealMoneyMenuNew, so
		// renaming the prefab breaks this check.
		return GameObject.Find("RealMoneyMenuNew(Clone)") != null;
	}

	public void ShopButton()
	{
		if (!IsRealMoneyMenuActive())
			Instantiate(realMoneyMenuPrefab);
	}
}
