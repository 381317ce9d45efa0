/*
 * Fills one gift activity page from a GiftTaskInfo: the time line, content and notice text,
 * repositioned LabelFixed anchors, and one GiftItem row per task. Rows from the previous fill are
 * destroyed first. A short delayed Reset then repositions the grid and scroll panels once the new
 * rows are in place.
 */
using System.Collections.Generic;
using UnityEngine;
public class GoftGrid : MonoBehaviour
{ 
	public UILabel title;
	public UILabel activeTime;
	public UILabel activeContent;
    public UILabel activeNotice;
	public UIGrid parent;
	public GameObject prefab;
	public LabelFixed[] labelFixeds;
	List<GameObject> childs = new List<GameObject>();

	private void clear()
	{
		foreach(GameObject go in childs)
		{
			Destroy(go);
		}
		childs.Clear();
	}
    public void RefreshItem(GiftTaskInfo gb)
    {
        clear();
        GiftTime gt = UIGiftNetMsg.Instance.findTimeById(gb.id);
        if (gt != null)
        {
            // The time text is resolved through GameConfig.GetString and formatted with start and
            // end month, day, hour and two-digit minute as arguments 0 to 7. If the lookup returns
            // "UNKNOWN", the raw string is shown with literal \n turned into line breaks. With no
            // time record, the previous text stays.
            string tipsString = GameConfig.GetString(gb.time);
            if (tipsString != "UNKNOWN")
            {
                activeTime.text = string.Format(tipsString, gt.startTime.Month, gt.startTime.Day, gt.startTime.Hour, gt.startTime.Minute.ToString("d2"), 
                    gt.endTime.Month, gt.endTime.Day, gt.endTime.Hour, gt.endTime.Minute.ToString("d2"));
            }
            else
            {
                activeTime.text = gb.time.Replace("\\n", "\n");
            }
        }

        activeContent.text = gb.content.Replace("\\n", "\n");
        activeNotice.text = gb.notice.Replace("\\n", "\n");

        if (labelFixeds != null && labelFixeds.Length > 0)
        {
            for (int i = 0; i < labelFixeds.Length; i++)
            {
                labelFixeds[i].ResetPosition();
            }
        }
        if (parent != null && prefab != null)
        {
            foreach (ActiveTaskInfo ati in gb.activeTaskInfos)
            {
                GameObject go = NGUITools.AddChild(parent.gameObject, prefab);
                GiftItem item = go.GetComponent<GiftItem>();
                if (item != null)
                {
                    item.Refresh(ati, null);
                }
                childs.Add(go);
            }
        }
        // Unity's Destroy removes the old rows only at the end of the frame, so repositioning
        // waits 0.05 seconds until they are gone.
        Invoke("Reset", 0.05f);
    }
	
    private void Reset()
    {
        ResetPanel(activeContent);
        ResetPanel(activeNotice);
        ResetPanel(parent);
    }

    /// <summary>
    /// Repositions the grid on every call, so Reset repositions it three times. It then snaps the
    /// draggable panel enclosing dragGo back to its start; a null component, or one outside any
    /// panel, stops after the grid step.
    /// </summary>
    private void ResetPanel(Component dragGo)
    {
        if (parent != null)
        {
            parent.Reposition(true);
        }
        if (dragGo == null)
        {
            return;
        }
        UIDraggablePanel panel = NGUITools.FindInParents<UIDraggablePanel>(dragGo.gameObject);
        if (panel == null)
        {
            return;
        }
        panel.ResetPosition();
    }
}
