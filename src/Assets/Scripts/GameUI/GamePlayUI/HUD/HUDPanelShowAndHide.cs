/*
 * Click handler that deactivates every listed hide panel and then activates every listed show
 * panel.
 */
using UnityEngine;

public class HUDPanelShowAndHide : MonoBehaviour {

    public GameObject[] hidePanels;
    public GameObject[] showPanels;
    public void OnClick()
    {
        foreach (GameObject go in hidePanels)
        {
            if (go)
            {
                go.SetActive(false);
            }
        }
        // Showing runs after hiding, so a panel in both lists ends up active. Null entries are
        // skipped.
        foreach (GameObject go in showPanels)
        {
            if (go)
            {
                go.SetActive(true);
            }
        }
    }
}
