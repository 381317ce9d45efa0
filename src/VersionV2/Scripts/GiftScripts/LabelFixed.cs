/*
 * Moves this object vertically to sit below the tallest widget under target, lowered further by
 * offset.
 */
using UnityEngine;

public class LabelFixed : MonoBehaviour
{
    public Transform target;
    public float offset;

    private float getMaxSize()
    {
        UIWidget widget = null;
        foreach (UIWidget sprites in target.GetComponentsInChildren<UIWidget>())
        {
            if (widget == null)
            {
                widget = sprites;
            }
            else if (widget.relativeSize.y < sprites.relativeSize.y)
            {
                widget = sprites;
            }
        }
        if (widget == null)
        {
            Debug.LogError("null");
            return 0;
        }
        // For example, target y 100, tallest relative height 1 at scale 40 and offset 10 give y
        // 50; with no widgets, it logs and returns 0.
        return target.localPosition.y - widget.relativeSize.y * widget.transform.localScale.y - offset;
    }

    public void ResetPosition()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, getMaxSize(), transform.localPosition.z);
    }
}
