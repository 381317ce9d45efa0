/*
 * Drives the left side of the gem-inlay screen, which has two slots: one for equipment and one for
 * a gem. Each slot is an icon sprite over a quality-coloured background. Awake sets the static
 * instance and subscribes to MultiplayManager events, and OnDestroy reverses both. Start calls
 * Initialize, which hides both slots and shows the explanation. AddItemToHole1 and AddItemToHole2
 * each pass their own sprite and background to the shared AddItemToHole helper. On an ITEM_DETAIL
 * event with the detail view active, it redraws the details of UIInsetStonePanel's kItme_temp.
 */
using UnityEngine;

/// <summary>
/// 宝石镶嵌界面左侧：放入的装备（孔1）和宝石（孔2）及其详细信息
/// </summary>
public class UIInsetStoneLeftShowPanel : MonoBehaviour
{
    public GameObject LeftShow_insetstone_normal;
    public GameObject LeftShow_explain;
    public GameObject Data_NorDetail;
    public UISprite HoleItem1;
    public UIWidget background1;
    public UISprite HoleItem2;
    public UIWidget background2;

    public static UIInsetStoneLeftShowPanel mInstance;
    public static UIInsetStoneLeftShowPanel Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
    }

    void Start()
    {
        Initialize();
    }

    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        mInstance = null;
    }

    void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.ITEM_DETAIL:
                // Unlike the hole-punching panel, this detail view shows kItme_temp rather than
                // kItem_equip.
                if (Data_NorDetail.activeSelf && UIInsetStonePanel.Instance.kItme_temp != null)
                {
                    Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(UIInsetStonePanel.Instance.kItme_temp, false);
                }
                break;
        }
    }

    //初始化为默认状态，不显示任何详细内容
    public void Initialize()
    {
        LeftShow_insetstone_normal.SetActive(false);
        LeftShow_explain.SetActive(true);
        Data_NorDetail.SetActive(false);
        // The slots are hidden directly instead of through AddItemToHole(null), so Initialize
        // never touches UIInsetStonePanel's inlay button.
        HoleItem1.enabled = false;
        background1.enabled = false;
        HoleItem2.enabled = false;
        background2.enabled = false;
    }

    public void AddItemToHole1(InvGameItem item)
    {
        AddItemToHole(HoleItem1, background1, item);
    }

    public void AddItemToHole2(InvGameItem item)
    {
        AddItemToHole(HoleItem2, background2, item);
    }

    // 孔中显示物品图标和品质底色；没有物品时隐藏并禁用镶嵌按钮
    void AddItemToHole(UISprite hole, UIWidget background, InvGameItem item)
    {
        if (item != null)
        {
            hole.atlas = item.baseItem.iconAtlas;
            hole.spriteName = item.baseItem.iconName;
            hole.MakePixelPerfect();
            background.color = item.ItemColor;
            background.enabled = true;
            hole.enabled = true;
        }
        else
        {
            background.enabled = false;
            hole.enabled = false;
            // Emptying either slot disables the inlay button through UIInsetStonePanel.Instance,
            // so that panel must already exist. Filling a slot does not re-enable the button here.
            UIInsetStonePanel.Instance.Btn_InsetStone.GetComponent<Btn_InsetStoneTip>().SetDisable(true);
        }
    }
}
