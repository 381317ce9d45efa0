/*
 * Shows and hides two UI roots, a general form and a multi-line message box, and exposes the
 * component through a static Instance set in Awake.
 */
using UnityEngine;

public class FormCommon : MonoBehaviour {

    /// <summary>
    /// 界面实例;
    /// </summary>
    public GameObject form;

    /// <summary>
    /// 消息框-多行提示;
    /// </summary>
    public GameObject formMsgMultiline;




    private static FormCommon _Instance = null;

    /// <summary>
    /// 单例对象;
    /// </summary>
    public static FormCommon Instance
    {
        get { return _Instance; }
    }

    private void Awake()
    {
        _Instance = this;
    }

    void Start()
    {
        // Both roots are hidden when the component starts, whatever their state in the scene;
        // callers open them later with Show or ShowFormMsgMultiline.
        Hide();
        HideFormMsgMultiline();
    }

    /// <summary>
    /// 隐藏;
    /// </summary>
    public void Hide()
    {
        if (form != null)
        {
            form.SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏-消息框的多行提示;
    /// </summary>
    public void HideFormMsgMultiline()
    {
        if (formMsgMultiline != null)
        {
            formMsgMultiline.SetActive(false);
        }
    }

    /// <summary>
    /// 显示-消息框的多行提示;
    /// </summary>
    public void ShowFormMsgMultiline()
    {
        if (formMsgMultiline != null)
        {
            formMsgMultiline.SetActive(true);
        }
    }

    /// <summary>
    /// 显示;
    /// </summary>
    public void Show()
    {
        if (form != null)
        {
            form.SetActive(true);
        }
    }
}
