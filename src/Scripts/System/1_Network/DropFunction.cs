/*
 * Lets the player pick up dropped items by tapping them. Update turns each new first touch into a
 * ray from the main camera. ProcessPickup casts that ray against one physics layer and reads the
 * DropItemInfo it hits. For items other than ID -1 it first places the item in the local backpack,
 * then asks the server to pick up the drop and spawns a pooled effect at the drop's position.
 */
using UnityEngine;

public class DropFunction : MonoBehaviour
{
    private const int nMoneyID = -1;
    private Ray m_ray;
    private RaycastHit m_raycastHit;
    private Camera m_DropCamera;

    /// <summary>
    /// Holds the effect prefab after its first successful load; both pickup branches reuse it.
    /// </summary>
    private GameObject m_DropEffect;

    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        m_DropCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first touch counts, and only in its Began phase, so a finger held down triggers
        // one pickup attempt.
        if (Input.touchCount >= 1)
        {
            Touch touchPos = Input.GetTouch(0);
            if (touchPos.phase == TouchPhase.Began)
            {
                Vector2 vec = touchPos.position;

                // If Camera.main was null at Start, taps are ignored.
                if (m_DropCamera != null)
                {
                    m_ray = m_DropCamera.ScreenPointToRay(vec);
                    ProcessPickup();
                }
            }
        }

    }

    /// <summary>
    /// 点掉落物的效果处理
    /// </summary>
    private void ProcessPickup()
    {
        // A tap that the UI camera last hit a collider with is left to the UI, so drops under UI
        // elements are not picked up.
        if (UICamera.lastHit.collider != null) return;
        // The ray has unlimited length and is masked to layer bit 13 alone; colliders on other
        // layers are ignored.
        if (Physics.Raycast(m_ray, out m_raycastHit, Mathf.Infinity, 1 << 13) && m_raycastHit.collider != null)
        {
            DropItemInfo dropInfo = m_raycastHit.collider.gameObject.GetComponent<DropItemInfo>();
            if (dropInfo)
            {
                // A drop that is still in its jump cannot be picked up until the jump ends.
                if (dropInfo.m_jumping)
                {
                    return;
                }

                // When the teaching UI is open and this exact item, flow, sequence and stage all
                // match, the backpack is unlocked and teaching moves to the item-info step; the
                // pickup continues either way.
                if (UITeachingMain.instance && dropInfo.m_ItemID == 310001 && HelpFlowConfig.CurrentHelpFlowID == 2 && HelpFlowConfig.CurrentSequenceNumber == 0 && UITeachingData.instance.curTeachingStage == TeachingStage.TeachingStage_Level)
                {
                    UITeachingData.instance.isCanOpenBackPack = true;
                    UITeachingMain.instance.setTeachingType(TeachingType.Teaching_PlayerItemInfo);
                }


                InvGameItem item = null;
                // Any ID other than -1 must fit into the local backpack first; if it does not, a
                // red message shows for 2 seconds and no server request is sent.
                if (-1 != dropInfo.m_ItemID)
                {
                    item = InvGameItem.createNewItem(dropInfo.m_ItemID, 0);
                    if (!Hero.MyHero.TryPickupDropItem(item))
                    {
                        GameUITextLog.Instance.PushTextShow(GameConfig.GetString("BACKPACK_FULL"), GameUITextLog.SYSTEM_RED, 2.0f);
                        return;
                    }
                }

                // The server request names the drop by its drop id, not by its item id.
                Game.Instance.RequestPickUpItem(dropInfo.m_nDropID);

                if (-1 == dropInfo.m_ItemID)
                {
                    // 播放金币音效
                    if (m_DropEffect == null)
                    {
                        // The effect is loaded on first use, so a load failure is retried on the
                        // next pickup.
                        m_DropEffect = AssetHolder.Instance.GetDropObject(19);
                    }

                    if (m_DropEffect != null)
                    {
                        ObjectPool.poolHandle.CreateObject(m_DropEffect, dropInfo.transform.position, Quaternion.identity, -1f);
                    }
                }
                else
                {
                    // 播放其他道具音效
                    if (m_DropEffect == null)
                    {
                        m_DropEffect = AssetHolder.Instance.GetDropObject(19);
                    }

                    if (m_DropEffect != null)
                    {
                        ObjectPool.poolHandle.CreateObject(m_DropEffect, dropInfo.transform.position, Quaternion.identity, -1f);
                    }
                }
            }
        }
    }


}
