/*
 * Activates the child named after the chosen TabPanelType and deactivates the children named after
 * every other value, skipping any child that is absent.
 */
using UnityEngine;

public class VerticalTableManager : MonoBehaviour
{
    public void SwitchTab(TabPanelType tab)
    {
        foreach (TabPanelType panel in System.Enum.GetValues(typeof(TabPanelType)))
        {
            Transform child = transform.Find(panel.ToString());
            if (child != null)
                child.gameObject.SetActive(panel == tab);
        }
    }
}
