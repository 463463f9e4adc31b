// Stand-in for EZ GUI's SpriteText (Above and Beyond Software): keeps its text and colour and measures a text's width.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1f;

	public string Text { get { return text; } set { text = value; } }
	public Color Color { set { SetColor(value); } }

	public void SetColor(Color c) { color = c; }

	public float GetWidth(string str) { return characterSize * str.Length; }
}
