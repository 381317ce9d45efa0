/*
 * Sets the target label's text from the config string for ConfigKey once at start, then removes
 * this component.
 */
using UnityEngine;
using Engine.Utility;
using Global;

public class LabelLocalization : MonoBehaviour
{
    public UILabel targetLabel;
    public string ConfigKey;

    // Use this for initialization
    void Start()
    {
        if (targetLabel == null)
            return;

        targetLabel.text = GameConfig.GetString(ConfigKey);

        Destroy(this);
    }
}
