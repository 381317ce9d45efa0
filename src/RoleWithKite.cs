/*
 * Runs a kite companion: shared state, a skill table, the panel that shows it, and the kite that
 * follows a player. KiteDatas keeps static state (level, bless value, level rows, skills, kites by
 * role) that KiteSysControl and Kite_skillGrids read to fill labels, the bless bar and the skill
 * slots. KiteSkillConfig loads skill rows from a CSV into a static dictionary keyed by skill ID,
 * used by skill casting and by the slot icons. GameUIKite shows the panel and asks KiteSysControl
 * to show the kite model, which is loaded from the asset pool one load at a time. KiteFlyFollow
 * moves a spawned kite toward a target each frame. Each singleton is set in Awake, so Start and
 * SetShow calls need those Awake calls to have run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tags a kite object with its level; RefreshKite_UI and LoadSprite match children of Kite_pos on
/// m_KiteLV, and ChangeKite compares it with the level asked for.
/// </summary>
public class KiteController : MonoBehaviour
{
    // BLZ ID
    public int m_RoleID { get; set; }

    // Kite Level
    public int m_KiteLV { get; set; }
}
public class GameUIKite : MonoBehaviour
{
    public static GameUIKite mInstance;
    /// <summary>
    /// Returns the instance from the last Awake, so it is null until that Awake has run.
    /// </summary>
    public static GameUIKite Instance
    {
        get
        {
            return mInstance;
        }
    }

    public GameObject UIRoot;


    private void Awake()
    {
        mInstance = this;
    }
    // Use this for initialization
    void Start()
    {
        // The panel starts hidden, and LoadKite loads nothing while UIRoot is inactive, so no kite
        // model appears until SetShow(true).
        UIRoot.SetActive(false);
        SpriteMsgHandler.Instance.RequestSpriteDetail();
    }

    /// <summary>
    /// Hiding only deactivates the root. Showing also puts KiteSysControl back into its non-upgrade
    /// button layout and shows the model for the current level.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (UIRoot == null)
        {
            Debug.Log("UIRoot == null");
            return;
        }

        // Calls SetActive only when the state actually changes.
        if (UIRoot.activeSelf != bValue)
        {
            UIRoot.SetActive(bValue);
        }

        if (bValue)
        {
            KiteSysControl.Instance.KITE_UPGRADE = false;
            KiteSysControl.Instance.Btn_upgrade.SetActive(true);
            KiteSysControl.Instance.Btn_upgrade_confirm.SetActive(false);
            KiteSysControl.Instance.Btn_upgrade_cancel.SetActive(false);
            // Runs after UIRoot has been activated above, because LoadKite checks
            // UIRoot.activeSelf and would skip loading if the panel were still hidden.
            KiteSysControl.Instance.RefreshKite_UI(KiteDatas.m_KiteLV);

        }
    }
}
/// <summary>
/// Moves a kite toward m_TargetFollow each frame. X and Z ease at followSpeed, and height eases to
/// the target's y plus height at heightDamping. The kite turns to face m_PlayerHead, and
/// checkDistance raises or lowers followSpeed every half second.
/// </summary>
public class KiteFlyFollow : MonoBehaviour
{

    public Transform m_TargetFollow; //target to follow.

    // How much distance behind the manager to maintain
    public float distance = 5f;
    // Kite height from player
    public float height = -0.2f;

    // Kite height damping
    public float heightDamping = 2f;
    // rotate now damping
    public float rotationDamping = 3f;
    // move to damping speed
    public float distanceDampingX { get; set; }
    public float distanceDampingZ { get; set; }

    //camera speed
    public float camSpeed = 1.5f;
    // is cam smoothed
    public bool smoothed = true;



    /// <summary>
    /// Per-frame scratch values; Update recomputes all of them from the transforms, so nothing
    /// carries over between frames but the transform itself.
    /// </summary>
    private float wantedRotationAngle;
    private float wantedHeight;
    private float wantedDistanceZ;
    private float wantedDistanceX;

    private float currentRotationAngle;
    private float currentHeight;
    private float currentDistanceZ;
    private float currentDistanceX;

    public Transform m_PlayerHead;

    public Animation sprite_animation;

    // BLZ ID
    public int m_RoleID { get; set; }
    // follow speed
    public float followSpeed = 1f;

    #region flyanimator
    /// <summary>
    /// Set each frame as the playback speed of the Animation's default clip.
    /// </summary>
    public float KiteActionSpeed = 1f;
    private float currentDistance { get; set; }

    /// <summary>
    /// Amount that followSpeed changes per checkDistance call, scaled by Time.deltaTime.
    /// </summary>
    private float speed_rate = 10f;
    void OnEnable()
    {
        // Starts at once and repeats every 0.5 s while enabled; OnDisable cancels it, so
        // re-enabling does not stack a second repeat.
        InvokeRepeating("checkDistance", 0f, 0.5f);
    }
    void OnDisable()
    {
        CancelInvoke("checkDistance");
    }
    /// <summary>
    /// Speeds up when farther than distance and slows down within 1 unit; between the two,
    /// followSpeed stays as it is. Example: distance 5, gap 6, deltaTime 0.02 gives followSpeed +=
    /// 0.2. The decrease runs only while followSpeed &gt;= 1, so 1.1 can drop to 0.9 and then stays
    /// there.
    /// </summary>
    private void checkDistance()
    {
        // With no target, stops polling and hides the kite instead of following nothing.
        if (m_TargetFollow == null)
        {
            CancelInvoke("checkDistance");
            this.gameObject.SetActive(false);
            return;
        }
        currentDistance = Vector3.Distance(transform.position, m_TargetFollow.position);
        if (currentDistance > distance)
        {
            followSpeed += Time.deltaTime * speed_rate;
        }
        else if (currentDistance <= 1f)
        {
            if (followSpeed >= 1f)
            {
                followSpeed -= Time.deltaTime * speed_rate;
            }
        }
    }
    #endregion
    // Update is called once per frame
	void Update()
	{
		// Same guard as checkDistance, run before LookAtMe and the lerps read the target.
		if (m_TargetFollow == null)
        {
            CancelInvoke("checkDistance");
            this.gameObject.SetActive(false);
            return;
        }
        #region flyanimator
        if (sprite_animation != null)
        {
            if (sprite_animation.clip != null)
            {
                // Looks up the AnimationState by clip name to set its speed.
                sprite_animation[sprite_animation.clip.name].speed = KiteActionSpeed;
            }
        }
        #endregion
		
		// LookAtMe aims at m_PlayerHead rather than m_TargetFollow, so both must be assigned.
		LookAtMe();
        // Caculate WantPosition

        wantedRotationAngle = m_TargetFollow.eulerAngles.y;
        // Adding height (default -0.2) holds the kite just below the target's y.
        wantedHeight = m_TargetFollow.position.y + height;
        wantedDistanceZ = m_TargetFollow.position.z;
        wantedDistanceX = m_TargetFollow.position.x;

        //Caculate GoalPosition
        currentRotationAngle = transform.eulerAngles.y;
        currentHeight = transform.position.y;
        currentDistanceZ = transform.position.z;
        currentDistanceX = transform.position.x;

        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        // t = followSpeed * deltaTime, so followSpeed 1 at deltaTime 0.02 closes 2% of the gap per
        // frame. Lerp clamps t to 1, so a followSpeed of 50 or more at that rate snaps onto the
        // target.
        currentDistanceZ = Mathf.Lerp(currentDistanceZ, wantedDistanceZ, followSpeed * Time.deltaTime);
        currentDistanceX = Mathf.Lerp(currentDistanceX, wantedDistanceX, followSpeed * Time.deltaTime);

        // Y comes from heightDamping and X/Z from followSpeed, so vertical and horizontal catch-up
        // run at separate rates.
        transform.position = new Vector3(currentDistanceX, currentHeight, currentDistanceZ);

    }

    /// <summary>
    /// When smoothed, slerps a fraction deltaTime * camSpeed of the way toward facing the head each
    /// frame; otherwise it snaps to face it.
    /// </summary>
    void LookAtMe()
    {
        if (smoothed)
        {
            Quaternion rot = Quaternion.LookRotation(m_PlayerHead.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * camSpeed);
        }
        else
        {
            transform.LookAt(m_PlayerHead);
        }
    }
}

/// <summary>
/// One skill row; LoadFromCSV fills the fields in column order, from skill ID to upgrade cost.
/// </summary>
public class KiteSkillData
{
    public int m_skillID;                    //skillid
    public string m_IconID;                  //Icon
    public int m_KiteEffect;                //untiy eft
    public int m_PlayerEffect;              //player eft
    public int m_Sound;                     //play sound
    public string m_SkillName;               //skill name
    public string m_CastCost;                //cast cost
    public string m_SkillExplain;            //SkillExplain
    public string m_NextLV;                  //next level
    public string m_UpgradeCost;             //Upgradecost 

}
/// <summary>
/// Loads the skill table named by GetCsvFileName into a static dictionary that any code can read
/// through GetSkillDataByID.
/// </summary>
public class KiteSkillConfig : CSVHelper.CsvLoader
{
    /// <summary>
    /// Shared by every caller; keyed by skill ID and read by OnKiteCastSkill and RefreshGrid.
    /// </summary>
    public static Dictionary<int, KiteSkillData> m_KiteSkill_List = new Dictionary<int, KiteSkillData>();
    public override string GetCsvFileName()
    {
        return "KiteSkillConfig";
    }

    /// <summary>
    /// A null row list returns before Clear, so the previous table stays; any other call rebuilds
    /// the table from scratch.
    /// </summary>
    public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
    {
        if (rows == null)
        {
            return;
        }
        m_KiteSkill_List.Clear();

        foreach (CSVHelper.CsvRow row in rows)
        {
            int i = 0;
            string[] wordlist = row.ToArray();
            KiteSkillData data = new KiteSkillData();

            // Empty rows are skipped, and so are rows whose first cell is not an integer, such as
            // a header.
            if (wordlist.Length == 0)
            {
                continue;
            }

            if (!int.TryParse(wordlist[i], out data.m_skillID))
            {
                continue;
            }

            // A row with a numeric first cell needs at least ten cells, since each later cell is
            // read by index.
            i++;
            // Turns a literal backslash-n in the cell into a real line break.
            data.m_IconID = wordlist[i].Replace("\\n", "\n");
            i++;
            // A cell that fails to parse leaves 0, which OnKiteCastSkill treats as no effect or
            // sound because it only acts on values above 0.
            int.TryParse(wordlist[i], out data.m_KiteEffect);
            i++;        
            int.TryParse(wordlist[i], out data.m_PlayerEffect);
            i++;
            int.TryParse(wordlist[i], out data.m_Sound);
            i++;
            data.m_SkillName = wordlist[i];
            i++;
            data.m_CastCost = wordlist[i];
            i++;
            data.m_SkillExplain = wordlist[i].Replace("\\n", "\n");
            i++;
            data.m_NextLV = wordlist[i].Replace("\\n", "\n");
            i++;
            data.m_UpgradeCost = wordlist[i].Replace("\\n", "\n");

            // Assigning through the indexer means a duplicate skill ID keeps the later row.
            m_KiteSkill_List[data.m_skillID] = data;
        }
    }
    /// <summary>
    /// Logs and returns null for an unknown ID. RefreshGrid uses the result without a check, so
    /// every skill in KiteDatas.KiteSkills needs a row here.
    /// </summary>
    public static KiteSkillData GetSkillDataByID(int  nid)
    {
        if (m_KiteSkill_List.ContainsKey(nid))
        {
            return m_KiteSkill_List[nid];
        }
        Debug.Log("No this Kite skill Data! " + nid);
        return null;
    }
}
/// <summary>
/// Widgets of one skill slot; RefreshGrid sets m_UID to the skill ID shown in the slot.
/// </summary>
public class KiteSkillSlot : MonoBehaviour
{
    public UILabel m_Num;
    public UISprite m_Icon;
    public UISprite m_check;
    public UILabel m_Unlock;

    public int m_UID { get; set; }
}



#region 砍 咆胶
/// <summary>
/// Mostly static shared state filled by other code. Instance exists for the stat properties and the
/// effect methods, which are instance members.
/// </summary>
public class KiteDatas
{
    public KiteDatas() { }

    public static readonly KiteDatas Instance = new KiteDatas();

    /// <summary>
    /// SetKiteLV reads index 0 as the current level's row and index 1 as the next level's row, for
    /// upgrade deltas and the skill it unlocks.
    /// </summary>
    public static List<SpriteSetData> KITEDATA_list = new List<SpriteSetData>();

    /// <summary>
    /// RefreshGrid fills slots in this dictionary's enumeration order.
    /// </summary>
    public static Dictionary<int, SpriteSetSkill> KiteSkills = new Dictionary<int, SpriteSetSkill>(); 

    /// <summary>
    /// Role ID to that role's kite; values can be null, so callers check both the key and the
    /// value.
    /// </summary>
    public static Dictionary<int, KiteController> Kite_RoleID_list = new Dictionary<int, KiteController>();

    public static int m_nItemID { get; set; }
    public static int m_nItemValue { get; set; }
    public static int m_nMaxLevel { get; set; }
    public static int m_KiteLV { get; set; }         //宝宝等级
    public static int m_KiteNowSkill { get; set; }   //宝宝当前技能
    public static bool m_KiteShow { get; set; }      //宝宝状态
    public static int m_KiteBless { get; set; }      //宝宝祝福值

    //能力值
    public int m_ProAtk { get; set; }
    public int m_ProDef { get; set; }
    public int m_ProMaxHP { get; set; }
    public int m_ProMaxMP { get; set; }
    public int m_ProCrit { get; set; }
    public int m_ProDodge { get; set; }


    /// <summary>
    /// Acts only when the role has a live kite. The kite effect is attached to the kite, the player
    /// effect is placed at the player without attaching, and the sound plays through
    /// PlayerController. IDs of 0 or less are skipped.
    /// </summary>
    public void OnKiteCastSkill(int nRoleid, int nSkillID)
    {
        if (Kite_RoleID_list.ContainsKey(nRoleid) && Kite_RoleID_list[nRoleid] != null)
        {
            KiteSkillData data = KiteSkillConfig.GetSkillDataByID(nSkillID);
            if (data != null)
            {
                if (data.m_KiteEffect > 0)
                {
                    ShowEffectOnObj(data.m_KiteEffect, Kite_RoleID_list[nRoleid].gameObject, true);
                }
                // Looked up even when there is no kite effect; if the player object is missing,
                // only the kite effect plays.
                GameObject player = RoomObjectController.Instance.GetObjectGameObject(nRoleid);

                if (player != null)
                {
                    if (data.m_PlayerEffect > 0)
                        ShowEffectOnObj (data.m_PlayerEffect, player, false);
                    if (data.m_Sound > 0)
                    {
                        PlayerController p = player.GetComponent<PlayerController>();
                        if (p)
                        {
                            p.PlaySound(data.m_Sound);
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Spawns at once if the prefab is cached, otherwise loads it first. bAttach parents the effect
    /// so it moves with the target; otherwise it stays in world space where it spawned.
    /// </summary>
    private void ShowEffectOnObj (int nid, GameObject targetObj, bool bAttach )
    {
        GameObject efPre = AssetHolder.Instance.GetESPre(nid);

        if (efPre == null)
        {
            // KiteDatas is not a MonoBehaviour and cannot start coroutines, so the load runs on
            // NetMsgHandler's instance.
            NetMsgHandler.Instance.StartCoroutine(OnCreateEffect(nid, targetObj, bAttach));
        }
        else
        {            
            GameObject Obj = ObjectPool.poolHandle.CreateObject(efPre, targetObj.transform.position, Quaternion.identity, -1);
            if (bAttach)
            {
                Obj.transform.parent = targetObj.transform;
            }
            else
            {
                Obj.transform.parent = null;
            }

        }

    }
    /// <summary>
    /// Takes the position before waiting, so the effect appears where the target stood when asked.
    /// It then polls once per fixed step: sError reaches 181 on the 181st failed check and the
    /// coroutine gives up silently.
    /// </summary>
    System.Collections.IEnumerator OnCreateEffect(int nid, GameObject targetObj, bool bAttach)
    {

        Vector3 bornpos = targetObj.transform.position;

        AssetHolder.Instance.PrepareESAsset(nid);

        short sError = 0;

        while (AssetHolder.Instance.GetESPre(nid) == null)
        {
            sError++;
            if (sError > 180)
                yield break;

            yield return new WaitForFixedUpdate();
        }

        GameObject eft = AssetHolder.Instance.GetESPre(nid);

        if (eft != null)
        {
            GameObject eftObj = ObjectPool.poolHandle.CreateObject(eft, bornpos, Quaternion.identity, -1);
            // The target may have been destroyed during the wait; in that case the effect is left
            // unparented.
            if (bAttach && targetObj != null)
            {
                eftObj.transform.parent = targetObj.transform;
            }
            else
            {
                eftObj.transform.parent = null;
            }

        }

        yield return null;
    }
}
/// <summary>
/// Singleton controller for the kite panel: coin labels, the level title, stat text with upgrade
/// deltas, the bless bar, the fight/relax button and the displayed kite model.
/// </summary>
public class KiteSysControl : MonoBehaviour
{
    public static KiteSysControl mInstance;
    public static KiteSysControl Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// When true, SetKiteLV adds the next level's name and green stat deltas.
    /// </summary>
    public bool KITE_UPGRADE { get; set; }  //是否是升级状态
    //UI相关
    public Transform Kite_pos;
    public UIEquip_Kite_btn kite_fight_relax;
    public UILabel lbl_relaxing;
    public UILabel lbl_Btnrelax;
    public UILabel lbl_upgradeNeed;
    public UILabel lbl_gold;    //金钱
    public UILabel lbl_VIPgolde; //金钱
    public UILabel lbl_kite_explain1;    //宝宝说明
    public UILabel lbl_kite_explain2;    //宝宝说明
    public UILabel lbl_kite_title;       //宝宝等级说明
    /// <summary>
    /// Added to the title label's width when sizing the sprite behind it.
    /// </summary>
    public float offset;
    public Transform lbl_kite_sp;
    public UILabel lbl_nowblessvalue;    //宝宝当前祝福值
    public GameObject Btn_upgrade;
    public GameObject Btn_upgrade_confirm;
    public GameObject Btn_upgrade_cancel;
    public bool Kite_gofight { get; set; }
    public List<UISprite> KiteSkillcheck = new List<UISprite>();
    public UISprite m_Bar;

    //加载状态
    private bool canloadKite = true;

    void Awake()
    {
        mInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        Initilize();
        // Subscribed here and removed in OnDestroy; Hero.MyHero must exist by Start.
        Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroGoldChanged;
        Hero.MyHero.onHeroItemChanged += this.CheckLock;

        // Looks up a sibling of the title label; it may be null, which SetKiteLV checks.
        lbl_kite_sp = lbl_kite_title.transform.parent.FindChild("SlicedSprite (title)");
    }

    void Initilize()
    {
        Btn_upgrade.SetActive(true);
        Btn_upgrade_confirm.SetActive(false);
        Btn_upgrade_cancel.SetActive(false);

        Kite_gofight = true;
        KITE_UPGRADE = false;

        refresh_coins();

        /*******************宝宝技能***********************/
        SpriteMsgHandler.Instance.RequestSpriteDetail();
    }

    /// <summary>
    /// Only gold changes refresh the labels; other attribute changes are ignored.
    /// </summary>
    private void HandleHeroMyHeroGoldChanged(Hero.E_ATTR_DATA type)
    {
        if (type == Hero.E_ATTR_DATA.GOLD)
        {
            refresh_coins();
        }
    }

    void OnDestroy()
    {
        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroGoldChanged;
        Hero.MyHero.onHeroItemChanged -= this.CheckLock;
    }

    /// <summary>
    /// Unity stops coroutines when the object is disabled, so a load cut off that way would leave
    /// the gate closed; it is reopened here.
    /// </summary>
    void OnEnable()
    {

        canloadKite = true;
        refresh_coins();
    }

    void CheckLock()
    {
        refresh_coins();
    }

    /// <summary>
    /// Shows the count of one fixed backpack item and the hero's gold.
    /// </summary>
    public void refresh_coins()
    {
        lbl_VIPgolde.text = Hero.MyHero.HeroBackpack.GetItemAmount(560001).ToString();
        lbl_gold.text = Hero.MyHero.Gold.ToString();
    }

    /// <summary>
    /// The title uses KiteDatas.m_KiteLV while the model uses lv, so the two can differ if the
    /// caller passes another level.
    /// </summary>
    public void RefreshDatas (int lv)
    {
        Kite_skillGrids.Instance.RefreshGrid();
        SetKiteLV(KiteDatas.m_KiteLV);
        RefreshKite_UI(lv);
    }

    /// <summary>
    /// Example: LV 3, upgrade mode, max level 10 gives "&lt;LV 3 text&gt; &lt;name 3&gt; =&gt;
    /// [00ff00]&lt;LV 4 text&gt; &lt;name 4&gt;", where [00ff00] is an NGUI colour tag. Name keys
    /// are "KITE_NAME" plus the level.
    /// </summary>
    public void SetKiteLV(int LV)
    {
        string str = string.Format(GameConfig.GetString("KITE_LV"), LV);
        str = str + " " + GameConfig.GetString("KITE_NAME" + LV);
        if (KITE_UPGRADE)
        {
            // At max level no arrow or next-level name is added.
            if (LV + 1 <= KiteDatas.m_nMaxLevel)
            {
                str = str + " => " + "[00ff00]";
                str = str + string.Format(GameConfig.GetString("KITE_LV"), LV + 1);
                str = str + " " + GameConfig.GetString("KITE_NAME" + (LV + 1).ToString());
            }
        }
        lbl_kite_title.text = str;

        if (lbl_kite_sp != null)
        {
            // New width = label relative width × label scale + offset; for example 5 × 20 + 40 =
            // 140, with y and z kept.
            lbl_kite_sp.localScale = new Vector3((lbl_kite_title.relativeSize.x * lbl_kite_title.transform.localScale.x) + offset, lbl_kite_sp.localScale.y, lbl_kite_sp.localScale.z);

        }
        

        // Stat text needs a current-level row at index 0; deltas also need index 1, upgrade mode,
        // and a level below max.
        if (KiteDatas.KITEDATA_list.Count > 0)
        {
            if (KiteDatas.KITEDATA_list[0] != null)
            {


                int ivalue = 0;
                string str_explain1 = string.Format(GameConfig.GetString("EQUIP_PROPERTY_ATK_VALUE"), KiteDatas.Instance.m_ProAtk);
                //攻击显示

                if (KiteDatas.KITEDATA_list.Count > 1 && KiteDatas.KITEDATA_list[1] != null && KITE_UPGRADE)
                {
                    if (LV + 1 <= KiteDatas.m_nMaxLevel)
                    {
                        // Delta = next row minus current row; atk 120 versus 100 gives "
                        // [00ff00]+20[-]", where [-] ends the colour.
                        ivalue = KiteDatas.KITEDATA_list[1].m_Atk - KiteDatas.KITEDATA_list[0].m_Atk;
                        str_explain1 = str_explain1 + " [00ff00]+" + ivalue.ToString() + "[-]";
                    }
                }
                str_explain1 += "\n";
                str_explain1 += string.Format(GameConfig.GetString("EQUIP_PROPERTY_DEF_VALUE"), KiteDatas.Instance.m_ProDef);
                //防御显示

                if (KiteDatas.KITEDATA_list.Count > 1 && KiteDatas.KITEDATA_list[1] != null && KITE_UPGRADE)
                {
                    if (LV + 1 <= KiteDatas.m_nMaxLevel)
                    {
                        ivalue = KiteDatas.KITEDATA_list[1].m_Def - KiteDatas.KITEDATA_list[0].m_Def;
                        str_explain1 = str_explain1 + " [00ff00]+" + ivalue.ToString() + "[-]";
                    }

                }
                str_explain1 += "\n";
                str_explain1 += string.Format(GameConfig.GetString("EQUIP_PROPERTY_HP"), KiteDatas.Instance.m_ProMaxHP);
                //HP显示
                if (KiteDatas.KITEDATA_list.Count > 1 && KiteDatas.KITEDATA_list[1] != null && KITE_UPGRADE)
                {
                    if (LV + 1 <= KiteDatas.m_nMaxLevel)
                    {
                        ivalue = KiteDatas.KITEDATA_list[1].m_HP - KiteDatas.KITEDATA_list[0].m_HP;
                        str_explain1 = str_explain1 + " [00ff00]+" + ivalue.ToString() + "[-]";
                    }

                }
                lbl_kite_explain1.text = str_explain1;

                string str_explain2 = string.Format(GameConfig.GetString("EQUIP_PROPERTY_SP"), KiteDatas.Instance.m_ProMaxMP);
                //mp显示

                if (KiteDatas.KITEDATA_list.Count > 1 && KiteDatas.KITEDATA_list[1] != null && KITE_UPGRADE)
                {
                    if (LV + 1 <= KiteDatas.m_nMaxLevel)
                    {
                        ivalue = KiteDatas.KITEDATA_list[1].m_MP - KiteDatas.KITEDATA_list[0].m_MP;
                        str_explain2 = str_explain2 + " [00ff00]+" + ivalue.ToString() + "[-]";
                    }
                }

                str_explain2 += "\n";
                str_explain2 += string.Format(GameConfig.GetString("EQUIP_PROPERTY_CRITICAL"), KiteDatas.Instance.m_ProCrit);
                //暴击显示                                  
                if (KiteDatas.KITEDATA_list.Count > 1 && KiteDatas.KITEDATA_list[1] != null && KITE_UPGRADE)
                {
                    if (LV + 1 <= KiteDatas.m_nMaxLevel)
                    {
                        ivalue = KiteDatas.KITEDATA_list[1].m_Crit - KiteDatas.KITEDATA_list[0].m_Crit;
                        // Only the crit delta gets a percent sign.
                        str_explain2 = str_explain2 + " [00ff00]+" + ivalue.ToString() + "%[-]";
                    }
                }

                str_explain2 += "\n";
                str_explain2 += string.Format(GameConfig.GetString("EQUIP_PROPERTY_DODGE"), KiteDatas.Instance.m_ProDodge);
                //闪避显示

                if (KiteDatas.KITEDATA_list.Count > 1 && KiteDatas.KITEDATA_list[1] != null && KITE_UPGRADE)
                {
                    if (LV + 1 <= KiteDatas.m_nMaxLevel)
                    {
                        ivalue = KiteDatas.KITEDATA_list[1].m_Dodge - KiteDatas.KITEDATA_list[0].m_Dodge;
                        str_explain2 = str_explain2 + " [00ff00]+" + ivalue.ToString() + "[-]";
                    }
                }

                lbl_kite_explain2.text = str_explain2;
            }
            //需求相关
            SetBlessBar();

            //需要道具
            lbl_upgradeNeed.text = KiteDatas.KITEDATA_list[0].m_nNeedCount.ToString() + GameConfig.Instance.ItemDatabase.FindItemByID(KiteDatas.m_nItemID).name;
            lbl_upgradeNeed.text += "   " + string.Format(GameConfig.GetString("AU_GOLD"), KiteDatas.KITEDATA_list[0].m_nNeedMoney);
        }
        // When the kite is out, the button offers relax; when it is not, the relaxing label shows
        // and the button offers fight.
        if (KiteDatas.m_KiteShow)
        {
            Kite_gofight = true;
            lbl_relaxing.enabled = false;
            kite_fight_relax.Btn_Type = UIEquip_Kite_btn.kite_btnType.kite_relax;
            lbl_Btnrelax.text = GameConfig.GetString("KITE_RELAX");
        }
        else
        {
            Kite_gofight = false;
            lbl_relaxing.enabled = true;
            kite_fight_relax.Btn_Type = UIEquip_Kite_btn.kite_btnType.kite_fight;
            lbl_Btnrelax.text = GameConfig.GetString("KITE_FIGHT");
        }
        return;
    }

    /// <summary>
    /// Resets the holder's rotation and shows only the children whose level equals lv. It returns
    /// early when at least one matched (all matches are shown), and only otherwise loads a model.
    /// </summary>
    public void RefreshKite_UI(int lv)
    {
        bool bSkip = false;
        this.Kite_pos.localRotation = Quaternion.Euler(0,180,0);

        if (this.Kite_pos && this.Kite_pos.childCount > 0)
        {           
            for (int i = 0; i < this.Kite_pos.childCount; i++)
            {
                 GameObject temp = this.Kite_pos.GetChild(i).gameObject;
                if (temp.GetComponent<KiteController>().m_KiteLV == lv)
                {
                    temp.SetActive(true);
                    bSkip = true;
                }
                else
                {
                    temp.SetActive(false);
                }
            }
        }
        if (bSkip)
        {
            return;
        }
        LoadKite(lv, this.Kite_pos, false);
    }

    /// <summary>
    /// Loads only while the panel is visible and no load is pending. It uses the hero's own role
    /// ID, and callers here pass notUI false so the new kite is tagged with its level.
    /// </summary>
    private void LoadKite(int LV, Transform Pos, bool notUI = true)
    {
        if (Kite_pos != null && GameUIKite.Instance.UIRoot.activeSelf && canloadKite)
        {
            canloadKite = false;
            CreateKite(LV, Hero.MyHero.myRoleData.RoleID, Pos, notUI);
        }
    }

    /// <summary>
    /// Percent = bless / next max exp × 100, truncated and clamped to 0..100. Example: 45 / 120
    /// gives 37, so the width is 111 and the x is -(300-111)/2 = -94.5. For a centre-pivoted sprite
    /// that keeps the left end at -150 for any fill.
    /// </summary>
    public void SetBlessBar()
    {
        int barvalue = (int)(((float)KiteDatas.m_KiteBless / (float)KiteDatas.KITEDATA_list[0].m_nNextMaxExp) * 100);
        if (barvalue <= 0)
        {
            barvalue = 0;
        }
        if (barvalue >= 100)
        {
            barvalue = 100;
        }

        lbl_nowblessvalue.text = string.Format(GameConfig.GetString("KITE_NOWBLESS"), KiteDatas.m_KiteBless.ToString());

        // Resetting to full size first gives the next lines fixed y, z and position values to
        // keep.
        m_Bar.transform.localScale = new Vector3(300, 32, 1);
        m_Bar.transform.localPosition = new Vector3(0, 2, 0);
        m_Bar.transform.localScale = new Vector3(300 * barvalue * 0.01f, m_Bar.transform.localScale.y, m_Bar.transform.localScale.z);
        m_Bar.transform.localPosition = new Vector3(0 - ((300 - 300 * barvalue * 0.01f) / 2.0f), m_Bar.transform.localPosition.y, m_Bar.transform.localPosition.z);
    }


    private void CreateKite(int lv, int role_id, Transform Pos, bool notUI = true)
    {
        StartCoroutine(LoadSprite(lv, role_id, Pos, notUI));
    }
    /// <summary>
    /// Asks for the level's prefab, waits 0.5 s, then polls once per fixed step. nCount is checked
    /// before it is incremented, so the coroutine gives up after 182 failed lookups. The kite
    /// spawns from the pool and is parented at Pos's origin.
    /// </summary>
    System.Collections.IEnumerator LoadSprite(int lv, int role_id, Transform Pos, bool notUI = true)
    {
        AssetHolder.Instance.PrepareSpriteAsset(lv);
        yield return new WaitForSeconds(0.5f);
        GameObject pfab = AssetHolder.Instance.GetSpritePre(lv);

        short nCount = 0;
        while (pfab == null)
        {
            if (nCount > 180)
                yield break;

            nCount++;

            yield return new WaitForFixedUpdate();
            pfab = AssetHolder.Instance.GetSpritePre(lv);
        }
        if (pfab != null)
        {
            GameObject m_Kite = ObjectPool.poolHandle.CreateObject(pfab, Vector3.zero, Quaternion.identity, -1);
            if (m_Kite != null)
            {
                // The display kite must not follow: KiteFlyFollow.Update would hide it because it
                // has no target.
                m_Kite.GetComponent<KiteFlyFollow>().enabled = false;
                m_Kite.SetActive(true);
                // The kite and every renderer object in it take Pos's layer, so whatever renders
                // that layer draws the whole model.
                m_Kite.layer = Pos.gameObject.layer;
                Renderer[] childrenRenders = m_Kite.GetComponentsInChildren<Renderer>();
                foreach (Renderer childrd in childrenRenders)
                {
                    childrd.gameObject.layer = Pos.gameObject.layer;
                }
                m_Kite.transform.parent = Pos;
                m_Kite.transform.localPosition = Vector3.zero;

                m_Kite.transform.localRotation = Quaternion.identity;

                if (notUI)
                {

                }
                else
                {
                    AttachTarget(m_Kite.GetComponent<KiteController>(), lv);
                }
                // Runs the visibility pass again, so the new kite is shown alongside any other
                // child of the same level and every other child is hidden.
                if (this.Kite_pos && this.Kite_pos.childCount > 0)
                {
                    for (int i = 0; i < this.Kite_pos.childCount; i++)
                    {
                        GameObject temp = this.Kite_pos.GetChild(i).gameObject;
                        if (temp.GetComponent<KiteController>().m_KiteLV == lv)
                        {
                            temp.SetActive(true);

                        }
                        else
                        {
                            temp.SetActive(false);
                        }
                    }
                }

                // Reopens the gate only after a kite was created.
                canloadKite = true;
            }
            else
            {
                Debug.LogError("m_Sprite is null: LV" + lv);
            }
        }
        else
        {
            Debug.Log("SpriteGen null: LV" + lv);
        }
        yield return null;
    }
  
    /// <summary>
    /// Tagging the level lets a later RefreshKite_UI find and reuse this model instead of loading
    /// it again.
    /// </summary>
    private void AttachTarget(KiteController KC, int lv)
    {
        if (KC)
        {
            KC.m_KiteLV = lv;
        }
        else
        {
            Debug.LogError("SpriteFlyFollow script is null");
        }
    }

    /// <summary>
    /// Hides every check mark in KiteSkillcheck.
    /// </summary>
    public void DisableCheck ()
    {
        foreach(UISprite item in KiteSkillcheck)
        {
            item.enabled = false;
        }
        
    }

    /// <summary>
    /// Three cases. If the role's kite already has nLevel, it optionally gets the player's follow
    /// targets and is then shown or hidden by temp. If the level differs, the old kite is destroyed
    /// and usePhoton creates a new one. If no kite is registered, one is created.
    /// </summary>
    public void ChangeKite (int nRoleid, int nLevel,bool temp = false)
    {
        if (KiteDatas.Kite_RoleID_list.ContainsKey(nRoleid) && KiteDatas.Kite_RoleID_list[nRoleid] != null)
        {
            if (KiteDatas.Kite_RoleID_list[nRoleid].gameObject.GetComponent<KiteController>().m_KiteLV == nLevel)
            {
                if (temp)
                {
                    GameObject m_PlayerEffTarget = RoomObjectController.Instance.GetObjectGameObject(nRoleid);
                    PlayerDress playerdress = m_PlayerEffTarget.GetComponent<PlayerDress>();
                    // Points the follow script at the player's sprite position and head, so the
                    // kite follows and faces that player.
                    KiteDatas.Kite_RoleID_list[nRoleid].gameObject.GetComponent<KiteFlyFollow>().m_TargetFollow = playerdress.m_SpritePos;
                    KiteDatas.Kite_RoleID_list[nRoleid].gameObject.GetComponent<KiteFlyFollow>().m_PlayerHead = playerdress.m_PlayerHead;
                }

                if (nRoleid == Hero.MyHero.myRoleData.RoleID)
                {
                    KiteDatas.Kite_RoleID_list[nRoleid].gameObject.SetActive(temp);
                }
                else
                {
                    KiteDatas.Kite_RoleID_list[nRoleid].gameObject.SetActive(temp);
                }
            }
            else
            {
                // Removing the entry right after DestroyImmediate keeps the map from pointing at a
                // destroyed object.
                DestroyImmediate(KiteDatas.Kite_RoleID_list[nRoleid].gameObject);
                KiteDatas.Kite_RoleID_list.Remove(nRoleid);

                GameObject m_PlayerEffTarget = RoomObjectController.Instance.GetObjectGameObject(nRoleid);
                PlayerDress playerdress = m_PlayerEffTarget.GetComponent<PlayerDress>();
                if (playerdress != null)
                {
                    usePhoton.mInstance.CreateSprite(nLevel, nRoleid, playerdress);
                }
            }

        }
        else
        {
            GameObject m_PlayerEffTarget = RoomObjectController.Instance.GetObjectGameObject(nRoleid);
            PlayerDress playerdress = m_PlayerEffTarget.GetComponent<PlayerDress>();

            if (playerdress != null)
            {
                usePhoton.mInstance.CreateSprite(nLevel, nRoleid, playerdress);
            }
            else
            {
                Debug.Log("PlayerDress is none!");
            }
        }
    }
}
/// <summary>
/// Grid of skill slots, kept at one child per entry in KiteDatas.KiteSkills.
/// </summary>
public class Kite_skillGrids : MonoBehaviour
{
    public static Kite_skillGrids mInstance;
    public static Kite_skillGrids Instance
    {
        get
        {
            return mInstance;
        }
    }
    public GameObject m_template;

    void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// First sets the child count to the skill count, either by adding template copies or by
    /// destroying the first child repeatedly. For example, 3 skills and 5 children means 2 children
    /// are destroyed. It then fills the children in order, one per non-null skill.
    /// </summary>
    public void RefreshGrid()
    {             
        int m_num = 0;
        int m_nCount = KiteDatas.KiteSkills.Count;
        int template_count = this.transform.childCount;
        if (m_nCount > template_count)
        {            
            m_num = m_nCount - template_count;
            if (m_num > 0)
            {
                for (int i = 0; i < m_num; i++)
                {
                    NGUITools.AddChild(this.gameObject, m_template);
                }
            }
        }
        else if (template_count > m_nCount)
        {
            m_num = template_count - m_nCount;
            if (m_num > 0)
            {
                for (int i = 0; i < m_num; i++)
                {
                    // DestroyImmediate updates childCount and the indices at once, so GetChild(0)
                    // returns a new child on each pass, which a deferred Destroy would not.
                    DestroyImmediate(this.transform.GetChild(0).gameObject);
                }
            }
        }
        int icount = 0;
        if (m_template != null)
        {
            KiteSkillSlot m_skillslot = null;
            SpriteSetSkill theOb = new SpriteSetSkill();
            foreach (int key in KiteDatas.KiteSkills.Keys)
            {
                theOb = KiteDatas.KiteSkills[key];
                // A null entry does not advance icount, so the next skill takes that child.
                if (theOb != null)
                {
                    GameObject go = this.transform.GetChild(icount).gameObject;                   
                    // The child is named after the template plus the skill's slot number.
                    go.name = m_template.name + theOb.m_slot;
                    icount++;
                    m_skillslot = go.GetComponent<KiteSkillSlot>();
                    m_skillslot.m_Unlock.enabled = false;
                    m_skillslot.m_Unlock.text = GameConfig.GetString("KITE_UPGRADELEARN");
                    m_skillslot.m_UID = theOb.m_ID;
                    m_skillslot.m_Icon.atlas = GameConfig.Instance.IconSet.m_AtlasData[23];
                    m_skillslot.m_Icon.spriteName = KiteSkillConfig.GetSkillDataByID(theOb.m_ID).m_IconID.ToString();
                    m_skillslot.m_Icon.MakePixelPerfect();
                    // Shows level over max, such as "2/5"; at level 0 the icon is greyed.
                    m_skillslot.m_Num.text = theOb.m_nLevel + "/" + theOb.m_nMaxLevel;
                    if (theOb.m_nLevel == 0)
                    {
                        m_skillslot.m_Icon.color = Color.grey;
                    }
                    else
                    {
                        m_skillslot.m_Icon.color = Color.white;
                    }             
                    // Marks the slot of the kite's current skill.
                    if (theOb.m_ID == KiteDatas.m_KiteNowSkill)
                    {
                        m_skillslot.m_check.enabled = true;
                    }
                    else
                    {
                        m_skillslot.m_check.enabled = false;
                    }                    
                    // Shows the unlock hint on the skill that the next level's row unlocks.
                    if (KiteDatas.KITEDATA_list.Count > 1 && theOb.m_ID == KiteDatas.KITEDATA_list[1].m_nUnlockSkillID)
                    {
                        m_skillslot.m_Unlock.enabled = true;
                    }
                }
            }
        }
        // Tells UIGrid to lay out the children again on its next update.
        this.GetComponent<UIGrid>().repositionNow = true;
    }
}
#endregion
