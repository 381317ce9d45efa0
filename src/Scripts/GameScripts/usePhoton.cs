/*
 * Scene helper reached through mInstance. GetShadowPlayer rebuilds a role-id map of player
 * components from every registered Health. SendMyHp sends the local hero's HP to the server as
 * event EV_PLAYER_INI_HP. CreateSprite waits for the sprite prefab of a level, spawns it at the
 * player's dress position and links it to that player's follow points. OnDestroy clears mInstance
 * only if it still points at this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 房间内玩家的影子表(由场景中的玩家组件组成), 队伍血量同步, 玩家精灵的创建
public class usePhoton : MonoBehaviour
{
    public static usePhoton mInstance = null;

    Dictionary<int, ShadowPlayer> m_ShadowPlayers = new Dictionary<int, ShadowPlayer>();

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

    // 房间内所有玩家: 角色id -> 组件
    public Dictionary<int, ShadowPlayer> GetShadowPlayer()
    {
        // The same dictionary is cleared and refilled on each call, so a map kept from an earlier
        // call changes under the caller.
        m_ShadowPlayers.Clear();
        foreach (Health h in Health.m_AllHealths)
        {
            // Only a Health with a controller and role data counts. A later Health with the same
            // RoleID overwrites an earlier one.
            if (h == null || h.m_plCtrl == null || h.m_myRoleData == null)
            {
                continue;
            }
            ShadowPlayer sp = new ShadowPlayer();
            sp.m_health = h;
            sp.m_controller = h.m_plCtrl;
            sp.m_plAni = h.GetComponent<PlayerAnimation>();
            sp.m_rolemove = h.GetComponent<CharacterMovementMotor>();
            m_ShadowPlayers[h.m_myRoleData.RoleID] = sp;
        }
        return m_ShadowPlayers;
    }

    // 把自己的血量发给队友
    public void SendMyHp(int nRoleId)
    {
        Dictionary<byte, object> opParams = new Dictionary<byte, object>();
        // Key 244 holds the event code and key 245 the table. In the table, keys 99, 81 and 115
        // hold the role id, the HP cast to int, and the max HP.
        opParams[(byte)244] = E_EV_TYPE.EV_PLAYER_INI_HP;

        Hashtable ht = new Hashtable();
        ht[(byte)99] = nRoleId;
        ht[(byte)81] = (int)Hero.MyHero.HP;
        ht[(byte)115] = Hero.MyHero.MaxHP;
        opParams[(byte)245] = ht;

        Game.Instance.SendToServer(253, opParams, true);
    }

    // 给玩家创建跟随的精灵
    public void CreateSprite(int nLevel, int nRoleid, PlayerDress playerdress)
    {
        StartCoroutine(LoadSprite(nLevel, nRoleid, playerdress));
    }

    IEnumerator LoadSprite(int nLevel, int nRoleid, PlayerDress playerdress)
    {
        AssetHolder.Instance.PrepareSpriteAsset(nLevel);
        GameObject pfab = AssetHolder.Instance.GetSpritePre(nLevel);
        // Polls once per fixed update. After 181 failed polls, about 3.6 seconds at the default
        // 0.02 fixed step, it gives up without spawning anything.
        short nCount = 0;
        while (pfab == null)
        {
            if (nCount > 180)
            {
                yield break;
            }
            nCount++;
            yield return new WaitForFixedUpdate();
            pfab = AssetHolder.Instance.GetSpritePre(nLevel);
        }

        GameObject kite = ObjectPool.poolHandle.CreateObject(pfab, playerdress.transform.position, Quaternion.identity, -1);
        if (kite == null)
        {
            yield break;
        }
        kite.SetActive(true);

        KiteController kc = kite.GetComponent<KiteController>();
        if (kc != null)
        {
            kc.m_KiteLV = nLevel;
            // Indexes the controller by role id in KiteDatas. Nothing is stored if the prefab has
            // no KiteController.
            KiteDatas.Kite_RoleID_list[nRoleid] = kc;
        }
        KiteFlyFollow follow = kite.GetComponent<KiteFlyFollow>();
        if (follow != null)
        {
            follow.m_TargetFollow = playerdress.m_SpritePos;
            follow.m_PlayerHead = playerdress.m_PlayerHead;
        }
    }
}
