/*
 * Deactivates each assigned panel in hidePanels once at Start, skipping null entries.
 */
using UnityEngine;

public class HUDRoot : MonoBehaviour {

    public GameObject[] hidePanels;
	// Use this for initialization
	void Start () 
    {
        foreach (GameObject go in hidePanels)
        {
            if (go)
            {
                go.SetActive(false);
            }
        }
	}

}
