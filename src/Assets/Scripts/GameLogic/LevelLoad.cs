/*
 * Component wrapper that loads a scene by name through Application.LoadLevel.
 */
using UnityEngine;

public class LevelLoad : MonoBehaviour
{
	public void LoadAs2D(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
}
