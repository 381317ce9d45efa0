/*
 * Post picker: clicking an item named Chairman, Administrator or General sends key 1, 2 or 3 to
 * receiveGO's OnDictItem_Click and closes the picker; OK and close only close it.
 */
using UnityEngine;

public class FormPostDict : MonoBehaviour
{
    public const string Chairman = "Chairman";
    public const string Administrator = "Administrator";
    public const string General = "General";

    public Transform receiveGO;
    private void OK_Click(GameObject go)
    {
        FormBaseInfo.Instance.Hide_FormPostDict();
    }

    private void Close_Click(GameObject go)
    {
        FormBaseInfo.Instance.Hide_FormPostDict();
    }

    private void SelectDictItem_Click(GameObject go)
    {
        int key = GetKey(go.name);
        if (receiveGO != null)
        {
            // DontRequireReceiver lets receiveGO lack the method without an error being raised.
            receiveGO.SendMessage("OnDictItem_Click", key, SendMessageOptions.DontRequireReceiver);
        }
        Close_Click(null);
    }

    /// <summary>
    /// Any other name gives key 0.
    /// </summary>
    int GetKey(string name)
    {
        int key = 0;
        if (name == Chairman)
        {
            key = 1;
        }
        else if (name == Administrator)
        {
            key = 2;
        }
        else if (name == General)
        {
            key = 3;
        }
        return key;
    }
}
