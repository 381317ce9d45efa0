/*
 * Keeps a character's visible outfit in step with per-part item ids. The item database turns these
 * ids into part ids in m_CurentDress, and a CharacterGenerator builds either a body made from
 * equipment parts or one fashion model. RealStart creates the generator only after
 * CharacterGenerator.ReadyToUse; changes made before that only set flags that RealStart, Update
 * and AfterGenerated act on later. Update polls each frame, pushes pending part changes and builds
 * once the generator's data is loaded, then calls AfterGenerated to show hidden objects and spawn
 * any deferred weapon and wing. Weapons, wings and suit or fashion effects load through
 * AssetHolder in coroutines that poll for the prefab and attach instances under mount transforms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerDress : MonoBehaviour {
	public GameObject m_Root;
    public int m_gender = 1;
    public int m_prof = 1;
    /// <summary>
    /// Weapon model id used when no weapon item is worn or the item is not found; 0 or less makes
    /// UndressWeapon do nothing.
    /// </summary>
    public int m_WeaponDefId = 1;
    private CharacterGenerator generator;
    /// <summary>
    /// True once the generator's output matches the current configuration; every part change clears
    /// it so Update builds again.
    /// </summary>
    private bool m_bUsingLatestConfig;
    /// <summary>
    /// Asks for suit effects to be worked out again on the next Update that gets past the
    /// pending-change step.
    /// </summary>
    private bool m_bUpdateSuitEffect;
    /// <summary>
    /// Set when parts change before the generator exists. RealStart then builds from m_CurentDress
    /// instead of m_DefaultDress, and Update sends the parts to the generator before building.
    /// </summary>
    private bool m_bModelNeedUpdate;

	public Transform[] WeaponPoses;
	private const float fadeLength = 0.6f;

    /// <summary>
    /// Fallback part ids per EquipPart index; needs at least EPartMax entries, because RealStart
    /// reads it up to that index.
    /// </summary>
    public int[]	m_DefaultDress;
	/// <summary>
	/// Resolved part ids per EquipPart index that go to the generator; RealStart replaces entries
	/// of 0 or less from m_DefaultDress.
	/// </summary>
	public int[]	m_CurentDress;
	/// <summary>
	/// Hidden in RealStart and shown again after the first build, unless
	/// NvEffect.Instance.NvMachine is set.
	/// </summary>
	public GameObject[] m_HideAtBegin;
    private PlayerInput m_plInput;
    /// <summary>
    /// Makes sure the reveal in AfterGenerated runs only once.
    /// </summary>
    private bool m_HaveMat;
    public Transform[] m_BodyEffectPos;
    public Transform[] m_ShoeEffectPos;
    
    private int m_BodyEffectId = 0;
    private int m_ShoeEffectId = 0;
    /// <summary>
    /// Item ids last requested per part. Awake fills it with -1, so the first ChangeDressingItems
    /// sees every part as changed, even an empty one given as 0.
    /// </summary>
    private int[] m_DressingItems;
    /// <summary>
    /// Model id of the weapon now attached. Only a successful WeaponGen updates it, so after a
    /// failed load the same id can be requested again.
    /// </summary>
    [HideInInspector]
    public int m_WeaponId = -1;
    /// <summary>
    /// Weapon requested before the first build; AfterGenerated spawns it.
    /// </summary>
    bool m_NeedWeapon = false;
    public int m_EffectConfigDefId = 1;
    /// <summary>
    /// Effect config id given to the next spawned weapon's WeaponInf; stays -1 until RealStart sets
    /// the default.
    /// </summary>
    int m_wpEffectCfg = -1;

    /// <summary>
    /// Wing requested before the first build; AfterGenerated spawns it.
    /// </summary>
    bool m_NeedWing = false;

    /// <summary>
    /// Pending build path, EquipConsts.EDressingType_Equip or EDressingType_Fashion, set back to 0
    /// after a build. Update treats any value other than Equip, 0 included, as the fashion path.
    /// </summary>
    int m_NeedEquipFashion = 0;

    public Transform m_WingPos;
    public Transform m_SpritePos;
    public Transform m_PlayerHead;

    /// <summary>
    /// Set after the first build; before that, weapon and wing requests are only flagged.
    /// </summary>
    bool m_Generated = false;

    public delegate void OnFinishLoad(object sender);
    /// <summary>
    /// Raised with this component after every build, not only the first.
    /// </summary>
    public event OnFinishLoad onFinishLoad;

    private int SpriteNum { get; set; }
    /// <summary>
    /// Last wing instance taken from the pool; wing children that CreateWingGameObject reuses by
    /// name are not stored here.
    /// </summary>
    GameObject m_WingObj = null;
    /// <summary>
    /// Effect instances per mount, indexed like m_BodyEffectPos and m_ShoeEffectPos; Awake sizes
    /// them to EquipConsts.ENumFashion.
    /// </summary>
    GameObject[] m_BodyEffectObjs;
    GameObject[] m_ShoeEffectObjs;
    /// <summary>
    /// Item ids per part used to detect suits. ChangeDressingItems stores the caller's array
    /// itself, so later writes here change that array too.
    /// </summary>
    int[] DressingModels;
    /// <summary>
    /// Scratch map from suit type to the number of worn pieces; each GetSuitID call rebuilds it.
    /// </summary>
    Dictionary<int, int> HeroSuit = new Dictionary<int, int>();
	void Awake ()
	{
        int nTotal = (int)EquipPart.EPartMax;
        m_DressingItems = new int[nTotal];
        for (int i = 0; i < nTotal; i++ )
        {
            m_DressingItems[i] = -1;
        }
        m_BodyEffectObjs = new GameObject[EquipConsts.ENumFashion];
        m_BodyEffectObjs[0] = null;
        m_BodyEffectObjs[EquipConsts.ENumFashion-1] = null;
        m_ShoeEffectObjs = new GameObject[EquipConsts.ENumFashion];
        m_ShoeEffectObjs[0] = null;
        m_ShoeEffectObjs[EquipConsts.ENumFashion - 1] = null;
    }

	void Start ()
	{
        // Setup runs as a coroutine so it can wait across frames for
        // CharacterGenerator.ReadyToUse.
        StartCoroutine(RealStart());
    }
    IEnumerator RealStart()
    {
        for (int i = 0; i < (int)EquipPart.EPartMax; i++)
        {
            // Parts left at 0 or less take the default; both dress arrays need EPartMax entries.
            if (m_CurentDress[i] <= 0)
            {
                m_CurentDress[i] = m_DefaultDress[i];
            }
        }
        for (int i = 0; i < m_HideAtBegin.Length; i++)
        {
            if (m_HideAtBegin[i] != null)
                m_HideAtBegin[i].SetActive(false);
        }
        // Weapon mounts stay hidden until AfterGenerated first runs.
        if (WeaponPoses != null)
        {
            foreach (Transform wp in WeaponPoses)
            {
                if (wp)
                    wp.gameObject.SetActive(false);
            }
        }
        // Player input stays off until the first build; AfterGenerated turns it back on.
        m_plInput = this.gameObject.GetComponent<PlayerInput>();
        if (m_plInput)
            m_plInput.enabled = false;
        // Yielding 0 resumes on the next frame, so this checks once per frame.
        while (!CharacterGenerator.ReadyToUse)
            yield return 0;
        // Generator key built from profession and gender, e.g. m_prof 2 and m_gender 1 give
        // 2*10000 + 1*1000 = 21000.
        int nkey = m_prof * 10000 + m_gender * 1000;
        // A change came in before the generator existed, so the already resolved m_CurentDress is
        // used. With no fashion worn the flag is cleared, because the equipment parts are already
        // in the generator. Otherwise it stays set, and Update sends the pending change before
        // building.
        if (m_bModelNeedUpdate)
        {
            generator = CharacterGenerator.CreateWithEquip(m_CurentDress, nkey);
            if (m_CurentDress[(int)EquipPart.EPartFashion] <= 0)
            {
                m_bModelNeedUpdate = false;
            }
        }
        else
        {
            generator = CharacterGenerator.CreateWithEquip(m_DefaultDress, nkey);
        }
        // Defaults apply only if no weapon or effect config was set before the generator was
        // ready.
        if (m_WeaponId < 0)
            m_WeaponId = m_WeaponDefId;
        if (m_wpEffectCfg < 0)
            m_wpEffectCfg = m_EffectConfigDefId;
        // Forces the first build in Update.
        m_bUsingLatestConfig = false;

    }


    void Update()
    {
        // Nothing happens until RealStart has created the generator.
        if (generator == null)
        {
            return;
        }
        // Pending parts go to the generator and the frame ends here, so building is first tried on
        // the next frame.
        if (m_bModelNeedUpdate)
        {
            m_bModelNeedUpdate = false;
            if (m_NeedEquipFashion == EquipConsts.EDressingType_Equip)
            {
                // Indices 0 through EPartBoots are the equipment body parts; weapon, fashion and
                // wings are handled elsewhere.
                for (int i = 0; i <= (int)EquipPart.EPartBoots; i++)
                {
                    generator.ChangeEle((EquipPart)i, m_CurentDress[i]);
                }
                m_bUsingLatestConfig = false;
            }
            else if (m_NeedEquipFashion == EquipConsts.EDressingType_Fashion)
            {
                generator.ChangeFashion(m_CurentDress[(int)EquipPart.EPartFashion]);
                m_bUsingLatestConfig = false;
            }
            return;
        }
        // Suit effects are refreshed before the build check, so they update even when the model
        // needs no rebuild.
        if( m_bUpdateSuitEffect )
        {
            UpdateSuitEffect();
            m_bUpdateSuitEffect = false;
        }

        // The model is current, so there is nothing to build.
        if (m_bUsingLatestConfig)
        {
            return;
        }
        // The equipment path waits for ConfigReady. Every other value, including 0 when RealStart
        // ran with no pending change, waits for FashionLoaded and builds the fashion model.
        if (m_NeedEquipFashion == EquipConsts.EDressingType_Equip)
        {
            if (!generator.ConfigReady)
            {
                return;
            }
            // Flags are settled before Generate so later frames do not repeat the build.
            m_bUsingLatestConfig = true;
            m_NeedEquipFashion = 0;
            generator.Generate(m_Root);
            m_Generated = true;
            // AfterGenerated runs before the ground effect step: an equipment build removes the
            // fashion ground effect, and a fashion build replaces it.
            AfterGenerated();
            ClearFashionEffect();
        }
        else
        {
            if (!generator.FashionLoaded())
            {
                return;
            }
            m_bUsingLatestConfig = true;
            m_NeedEquipFashion = 0;
            generator.GenerateFashion(m_Root);
            m_Generated = true;
            AfterGenerated();
            CheckFashionEffect();
        }
    }

    /// <summary>
    /// Loads a weapon model and attaches a new instance to each mount in WeaponPoses. After asking
    /// for the asset it waits 0.5 s, then polls once per fixed update and stops without a message
    /// after 180 failed polls.
    /// </summary>
    private IEnumerator WeaponGen(int wpModelid)
    {
        AssetHolder.Instance.PrepareWeaponAsset(wpModelid);
        yield return new WaitForSeconds(0.5f);
        short sError = 0;
        while (AssetHolder.Instance.GetWeaponPre(wpModelid) == null)
        {
            sError++;
            // 60*3 is 180, and sError counts polls, each followed by WaitForFixedUpdate.
            if (sError > 60*3)
                yield break;
            yield return new WaitForFixedUpdate();
        }
        GameObject pfb = AssetHolder.Instance.GetWeaponPre(wpModelid);
        if (pfb != null && WeaponPoses != null)
        {
            for (int i = 0; i < WeaponPoses.Length; i++ )
            {
                Transform weaponPos = WeaponPoses[i];
                // Only the mount's first child counts as the old weapon; it is destroyed after the
                // new one is attached.
                Transform oldwp = null;
                if (weaponPos.childCount > 0)
                {
                    oldwp = weaponPos.GetChild(0);
                }
                // Weapons use Instantiate and Destroy, while wings and effects go through
                // ObjectPool.
                GameObject newwp = (GameObject)GameObject.Instantiate(pfb, Vector3.zero, Quaternion.identity);
                // The mount's layer is copied to the root and to every renderer's object, so the
                // weapon renders on that layer.
                newwp.layer = weaponPos.gameObject.layer;
                Renderer[] childrenRenders = newwp.GetComponentsInChildren<Renderer>();
                foreach (Renderer childrd in childrenRenders)
                {
                    childrd.gameObject.layer = newwp.layer;
                }
                // Parenting first and then resetting local position, scale and rotation snaps the
                // weapon onto the mount.
                newwp.transform.parent = weaponPos;
                newwp.transform.localPosition = Vector3.zero;
				newwp.transform.localScale = Vector3.one;
                newwp.transform.localRotation = Quaternion.identity;
                if (oldwp != null)
                {
                    GameObject.Destroy(oldwp.gameObject);
                }
                WeaponInf wi = newwp.GetComponent<WeaponInf>();
                // Only a weapon with a WeaponInf gets the effect config; a PlayerController on
                // this object, if there is one, receives that WeaponInf.
                if (wi)
                {
                    wi.SetEffectConfigId(m_wpEffectCfg);
                    PlayerController pctl = this.gameObject.GetComponent<PlayerController>();
                    if (pctl)
                        pctl.SetWeaponInf(wi);
                }

            }
            // Set after all mounts are filled.
            m_WeaponId = wpModelid;
        }
        yield return null;
    }

    /// <summary>
    /// Uses the wing prefab at once if AssetHolder already has it; otherwise it asks for the prefab
    /// and lets WingGen wait for it.
    /// </summary>
    void CreateWing(int wingId)
    {
        GameObject wingAsset = AssetHolder.Instance.GetWingPre(wingId);
        if (wingAsset != null)
        {
            CreateWingGameObject(wingAsset);
        }
        else
        {
            AssetHolder.Instance.PrepareWingAsset(wingId);
            StartCoroutine(WingGen(wingId));
        }       
    }

    void CreateWingGameObject(GameObject assetObj)
    {
        if (assetObj == null)
        {
            return;
        }
        // Every existing wing child is hidden. One whose name matches the prefab's is shown again
        // and reused instead of making a new instance.
        bool bNeedCreate = true;
        if (m_WingPos != null)
        {
            if (m_WingPos.childCount > 0)
            {
                for (int i = 0; i < m_WingPos.childCount; i++)
                {
                    m_WingPos.GetChild(i).gameObject.SetActive(false);
                    if (m_WingPos.GetChild(i).name == assetObj.name)
                    {
                        bNeedCreate = false;
                        m_WingPos.GetChild(i).gameObject.SetActive(true);
                    }
                }
            }
        }

        if (bNeedCreate)
        {
            // Callers reach this only with m_WingPos set, from BeginUpdateWing and AfterGenerated.
            m_WingObj = ObjectPool.poolHandle.CreateObject(assetObj, Vector3.zero, Quaternion.identity);
            m_WingObj.SetActive(true);
            m_WingObj.layer = m_WingPos.gameObject.layer;
            Renderer[] childrenRenders = m_WingObj.GetComponentsInChildren<Renderer>();
            foreach (Renderer childrd in childrenRenders)
            {
                childrd.gameObject.layer = m_WingObj.layer;
            }
            m_WingObj.transform.parent = m_WingPos;
            m_WingObj.transform.localPosition = Vector3.zero;
            m_WingObj.transform.localScale = Vector3.one;
            m_WingObj.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Waits 0.5 s, then polls AssetHolder once per fixed update for the wing prefab, giving up
    /// after 180 polls; CreateWing has already asked for the asset.
    /// </summary>
    private IEnumerator WingGen(int wingId)
    {
        yield return new WaitForSeconds(0.5f);

        GameObject pfb = AssetHolder.Instance.GetWingPre(wingId);
        short sError = 0;
        while (pfb == null)
        {
            sError++;
            if (sError > 60*3)
                yield break;
            yield return new WaitForFixedUpdate();
            pfb = AssetHolder.Instance.GetWingPre(wingId);
        }
        if (pfb != null)
        {
            CreateWingGameObject(pfb);
        }
        yield return null;
    }

    /// <summary>
    /// Brings back the default weapon model with the default effect config. Does nothing when there
    /// are no mounts or m_WeaponDefId is 0 or less.
    /// </summary>
    public void UndressWeapon()
    {
        if (WeaponPoses.Length <= 0)
            return;
        if (m_WeaponDefId <= 0)
            return;
        m_wpEffectCfg = m_EffectConfigDefId;
        StartCoroutine(WeaponGen(m_WeaponDefId));
    }
    /// <summary>
    /// 更换原来脱落的武器
    /// </summary>
	public void UpdateWeapon(int nwpid, int wpEffectCfg)
	{
		// Ignored when the id matches the attached weapon. -1 goes back to the default weapon, any
		// other id of 0 or less is ignored, and a positive id loads that model with the given
		// effect config.
		if (nwpid != m_WeaponId) {
            if (nwpid == -1)
            {
                UndressWeapon();
            }
            else
            {
                if (nwpid <= 0)
                    return;
                if (WeaponPoses.Length <= 0)
                    return;
                m_wpEffectCfg = wpEffectCfg;
                StartCoroutine(WeaponGen(nwpid));
            }
		}
	}

    /// <summary>
    /// 设置武器在使用状态的位置变更（如玩家在使用翅膀的时候）
    /// </summary>
	public void SetWeaponUsePos(Transform newTrans)
	{
		// Moves the attached weapon under newTrans without reloading it, and makes newTrans the
		// first mount, so later WeaponGen calls attach there. Only WeaponPoses[0] is moved.
		if (WeaponPoses [0] != newTrans) {
	        if (WeaponPoses[0].childCount > 0)
	        {
	            Transform oldwp = WeaponPoses[0].GetChild(0);
				oldwp.parent = newTrans;
	            oldwp.localPosition = Vector3.zero;
	            oldwp.localRotation = Quaternion.identity;
	            oldwp.localScale = Vector3.one;
	        }
			WeaponPoses [0] = newTrans;
		}
	}
    
    // 穿戴装备
    public void ChangeDressingPart(EquipPart epart, int nItemId)
    {
        // Wing children are hidden for any part other than wings, even when the item id has not
        // changed.
        int npart = (int)epart;
        if (epart != EquipPart.EPartWings && m_WingPos != null)
        {  // 把翅膀收起来
            if (m_WingPos.childCount > 0)
            {
                for (int i = 0; i < m_WingPos.childCount; i++)
                {
                    m_WingPos.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        // Giving the same item id again for a part does nothing more.
        if (m_DressingItems[npart] != nItemId)
        {
            m_DressingItems[npart] = nItemId;
            // Body parts are rebuilt only while no fashion is worn; otherwise the id is just
            // recorded. E.g. changing boots while fashion 5001 is worn changes nothing on screen.
            // Once the fashion is removed, BeginUpdateEquips resolves every body part again, and
            // the new boots appear.
            if (epart <= EquipPart.EPartBoots)
            {
                if (m_DressingItems[(int)EquipPart.EPartFashion] <= 0)
                {
                    m_NeedEquipFashion = EquipConsts.EDressingType_Equip;
                    // Only the changed part is resolved, then DoUpdateEquips sends all body parts.
                    BeginUpdateOneEquip(epart);
                    DoUpdateEquips();
                    DressingModels[(int)epart] = nItemId;
                    m_bUpdateSuitEffect = true;
                }
            }
            else if (epart == EquipPart.EPartWeapon)
            {
                // The weapon is rebuilt whether or not fashion is worn; it counts toward suits
                // only when no fashion is worn.
                BeginUpdateWeapon();
                if (m_DressingItems[(int)EquipPart.EPartFashion] <= 0)
                {
                    DressingModels[(int)epart] = nItemId;
                    m_bUpdateSuitEffect = true;
                }
            }
            else if (epart == EquipPart.EPartFashion)
            {
                // Body parts are resolved and sent first, so removing the fashion brings the
                // equipment back.
                BeginUpdateEquips();
                // npart is the fashion slot, so this check and the next test the same value. On
                // removal, DressingModels records it, a suit recheck is queued, and
                // BeginUpdateFashion is skipped.
                if (m_DressingItems[(int)EquipPart.EPartFashion] <= 0)
                {
                    DressingModels[(int)epart] = nItemId;
                    m_bUpdateSuitEffect = true;
                }
                if (m_DressingItems[npart] <= 0)
                {
                    m_bUpdateSuitEffect = true;
                    return;
                }
                // When the item is found, this switches m_NeedEquipFashion from Equip, set by
                // BeginUpdateEquips above, to Fashion, so the fashion model is built.
                BeginUpdateFashion();
            }
            else if (epart == EquipPart.EPartWings)
            {
                BeginUpdateWing();
            }
        }

    }

    // 脱掉装备
    public void UnDressingPart(EquipPart epart)
    {
        // 0 stands for an empty slot; every resolver treats 0 or less as nothing worn.
        ChangeDressingPart(epart, 0);
    }

    // 一次性改装备，只用在进入场景时设定装备
    public void ChangeDressingItems(int[] dressings)
    {
        // Sets all parts at once, so dressings needs at least EPartMax entries. Changed parts are
        // recorded first, then each kind of change is applied once. Fashion decides whether the
        // equipment body is rebuilt.
        bool bNeedUpdateEquip = false;
        bool bNeedUpdateFashion = false;
        bool bNeedUpdateWeapon = false;
        bool bNeedUpdateWing = false;

        for (int i = 0; i < (int)EquipPart.EPartMax; i++)
        {
            if (m_DressingItems[i] != dressings[i])
            {
                if (i <= (int)EquipPart.EPartBoots)
                {
                    bNeedUpdateEquip = true;
                }
                else if (i == (int)EquipPart.EPartWeapon)
                {
                    bNeedUpdateWeapon = true;
                }
                else if (i == (int)EquipPart.EPartFashion)
                {
                    bNeedUpdateFashion = true;
                }
                else if (i == (int)EquipPart.EPartWings)
                {
                    bNeedUpdateWing = true;
                }
                m_DressingItems[i] = dressings[i];
            }
        }
        // DressingModels takes the array even when nothing changed.
        DressingModels = dressings;

        // Weapon and wing are applied separately from the body model.
        if (bNeedUpdateWeapon)
        {
            BeginUpdateWeapon();
            if (m_DressingItems[(int)EquipPart.EPartFashion] <= 0)
            {
                m_bUpdateSuitEffect = true;
            }
        }

        if (bNeedUpdateWing)
        {
            BeginUpdateWing();
        }

        // Wearing a fashion cancels the equipment rebuild, and removing one forces it. E.g. if the
        // boots change and fashion goes from 0 to an item in the same call, only the fashion is
        // built.
        if (bNeedUpdateFashion)
        {
            if (m_DressingItems[(int)EquipPart.EPartFashion] <= 0)
            {
                bNeedUpdateEquip = true;
                m_bUpdateSuitEffect = true;
            }
            else
            {
                bNeedUpdateEquip = false;
                BeginUpdateFashion();
            }
        }

        // This fashion check also blocks a rebuild when only body parts changed while a fashion
        // stays on.
        if (bNeedUpdateEquip && m_DressingItems[(int)EquipPart.EPartFashion] <= 0)
        {
            BeginUpdateEquips();
            m_bUpdateSuitEffect = true;
        }
    }

    /// <summary>
    /// Resolves the weapon item to its eqpartID and m_EquipEffectId; an empty slot or unknown item
    /// falls back to m_WeaponDefId and m_EffectConfigDefId.
    /// </summary>
    void BeginUpdateWeapon()
    {

        if (m_DressingItems[(int)EquipPart.EPartWeapon] <= 0)
        {
            m_CurentDress[(int)EquipPart.EPartWeapon] = m_WeaponDefId;
            m_wpEffectCfg = m_EffectConfigDefId;
        }
        else
        {
            ItemBase itemData = GameConfig.Instance.ItemDatabase.FindItemByID(m_DressingItems[(int)EquipPart.EPartWeapon]);
            if (itemData != null)
            {
                m_CurentDress[(int)EquipPart.EPartWeapon] = itemData.eqpartID;
                m_wpEffectCfg = itemData.m_EquipEffectId;
            }
            else
            {
                m_CurentDress[(int)EquipPart.EPartWeapon] = m_WeaponDefId;
                m_wpEffectCfg = m_EffectConfigDefId;
            }
        }

        // Before the first build the weapon is only flagged, for AfterGenerated to spawn.
        if (m_Generated)
        {
            StartCoroutine(WeaponGen(m_CurentDress[(int)EquipPart.EPartWeapon]));
        }
        else
        {
            m_NeedWeapon = true;
        }
    }

    /// <summary>
    /// Resolves the wing item to its eqpartID; an empty slot or unknown item gives 0.
    /// </summary>
    void BeginUpdateWing()
    {
        if (m_DressingItems[(int)EquipPart.EPartWings] <= 0)
        {
            m_CurentDress[(int)EquipPart.EPartWings] = 0;
        }
        else
        {
            ItemBase itemData = GameConfig.Instance.ItemDatabase.FindItemByID(m_DressingItems[(int)EquipPart.EPartWings]);
            if (itemData != null)
            {
                m_CurentDress[(int)EquipPart.EPartWings] = itemData.eqpartID;
            }
            else
            {
                m_CurentDress[(int)EquipPart.EPartWings] = 0;
            }
        }

        // A part id of 0 or less returns the pooled wing in m_WingObj and cancels any deferred
        // wing.
        if (m_CurentDress[(int)EquipPart.EPartWings] <= 0)
        {
            m_NeedWing = false;
            if (m_WingObj != null)
            {
                ObjectPool.poolHandle.DestroyObject(m_WingObj);
                m_WingObj = null;
            }
        }
        else
        {
            // After the first build, the old pooled wing is returned and a new one created; before
            // it, AfterGenerated does this.
            if( m_Generated )
            {
                if (m_WingPos != null)
                {
                    if (m_WingObj != null)
                    {
                        ObjectPool.poolHandle.DestroyObject(m_WingObj);
                        m_WingObj = null;
                    }
                    this.CreateWing(m_CurentDress[(int)EquipPart.EPartWings]); 
                }
            }
            else
            {
                m_NeedWing = true;
            }
        }
    }
    void BeginUpdateFashion()
    {
        // Removal only clears the part id; the caller brings back the equipment body.
        if( m_DressingItems[(int)EquipPart.EPartFashion] <= 0 )
        {
            m_CurentDress[(int)EquipPart.EPartFashion] = 0;
            return;
        }
        // 使用时装时，先不显示特效
        ClearSuitEffect();
        // Drops a suit recheck queued earlier, e.g. by the weapon branch in ChangeDressingItems,
        // so no suit effect shows over the fashion.
        m_bUpdateSuitEffect = false;

        ItemBase itemData = GameConfig.Instance.ItemDatabase.FindItemByID(m_DressingItems[(int)EquipPart.EPartFashion]);
        if (itemData != null)
        {
            m_NeedEquipFashion = EquipConsts.EDressingType_Fashion;
            m_CurentDress[(int)EquipPart.EPartFashion] = itemData.eqpartID;
            // Without a generator, RealStart later builds from m_CurentDress, and Update sends the
            // fashion again.
            if (generator == null)
            {
                m_bModelNeedUpdate = true;
            }
            else
            {
                generator.ChangeFashion(m_CurentDress[(int)EquipPart.EPartFashion]);
                m_bUsingLatestConfig = false;
            }
        }
        else
        {
            // An unknown fashion item clears the part id and leaves m_NeedEquipFashion unchanged.
            m_CurentDress[(int)EquipPart.EPartFashion] = 0;
        }
    }

    void BeginUpdateEquips()
    {
        // Every body part is resolved again, not only the changed ones.
        m_NeedEquipFashion = EquipConsts.EDressingType_Equip;
        for (int i = 0; i <= (int)EquipPart.EPartBoots; i++)
        {
            BeginUpdateOneEquip((EquipPart)i);
        }
        DoUpdateEquips();
    }

    /// <summary>
    /// Resolves one body part's item to its eqpartID; an empty slot or unknown item resolves to
    /// part id 101.
    /// </summary>
    void BeginUpdateOneEquip(EquipPart npart)
    {
        int nIndex = (int)npart;
        if (m_DressingItems[nIndex] <= 0)
        {
            m_CurentDress[nIndex] = 101;
        }
        else
        {
            ItemBase itemData = GameConfig.Instance.ItemDatabase.FindItemByID(m_DressingItems[nIndex]);
            if (itemData != null)
            {
                m_CurentDress[nIndex] = itemData.eqpartID;
            }
            else
            {
                m_CurentDress[nIndex] = 101;
            }
        }

    }

    public void DoUpdateEquips()
    {
        // Without a generator, RealStart builds from m_CurentDress and Update sends the parts
        // later; with one, all body parts are sent now.
        if (generator == null)
        {
            m_bModelNeedUpdate = true;
        }
        else
        {
            for (int i = 0; i <= (int)EquipPart.EPartBoots; i++)
            {
                generator.ChangeEle((EquipPart)i, m_CurentDress[i]);
            }
        }
        // Cleared in both cases so Update builds again.
        m_bUsingLatestConfig = false;
    }

    /// <summary>
    /// Runs after every build.
    /// </summary>
    void AfterGenerated()
    {
        if (onFinishLoad != null)
        {
            onFinishLoad(this);
        }
        // Runs once: shows the objects and mounts that RealStart hid and turns player input back
        // on.
        if (!m_HaveMat)
        {
            m_HaveMat = true;
            // When NvMachine is set, the m_HideAtBegin objects stay hidden.
            if (!NvEffect.Instance.NvMachine)
            {
                for (int i = 0; i < m_HideAtBegin.Length; i++)
                {
                    if (m_HideAtBegin[i] != null)
                        m_HideAtBegin[i].SetActive(true);
                }
            }
            foreach (Transform wp in WeaponPoses)
            {
                if (wp)
                    wp.gameObject.SetActive(true);
            }
            if (m_plInput)
                m_plInput.enabled = true;
        }
        // A weapon or wing requested before the first build is created now.
        if (m_NeedWeapon)
        {
            m_NeedWeapon = false;
            StartCoroutine(WeaponGen(m_CurentDress[(int)EquipPart.EPartWeapon]));
        }
        if (m_NeedWing)
        {
            // Any pooled wing from an earlier request is returned before the new one is made.
            if (m_WingObj != null)
            {
                ObjectPool.poolHandle.DestroyObject(m_WingObj);
                m_WingObj = null;
            }
            m_NeedWing = false;
            if (this.m_WingPos != null)
            {
                CreateWing(m_CurentDress[(int)EquipPart.EPartWings]);
            }
        }
    }

    #region 套装特效逻辑

    /// <summary>
    /// Shows the effects of a complete suit, or removes all suit effects when no suit is complete.
    /// </summary>
    void UpdateSuitEffect()
    {
        int suitID = GetSuitID();

        if (suitID != 0)
        {
            CheckBodyEffect(suitID);
            CheckShoeEffect(suitID);
        } 
        else
        {
            ClearSuitEffect();
        }

    }
    /// <summary>
    /// Lets outside code cancel a queued suit recheck.
    /// </summary>
    public void ClearUpdateSuitFlag()
    {
        m_bUpdateSuitEffect = false;
    }

    public void ClearSuitEffect()
    {
        // Resetting the ids makes the next check spawn effects again, even for the same suit.
        m_BodyEffectId = 0;
        m_ShoeEffectId = 0;
        RemoveBodyEffect();
        RemoveShoeEffect();
    }



    /// <summary>
    /// Counts worn pieces per suit type from DressingModels and returns the first suit whose count
    /// equals SuitManager's piece count, or 0 if none does. E.g. a 4-piece suit 7 gives 7 with all
    /// four worn and 0 with three. When several suits are complete, Dictionary enumeration order
    /// decides which one is returned.
    /// </summary>
    int GetSuitID()
    {
        HeroSuit.Clear();

        for( int i = 0; i < (int)EquipPart.EPartMax; ++i)
        {
            // Every part is looked up, weapon, fashion and wings included; 0 marks an empty slot.
            if (DressingModels[i] == 0)
            {
                continue;
            }
            int suiteType = SuitManager.GetEquipSuit(DressingModels[i]);
            if (suiteType != 0)
            {
                if (HeroSuit.ContainsKey(suiteType))
                {
                    HeroSuit[suiteType]++;
                }
                else
                {
                    HeroSuit.Add(suiteType, 1);
                }
            }
        }

        foreach (int st in HeroSuit.Keys)
        {
            //检查玩家装备的激活数与套装的装备数
            int cc = SuitManager.GetSuitEquipCount(st);
            int dv = HeroSuit[st];

            if (cc == dv)
            {
                return st;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns body effect instances to the pool and clears their slots.
    /// </summary>
    void RemoveBodyEffect()
    {
        for( int i = 0; i < m_BodyEffectObjs.Length; i++ )
        {
            if (m_BodyEffectObjs[i] != null )
            {
                ObjectPool.poolHandle.DestroyObject(m_BodyEffectObjs[i]);
                m_BodyEffectObjs[i] = null;
            }
        }
    }

    /// <summary>
    /// Returns shoe effect instances to the pool and clears their slots.
    /// </summary>
    void RemoveShoeEffect()
    {
        for (int i = 0; i < m_ShoeEffectPos.Length; i++)
        {
            if (m_ShoeEffectObjs[i] != null)
            {
                ObjectPool.poolHandle.DestroyObject(m_ShoeEffectObjs[i]);
                m_ShoeEffectObjs[i] = null;
            }
        }
    }

    void CheckBodyEffect(int suitID)
    {
        // Nothing is shown when there are no body mounts or any mount is missing.
        if (m_BodyEffectPos.Length <= 0)
            return;

        for (int i = 0; i < m_BodyEffectPos.Length; i++)
        {
            if (m_BodyEffectPos[i] == null)
            {
                return;
            }
        }

        int modelid = 0;
        modelid = SuitManager.GetBodyEffectID(suitID);

        // Effects are spawned again only when the effect id changes, so the same id keeps the
        // current instances; an id of 0 removes them.
        if (modelid != m_BodyEffectId
            && modelid != 0)
        {
            m_BodyEffectId = modelid;
            RemoveBodyEffect();
            if (m_BodyEffectId > 0)
                StartCoroutine(EquipEffectGen(m_BodyEffectId, 0)); 
        }

        if (modelid == 0)
        {
            m_BodyEffectId = modelid;
            RemoveBodyEffect();
        }
    }

    /// <summary>
    /// Destroys the "BlobAdd" ground effect that EquipEffectGen puts under the "Blob" child.
    /// DestroyImmediate removes it at once, so a lookup later in the same frame no longer finds it.
    /// </summary>
    void ClearFashionEffect()
    {
        Transform mainBlob = transform.FindChild("Blob");
        if (mainBlob != null)
        {
            Transform bmAdd = mainBlob.FindChild("BlobAdd");
            if (bmAdd != null)
            {
                GameObject.DestroyImmediate(bmAdd.gameObject);
            }
        }
    }

    void CheckFashionEffect()
    {
        ClearFashionEffect();
        // Uses the worn fashion item's m_EquipEffectId; no effect appears when the item is missing
        // or the id is 0.
        var itemData = GameConfig.Instance.ItemDatabase.FindItemByID(m_DressingItems[(int)EquipPart.EPartFashion]);

        if (itemData == null)
            return;

        if (itemData.m_EquipEffectId == 0)
            return;
        StartCoroutine(EquipEffectGen(itemData.m_EquipEffectId, 3));  //最后一个参数表示脚底特效
    }

    void CheckShoeEffect(int suitID)
    {
        // Same rules as CheckBodyEffect, applied to the shoe mounts with
        // SuitManager.GetShoeEffectID.
        if (m_ShoeEffectPos.Length <= 0)
            return;

        for (int i = 0; i < m_ShoeEffectPos.Length; i++)
        {
            if (m_ShoeEffectPos[i] == null)
            {
                return;
            }
        }

        int modelid = 0;
        modelid = SuitManager.GetShoeEffectID(suitID);

        if (modelid != m_ShoeEffectId
            && modelid != 0)
        {
            m_ShoeEffectId = modelid;
            RemoveShoeEffect();
            if (m_ShoeEffectId > 0)
                StartCoroutine(EquipEffectGen(m_ShoeEffectId, 1)); 
        }

        if (modelid == 0)
        {
            m_ShoeEffectId = modelid;
            RemoveShoeEffect();
        }
    }

    /// <summary>
    /// Attaches an instance of the GetBFPre prefab to every body mount when npart is 0, and to
    /// every shoe mount otherwise. If that prefab is missing, it falls back to EquipEffectGen,
    /// which loads from GetBF3Pre instead.
    /// </summary>
    void CreateEquipEffect(int eid, int npart)
    {
        GameObject pfb = AssetHolder.Instance.GetBFPre( eid );
        if (pfb)
        {
            if (npart == 0)
            {
                for (int i = 0; i < m_BodyEffectPos.Length; i++)
                {
                    m_BodyEffectObjs[i] = ObjectPool.poolHandle.CreateObject(pfb, Vector3.zero, Quaternion.identity);
                    m_BodyEffectObjs[i].SetActive(true);
                    m_BodyEffectObjs[i].layer = m_BodyEffectPos[i].gameObject.layer;
                    Renderer[] childrenRenders = m_BodyEffectObjs[i].GetComponentsInChildren<Renderer>();
                    foreach (Renderer childrd in childrenRenders)
                    {
                        childrd.gameObject.layer = m_BodyEffectObjs[i].layer;
                    }
                    m_BodyEffectObjs[i].transform.parent = m_BodyEffectPos[i];
                    m_BodyEffectObjs[i].transform.localPosition = Vector3.zero;
                    m_BodyEffectObjs[i].transform.localScale = Vector3.one;
                    m_BodyEffectObjs[i].transform.localRotation = Quaternion.identity;
                }
            }
            else
            {
                for (int i = 0; i < m_ShoeEffectPos.Length; i++)
                {
                    m_ShoeEffectObjs[i] = ObjectPool.poolHandle.CreateObject(pfb, Vector3.zero, Quaternion.identity);
                    m_ShoeEffectObjs[i].SetActive(true);
                    m_ShoeEffectObjs[i].layer = m_ShoeEffectPos[i].gameObject.layer;
                    Renderer[] childrenRenders = m_ShoeEffectObjs[i].GetComponentsInChildren<Renderer>();
                    foreach (Renderer childrd in childrenRenders)
                    {
                        childrd.gameObject.layer = m_ShoeEffectObjs[i].layer;
                    }
                    m_ShoeEffectObjs[i].transform.parent = m_ShoeEffectPos[i];
                    m_ShoeEffectObjs[i].transform.localPosition = Vector3.zero;
                    m_ShoeEffectObjs[i].transform.localScale = Vector3.one;
                    m_ShoeEffectObjs[i].transform.localRotation = Quaternion.identity;
                }
            }
        }
        else
        {
            StartCoroutine(EquipEffectGen(eid, npart)); 
        }

    }

    /// <summary>
    /// Loads effect eid and attaches it: npart 0 goes to every body mount and 1 to every shoe
    /// mount. Any other value, such as 3 from CheckFashionEffect, makes one instance named
    /// "BlobAdd" under the "Blob" child. After a 0.5 s wait it polls once per fixed update; the
    /// counter is checked before it goes up, so it gives up after 181 failed polls.
    /// </summary>
    private IEnumerator EquipEffectGen(int eid, int npart)
    {
        AssetHolder.Instance.PrepareBF3Asset(eid);
        yield return new WaitForSeconds(0.5f);
        GameObject pfab = AssetHolder.Instance.GetBF3Pre(eid);
        short nCount = 0;
        while (pfab == null)
        {
            if (nCount > 60 * 3)
                yield break;
            nCount++;
            yield return new WaitForFixedUpdate();
            pfab = AssetHolder.Instance.GetBF3Pre(eid);
        }
        if (pfab != null)
        {
            if (npart == 0)
            {
                for (int i = 0; i < m_BodyEffectPos.Length; i++)
                {
                    m_BodyEffectObjs[i] = ObjectPool.poolHandle.CreateObject(pfab, Vector3.zero, Quaternion.identity);
                    m_BodyEffectObjs[i].SetActive(true);
                    m_BodyEffectObjs[i].layer = m_BodyEffectPos[i].gameObject.layer;
                    Renderer[] childrenRenders = m_BodyEffectObjs[i].GetComponentsInChildren<Renderer>();
                    foreach (Renderer childrd in childrenRenders)
                    {
                        childrd.gameObject.layer = m_BodyEffectObjs[i].layer;
                    }
                    m_BodyEffectObjs[i].transform.parent = m_BodyEffectPos[i];
                    m_BodyEffectObjs[i].transform.localPosition = Vector3.zero;
                    m_BodyEffectObjs[i].transform.localScale = Vector3.one;
                    m_BodyEffectObjs[i].transform.localRotation = Quaternion.identity;
                }
            }
            else if (npart == 1)
            {
                for (int i = 0; i < m_ShoeEffectPos.Length; i++)
                {
                    m_ShoeEffectObjs[i] = ObjectPool.poolHandle.CreateObject(pfab, Vector3.zero, Quaternion.identity);
                    m_ShoeEffectObjs[i].SetActive(true);
                    m_ShoeEffectObjs[i].layer = m_ShoeEffectPos[i].gameObject.layer;
                    Renderer[] childrenRenders = m_ShoeEffectObjs[i].GetComponentsInChildren<Renderer>();
                    foreach (Renderer childrd in childrenRenders)
                    {
                        childrd.gameObject.layer = m_ShoeEffectObjs[i].layer;
                    }
                    m_ShoeEffectObjs[i].transform.parent = m_ShoeEffectPos[i];
                    m_ShoeEffectObjs[i].transform.localPosition = Vector3.zero;
                    m_ShoeEffectObjs[i].transform.localScale = Vector3.one;
                    m_ShoeEffectObjs[i].transform.localRotation = Quaternion.identity;
                }
            }
            else
            {
                // No ground effect is made when the object has no "Blob" child.
                var bga = this.transform.FindChild("Blob");
                if (bga != null)
                {
                    GameObject fsEffect = ObjectPool.poolHandle.CreateObject(pfab, Vector3.zero, Quaternion.identity);
                    if (fsEffect != null)
                    {
                        fsEffect.SetActive(true);
                        fsEffect.layer = this.gameObject.layer;
                        Renderer[] childrenRenders = fsEffect.GetComponentsInChildren<Renderer>();
                        foreach (Renderer childrd in childrenRenders)
                        {
                            childrd.gameObject.layer = fsEffect.layer;
                        }
                        // ClearFashionEffect finds and removes the effect by this name.
                        fsEffect.name = "BlobAdd";
                        fsEffect.transform.parent = bga;
                        fsEffect.transform.localPosition = Vector3.zero;
                        fsEffect.transform.localScale = Vector3.one;
                        fsEffect.transform.localRotation = Quaternion.identity;
                    }
                }
            }
        }
        else
        {
            Debug.Log("EquipEffectGen null " + eid);
        }
        yield return null;
    }

    #endregion
}
