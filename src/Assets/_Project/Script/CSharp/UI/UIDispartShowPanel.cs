/*
 * Controls the left area of the dispart screen. Initialize shows only the explanation and hides
 * the dispart view and the detail block. While the detail block is visible, each ITEM_DETAIL
 * multiplayer event redraws it for UIFixPanel's current item.
 */
using UnityEngine;

public class UIDispartShowPanel : MonoBehaviour
{
    public GameObject LeftShow_Dispart;
    public GameObject LeftShow_explain;
    public GameObject Data_NorDetail;


    void Awake()
    {
        // The handler is subscribed in Awake and removed in OnDestroy, so the panel receives
        // events for its whole lifetime.
        MultiplayManager.Instance.onMPEvent += new MultiplayManager.OnEventHandler( OnMPEventHandler );
    }

    // Use this for initialization
    void Start()
    {
        Initialize();
    }

    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= new MultiplayManager.OnEventHandler( OnMPEventHandler );

    }

    void OnMPEventHandler( MPEventArgs args )
    {
        MPETypes type = args.Type;

        switch ( type )
        {

            case MPETypes.ITEM_DETAIL:
                if ( Data_NorDetail.activeSelf )
                {
                    if ( UIFixPanel.Instance.kItem != null )
                    {
                        Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails( UIFixPanel.Instance.kItem, false );
                    }
                }
                break;
        }
    }


    //初始化为默认状态，不显示任何详细内容
    public void Initialize()
    {
        LeftShow_Dispart.SetActive(false);
        LeftShow_explain.SetActive(true);
        Data_NorDetail.SetActive(false);
    }
}
