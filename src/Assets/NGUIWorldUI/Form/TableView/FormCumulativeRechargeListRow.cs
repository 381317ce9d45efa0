/*
 * One activity row. SetValue keeps the activity and shows its name with a date-only range, and a
 * click opens the activity popup for the kept activity.
 */
using UnityEngine;

public class FormCumulativeRechargeListRow : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtTime;
  
    ActivityListData currentInfo;
    public void SetValue(ActivityListData info)
    {
        currentInfo = info;
        if (null != txtName)
        {
            txtName.text = info.name;
        }
        if (null != txtTime)
        {
            txtTime.text = GetFormatTime(info.startTime, info.overTime);
        }
    }
    public string GetFormatTime(System.DateTime startTime, System.DateTime overTime)
    {
        //活动开始时间－结束时间
        string sdate = startTime.ToString("yyyy-MM-dd");
        // Dates only, unlike the detail view, which adds hours and minutes.
        string edate = overTime.ToString("yyyy-MM-dd");
        string txt = sdate + " - " + edate;
        return txt;
    }
    void On_RowClick(GameObject go)
    {
        UIActivityPanel.instance.Show_ActiveListPopupForm(currentInfo);
    }

   

}
