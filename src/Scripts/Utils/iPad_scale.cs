/*
 * Shrinks this object's x and y scale to fUIScale when the screen aspect rounds to 4:3, then
 * removes this component.
 */
using UnityEngine;

public class iPadScale : MonoBehaviour
{
    public float fUIScale = 0.9f;
    void Start()
    {
        float value = (float)Screen.width / (float)Screen.height * 100.0f;
        float ipadType = (float)4 / (float)3 * 100.0f;
        if (Mathf.Round(value) == Mathf.Round(ipadType))
        {
            transform.localScale = new Vector3(fUIScale, fUIScale, 1);
        }

        Destroy(this);
    }
}
