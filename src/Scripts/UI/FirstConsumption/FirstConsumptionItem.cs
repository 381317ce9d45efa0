/*
 * Builds the first-consumption reward grid at start. Copies of the template are placed row by row
 * with the given spacing, each tagged with a sequential slot index. Placement stops at
 * maxItemCount copies or when all rows and columns are used, and the background is then scaled to
 * the bounds of the placed cells.
 */
using UnityEngine;

public class FirstConsumptionItem : MonoBehaviour
{
    public GameObject template;
    public UIWidget background;
    public int maxItemCount = 8;
    public int maxRows = 4;
    public int maxColumns = 4;
    public int spacing = 128;
    public int LineSpacing = 100;
    public int padding = 10;

    void Start()
    {
        if (template != null)
        {
            int w = 0;
            Bounds b = new Bounds();

            for (int i = 0; i < maxRows; ++i)
            {
                for (int j = 0; j < maxColumns; ++j)
                {
                    GameObject go = NGUITools.AddChild(gameObject, template);
                    Transform t = go.transform;

                    // These are cell centres. With the defaults, row 0 column 1 lands at x = 10 +
                    // 1.5*128 = 202 and y = -10 - 0.5*100 = -60.
                    t.localPosition = new Vector3(padding + (j + 0.5f) * spacing,
                        -padding - (i + 0.5f) * LineSpacing, 0f);

                    FirstConsumptionSlot slot = go.GetComponent(typeof(FirstConsumptionSlot)) as FirstConsumptionSlot;
                    slot.slot = w;

                    // The bounds start at the origin with zero size, so the size grows to each
                    // cell's far corner. With the defaults, 8 items in 4 columns end at (532,
                    // -220), giving a size of 532 by 220.
                    b.Encapsulate(new Vector3(padding * 2f + (j + 1) * spacing,
                        -padding * 2f - (i + 1) * LineSpacing, 0f));

                    if (++w >= maxItemCount)
                    {
                        if (background != null)
                        {
                            background.transform.localScale = b.size;
                        }
                        return;
                    }
                }
            }

            if (background != null)
            {
                background.transform.localScale = b.size;
            }
        }
    }
}
