/*
 * Drives the left side of the hole-punching screen. It shows one slot, an icon over a
 * quality-coloured background, for the equipment placed there, and switches between an explanation
 * view and a detail view. Awake stores the static instance and subscribes to MultiplayManager
 * events, and OnDestroy undoes both. Start resets everything through Initialize. When an
 * ITEM_DETAIL event arrives while the detail view is active, it redraws the details of the
 * equipment held by UIInsetStonePanel.
 */
using UnityEngine;

/// <summary>
/// 装备打孔界面左侧：放入的装备及其详细信息
/// </summary>
public class UIHitHoleLeftShowPanel : MonoBehaviour
{
    public GameObject LeftShow_HitHole_normal;
    public GameObject LeftShow_explain;
    public GameObject Data_NorDetail;
    public UISprite HoleItem;
    public UIWidget background;

    public static UIHitHoleLeftShowPanel mInstance = null;
    public static UIHitHoleLeftShowPanel Instance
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
                // The panel refreshes only while the detail view is showing. The item is read from
                // UIInsetStonePanel's kItem_equip, so that panel's Instance must exist whenever
                // this event arrives.
                if (Data_NorDetail.activeSelf && UIInsetStonePanel.Instance.kItem_equip != null)
                {
                    Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(UIInsetStonePanel.Instance.kItem_equip, false);
                }
                break;
        }
    }

    public void Initialize()
    {
        LeftShow_HitHole_normal.SetActive(false);
        LeftShow_explain.SetActive(true);
        Data_NorDetail.SetActive(false);
        // Passing null hides both the slot icon and its background.
        AddItemToHole(null);
    }

    public void AddItemToHole(InvGameItem item)
    {
        if (item != null)
        {
            HoleItem.atlas = item.baseItem.iconAtlas;
            HoleItem.spriteName = item.baseItem.iconName;
            // MakePixelPerfect resizes the sprite to the new icon's native size.
            HoleItem.MakePixelPerfect();
            background.color = item.ItemColor;
            background.enabled = true;
            HoleItem.enabled = true;
        }
        else
        {
            background.enabled = false;
            HoleItem.enabled = false;
        }
    }
}
