// Stand-in for EZ GUI's UIListItemContainer (Above and Beyond Software): marks a scroll-list item holding other controls.
using UnityEngine;

public class UIListItemContainer : MonoBehaviour
{
}
