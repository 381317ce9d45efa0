/*
 * At start, joins the config strings for each listed ID in order and shows them on the label,
 * unless the list is empty or the joined text equals "UNKNOWN".
 */
using UnityEngine;
using System.Collections.Generic;
public class UILanguageCombine : MonoBehaviour 
{

    public UILabel showLabel = null;
    public List<string> lst;
    void Start()
    {
        if (lst.Count > 0)
        {
            string txt=string.Empty;
            foreach (string ID in lst)
            {
                txt += GameConfig.GetString(ID);
            }
            if (txt != "UNKNOWN")
            {
                showLabel.text = txt;
            }
        }
    }
}
