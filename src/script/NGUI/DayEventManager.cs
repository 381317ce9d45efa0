/*
 * RefreshMissionGrids reads DayEventDB from GameConfig and the lists kept in DayEventManager_date,
 * and skips any part whose reference is not set. It reads takenAwards as it stands, so
 * DayEventManager_date.CheckResult has to run after each new award result for the buttons to be
 * current. Instance is set in Awake and cleared only when that same object is destroyed.
 */
using UnityEngine;

// The daily-activeness page: one grid slot a daily event (table "dayevent"), how many are
// achieved today, and the reward buttons (GetReward_Button.m_index) greyed once taken.
public class DayEventManager : MonoBehaviour
{
    private static DayEventManager mInstance = null;
    public static DayEventManager Instance
    {
        get { return mInstance; }
    }

    public UIDayEventGrid missionGrid;
    public UILabel activenessLabel;
    public GetReward_Button[] rewardButtons;
    public GameObject RewardPanel;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    public void RefreshMissionGrids()
    {
        DayEventDatabase db = GameConfig.Instance.DayEventDB;
        // A missing database gives a total of 0, and then no event counts as achieved.
        int total = db != null ? db.Count : 0;

        if (missionGrid != null)
        {
            missionGrid.RefreshSlots(total);
        }

        if (activenessLabel != null)
        {
            int achieved = 0;
            foreach (string s in DayEventManager_date.serverDateList)
            {
                int id;
                // Only ids that parse and exist in the table are counted, and a repeated id counts
                // each time; for example, ["3","x","99"] with only 3 in the table gives 1/total.
                if (int.TryParse(s, out id) && db != null && db.FindByID(id) != null)
                {
                    achieved++;
                }
            }
            activenessLabel.text = string.Format("{0}/{1}", achieved, total);
        }

        if (rewardButtons != null)
        {
            foreach (GetReward_Button button in rewardButtons)
            {
                if (button == null)
                {
                    continue;
                }
                bool taken = DayEventManager_date.takenAwards.Contains(button.m_index);
                if (button.box_collider != null)
                {
                    // A taken reward loses its collider, so it can no longer be clicked.
                    button.box_collider.enabled = !taken;
                }
                if (button.btn_label != null)
                {
                    button.btn_label.text = GameConfig.GetString(taken ? "DayRewardHave" : "GETREWARDBOXBUTTON");
                }
            }
        }
    }
}
