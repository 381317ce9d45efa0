/*
 * Keeps exactly one icon of a set visible: setChooseIconType hides every entry, then shows the one
 * whose index equals the enum value, reached through the static instance set in Start.
 */
using UnityEngine;

public class GameUIChooseIcon : MonoBehaviour {

    public GameObject[] chooseIcon;
    
    private static GameUIChooseIcon mInstance = null;
    public static GameUIChooseIcon instance
    {
        get
        {
            return mInstance;
        }
    }
    
    void Start () {
        mInstance = this;
	}

    public void setChooseIconType(GameUIChooseIconType type)
    {
        foreach (GameObject chooseIconch in chooseIcon)
        {
            chooseIconch.SetActive(false);
        }
        
        chooseIcon[(int)type].SetActive(true);
    }
}
