/*
 * At start, replaces the label's text with the config string keyed by the label object's name,
 * unless that string is "UNKNOWN".
 */
using UnityEngine;

public class UILanguage : MonoBehaviour {

    string ID=string.Empty;
    public UILabel showLabel = null;

    void Start()
    {
        if (showLabel != null){
            ID = showLabel.gameObject.name;
            string txt= GameConfig.GetString(ID);
            if (txt != "UNKNOWN")
            {
                showLabel.text = txt;
            }
        }
    }
}
