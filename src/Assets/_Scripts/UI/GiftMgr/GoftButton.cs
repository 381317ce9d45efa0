/*
 * Builds one button per gift-task config entry, links each button back to the manager, and
 * switches which gift panel is visible. Entries that UIGiftNetMsg reports absent are skipped.
 * Clicking a button calls showOnePanel, which hides every entry's panel before showing the chosen
 * one and refreshing its grid or item component. The config dictionary is the shared state: panels
 * and the btn_Go links stored during initialize are read from its entries, so later calls depend
 * on initialize having run.
 */
using UnityEngine;
using System;

public class ButtonGoft : MonoBehaviour
{
    public UILabel label;
    private ButtonPanelManger buttonPanelManger ;
    private GiftTaskInfo gb  ;

    public void Refresh(GiftTaskInfo gb, ButtonPanelManger bpm)
    {
        buttonPanelManger = bpm;
        this.gb = gb;
        label. text = gb.btnKey;
    }

    private void OnClick()
    {
        if (gb == null || buttonPanelManger == null)
        {
            return;
        }

        buttonPanelManger.showOnePanel(gb);
    }
}
public class ButtonPanelManger : MonoBehaviour
{
    public int initShowType;
    public GameObject panelParent;
    public GameObject buttonParent;
    public GameObject buttonPrefab;
    public GoftBtn[] goftBtns;
    public GiftTaskInfo[] taskInfos;
    private int currentGoftType = -1;//当前展示的界面

    void Start()
    {
        initialize();
    }
    void initialize()
    {
        GiftTaskInfo gt = null;
        char start = 'a';
        char startTwo = 'a';
        char[] cs = new char[2];
        foreach (GiftTaskInfo gi in GiftStringConfig.m_Datas.Values)
        {
            int id = gi.id;
            // Entry -3 appears only when type 18 exists, and positive ids only when their own type
            // exists; zero and other negative ids always appear.
            if (id == -3 && UIGiftNetMsg.Instance.GetExistByType(18) == false)
            {
                continue;
            }
            if (UIGiftNetMsg.Instance.GetExistByType(id) == false && id > 0)
            {
                continue;
            }
            GameObject btnIns = NGUITools.AddChild(buttonParent, buttonPrefab);
            // Start is bumped before use, so names run ab, ac up to ay; then start wraps to a and
            // startTwo advances, giving ba. Neither letter is ever z.
            start++;
            if (start >= 'z')
            {
                start = 'a';
                startTwo++;
            }
            if (startTwo >= 'z')
            {
                startTwo = 'a';
            }
            cs[0] = startTwo;
            cs[1] = start;
            String str = new String(cs);
            // The generated two-letter name is used only when the entry's cloneName is empty.
            btnIns.name = gi.cloneName == string.Empty ? str : gi.cloneName;
            gi.btn_Go = btnIns;
            ButtonGoft bg = btnIns.GetComponent<ButtonGoft>();
            bg.Refresh(gi, this);
            // If several entries match, the last one enumerated becomes the initial panel.
            if (id == initShowType)
            {
                gt = gi;
            }
        }
        UIGrid ui = buttonParent.GetComponent<UIGrid>();
        if (ui != null)
        {
            ui.Reposition(true);
        }

        // An initShowType of -100 turns off the initial panel.
        if (initShowType != -100 && gt != null)
        {
            showOnePanel(gt);
        }
    }

    public void showOnePanel(GiftTaskInfo goftBtn)
    {
        currentGoftType = goftBtn.tasktype;
        foreach (GiftTaskInfo gi in GiftStringConfig.m_Datas.Values)
        {
            if (gi.correspondingGo != null)
            {
                gi.correspondingGo.SetActive(false);
            }
        }
        // The chosen entry needs a correspondingGo, because it is activated here without a null
        // check.
        goftBtn.correspondingGo.SetActive(true);
        GoftGrid gg = goftBtn.correspondingGo.GetComponent<GoftGrid>();
        if (gg != null)
        {
            gg.RefreshItem(goftBtn);
            gg.title.text = goftBtn.title;
        }
        GiftItem gi1 = goftBtn.correspondingGo.GetComponent<GiftItem>();
        if (gi1 != null)
        {
            // The GiftItem component is refreshed only when the entry has at least one active
            // task.
            if (goftBtn.activeTaskInfos.Count > 0)
            {
                gi1.Refresh(null, goftBtn);
            }
        }
    }
    public bool DisplayBtn(bool isInit, GiftTaskInfo gb, int id = -1)
    {
        // With isInit, returns true only for a type-1 entry whose first active task is marked
        // complete in UIGiftNetMsg. Otherwise, given an id whose task is type 1, it hides the
        // button of the first type-1 entry. Every other path returns false.
        int type = 1;
        if (isInit)
        {
            if (gb.tasktype == type)
            {
                if (gb.activeTaskInfos.Count > 0)
                {
                    GiftInfo gi = UIGiftNetMsg.Instance.findDataById(gb.activeTaskInfos[0].taskId);
                    if (gi != null)
                    {
                        if (gi.isComplete)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        else
        {

            if (id != -1)
            {
                ActiveTaskInfo ai = GameConfig.Instance.Activetaskconfiger.FindGoftById(id);
                if (ai != null)
                {
                    if (ai.taskType == type)
                    {
                        GiftTaskInfo gg = FindBtnByType(type);
                        if (gg != null)
                        {
                            gg.btn_Go.SetActive(false);
                        }
                    }
                }
            }
        }
        return false;
    }
    private GiftTaskInfo FindBtnByType(int gt)
    {
        // Returns the first match in the dictionary's enumeration order, or null when none
        // matches.
        foreach (GiftTaskInfo gi in GiftStringConfig.m_Datas.Values)
        {
            if (gi.tasktype == gt)
            {
                return gi;
            }
        }
        return null;
    }
}
[System.Serializable]
public class GoftBtn
{
    public GoftType goftType;
    [HideInInspector]
    public bool isHidden;
    private TaskInfo _taskInfo;
    public TaskInfo taskInfo
    {
        get
        {
            // The result is fetched once and cached; a null result is fetched again on each
            // access.
            if (_taskInfo == null)
            {
                _taskInfo = GiftDefine.instance.findKeyById((int)goftType);
            }
            return _taskInfo;
        }
    }
    public GameObject correspondingGo;  
   public GameObject btn_Go;
   public String cloneName = "z";
}
public class TaskInfo
{
    public string time;
    public string content;
    public string notice;
    public string title;
    public string btnKey;
    public string describe;
    public bool hidden;
    public string newContent;
}
