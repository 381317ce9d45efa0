/*
 * Toggles between two widget sets: SetSelected(true) enables every selected widget and disables
 * every normal one, and false does the reverse.
 */
using UnityEngine;

public class UIButtonGroup : MonoBehaviour
{
    public UIWidget[] selected;

    public UIWidget[] normal;

    public void SetSelected(bool bValue)
    {
        foreach (UIWidget widget in selected)
        {
            widget.enabled = bValue;
        }

        foreach (UIWidget widget in normal)
        {
            widget.enabled = !bValue;
        }
    }
}
