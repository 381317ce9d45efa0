/*
 * Drives the repair tab's left side, switching between an explanation and the selected item's
 * details, and redraws the details when item details arrive from the network. Awake sets a static
 * instance and OnDestroy clears it. UIFixPanel reaches it through Instance, which is null while no
 * panel exists.
 */
using UnityEngine;

public class UIFixLeftShowPanel : MonoBehaviour {
    public GameObject LeftShow_Fix;
    public GameObject LeftShow_explain;
    public GameObject Data_NorDetail;
    public GameObject Grids;

    public static UIFixLeftShowPanel mInstance = null;
    public static UIFixLeftShowPanel Instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        mInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        Initialize();
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
    }
    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        mInstance = null;
    }
    #region NetWork
    private void OnMPEventHandler(MPEventArgs args)
    {
        MPETypes type = args.Type;

        switch (type)
        {
            case MPETypes.ITEM_DETAIL:
                {
                    // Redraws only when the detail view is showing and UIFixPanel has a selected
                    // item.
                    if (Data_NorDetail.activeSelf)
                    {
                        if (UIFixPanel.Instance.kItem != null)
                        {
                            Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(UIFixPanel.Instance.kItem, false); 
                            Grids.GetComponent<UIDetailDisableTween>().DisableTween(UIFixPanel.Instance.kItem);
                            Grids.GetComponent<UITable>().repositionNow = true;
                        } 
                    }
                    break;
                }
        }
    }
    #endregion
    public void Initialize()
    {
        // Returns to the explanation view, hides the details and resets the grids tween with no
        // item.
        LeftShow_explain.SetActive(true);
        LeftShow_Fix.SetActive(false); 
        Data_NorDetail.SetActive(false);
        Grids.GetComponent<UIDetailDisableTween>().DisableTween(null);
        Grids.GetComponent<UITable>().repositionNow = true;
    }
}
