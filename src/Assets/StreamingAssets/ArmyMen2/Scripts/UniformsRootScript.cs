/*
 * CloseButton returns to the uniform view through SquadLogic.
 */
using UnityEngine;

public class UniformsRootScript : MonoBehaviour
{
	public SquadLogic squadLogic;

	private void CloseButton()
	{
		if (squadLogic != null)
			squadLogic.UniformButton();
	}
}
