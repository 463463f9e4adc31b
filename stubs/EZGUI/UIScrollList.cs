// Stand-in for EZ GUI's UIScrollList (Above and Beyond Software): keeps its items and their spacing.
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	public GameObject[] sceneItems = new GameObject[0];
	public float itemSpacing, extraEndSpacing;
}
