/*
 * Forward button handler: hides this screen, shows the map screen and puts the top bar in its map
 * state; mapScreen and topBar must be assigned.
 */
using UnityEngine;

public class MainScreenLogic : MonoBehaviour
{
	public GameObject mapScreen;
	public GameObject topBar;

	public void ForwardButton()
	{
		gameObject.SetActive(false);
		mapScreen.SetActive(true);
		topBar.GetComponent<TopBarLogic>().SetState(TopBarLogic.TopBarState.MapScreen);
	}
}
