// Stand-in for EZ GUI's UIButton (Above and Beyond Software): keeps its control state, size, colour and render camera.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public enum CONTROL_STATE { NORMAL, ACTIVE, DISABLED, HIGHLIGHT, PRESSED }

	public Camera renderCamera;
	public float width, height;
	public Color color = Color.white;
	CONTROL_STATE state = CONTROL_STATE.ACTIVE;

	public CONTROL_STATE controlState { get { return state; } }
	public void SetControlState(CONTROL_STATE s) { state = s; }

	public Color Color { set { SetColor(value); } }
	public void SetColor(Color c) { color = c; }

	public Vector3 TopLeft { get { return new Vector3(-width / 2, height / 2, 0); } }
	public Vector3 BottomRight { get { return new Vector3(width / 2, -height / 2, 0); } }
}
