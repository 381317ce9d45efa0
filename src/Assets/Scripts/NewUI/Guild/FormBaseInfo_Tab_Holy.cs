/*
 * Fills the guild holy-beast tab from a GuildHolyInfo record and keeps a 3D model of the current
 * beast type under m_HolyPos. GetInfo turns a server dictionary into a GuildHolyInfo. SetValue
 * overlays the name and effect texts from GuildHolyDetailConfigDB for the record's type and level,
 * writes each assigned label and asks UpdateHolyModule for the model. The model is spawned at once
 * when AssetHolder already has the prefab; otherwise a coroutine polls for it. The buttons pass
 * the stored CurrentGuildHolyInfo on to the contribution form or to FormHoly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FormBaseInfo_Tab_Holy : MonoBehaviour {

    /// <summary>
    /// 圣兽图标;
    /// </summary>
    public UISprite holyIcon;

    /// <summary>
    /// 圣兽名字;
    /// </summary>
    public UILabel Name;

    /// <summary>
    /// 圣兽级别;
    /// </summary>
    public UILabel Grade;
    
    /// <summary>
    /// 圣兽加成效果;
    /// </summary>
    public UILabel EffectText;

    /// <summary>
    /// 下一级加成效果;
    /// </summary>
    public UILabel NextLevelEffect;

    /// <summary>
    /// 升级所需工会等级;
    /// </summary>
    public UILabel UpgradeNeedGuildLevel;

    /// <summary>
    /// 当前完成的进度;
    /// </summary>
    public UILabel CurrentCompleted;

    /// <summary>
    /// 目前工会的等级;
    /// </summary>
    public UILabel CurrentGuildLevel;

    /// <summary>
    /// 当前玩家的金币;
    /// </summary>
    public UILabel CurrentPlayerGold;

    /// <summary>
    /// 当前玩家的钻石：VIP金币;
    /// </summary>
    public UILabel CurrentPlayerDiamond;

    /// <summary>
    /// 当前玩家的道具：ID=530001;
    /// </summary>
    public UILabel CurrentPlayerProps;

    /// <summary>
    /// 消息实体;
    /// </summary>
    public GuildHolyInfo CurrentGuildHolyInfo;

    //显示当前工会圣兽;

    public GameObject m_HolyPos;
    /// <summary>
    /// Instance spawned from ObjectPool. CreateHoly hands it back to the pool before spawning the
    /// next one, so only the latest model sits under m_HolyPos.
    /// </summary>
    private GameObject m_HolyModule;
    /// <summary>
    /// Type whose model was last requested. It starts at -1, so the first UpdateHolyModule call
    /// never returns early.
    /// </summary>
    private int        m_CurType    = -1;






    private static FormBaseInfo_Tab_Holy _Instance = null;

    /// <summary>
    /// 单例对象;
    /// </summary>
    public static FormBaseInfo_Tab_Holy Instance
    {
        get { return _Instance; }
    }

    private void Awake()
    {
        // Each Awake overwrites the static reference, so Instance stays null until this component
        // has woken and then points at the latest one.
        _Instance = this;
    }

    /// <summary>
    /// 显示圣兽贡献列表界面;
    /// </summary>
    public void ShowContributionForm()
    {
        // Does the same as Contribution_Click: the contribution form receives whatever record
        // SetValue last stored.
        FormBaseInfo.Instance.Show_FormHolyContribution(CurrentGuildHolyInfo);
    }

    /// <summary>
    /// 接收到Server发来的消息;
    /// </summary>
    public void SetValue(MessageEventInfo info)
    {

    }

    /// <summary>
    /// 向UI界面填充数值;
    /// </summary>
    public void SetValue(GuildHolyInfo _GuildHolyInfo)
    {
        CurrentGuildHolyInfo = _GuildHolyInfo;
        int level = 0;
        // A Level that is not a whole number parses as 0, so the config lookup then uses level 0,
        // while the Grade label still shows the raw string.
        int.TryParse(_GuildHolyInfo.Level, out level);
        GuildHolyInfo info = GuildHolyDetailConfigDB.Instance.GetInfo(_GuildHolyInfo.HolyType, level);
        // With no config entry, the server's own Name, EffectText and NextLevelEffect are kept;
        // with one, the config texts replace them before the labels are filled.
        if( info != null)
        {
            CurrentGuildHolyInfo.Name = info.Name;
            CurrentGuildHolyInfo.EffectText = info.EffectText;
            CurrentGuildHolyInfo.NextLevelEffect = info.NextLevelEffect;
        }
        
        

        if (holyIcon != null)
        {
        }

        // The model request comes before the labels are written, and it does nothing when this
        // type is already the one shown.
        UpdateHolyModule(_GuildHolyInfo.HolyType);

        // Each label is optional; a field left unassigned in the inspector is simply skipped.
        if (Name != null)
        {
            Name.text = CurrentGuildHolyInfo.Name;
        }

        if (Grade != null)
        {
            Grade.text = _GuildHolyInfo.Level;
        }

        if (EffectText != null)
        {
            EffectText.text = CurrentGuildHolyInfo.EffectText;
        }

        if (NextLevelEffect != null)
        {
            NextLevelEffect.text = CurrentGuildHolyInfo.NextLevelEffect;
        }


        if (UpgradeNeedGuildLevel != null)
        {
            // A required guild level of "0", ignoring surrounding spaces, leaves the label empty
            // instead of showing the number.
            if (_GuildHolyInfo.UpgradeNeedGuildLevel.Trim() != "0")
            {
                UpgradeNeedGuildLevel.text = _GuildHolyInfo.UpgradeNeedGuildLevel;
            }
            else
            {
                UpgradeNeedGuildLevel.text = string.Empty;
            }
        }

        if (CurrentCompleted != null)
        {
            
            // Progress is shown against CurrencyValue, not Currency; e.g. CurrentCompleted 30 and
            // CurrencyValue 100 give "30/100".
            CurrentCompleted.text = _GuildHolyInfo.CurrentCompleted + "/" + _GuildHolyInfo.CurrencyValue;
        }

        if (CurrentGuildLevel != null)
        {
            CurrentGuildLevel.text = _GuildHolyInfo.CurrentGuildLevel;
        }



        if (CurrentPlayerGold != null)
        {
            // Gold, VIP gold and the item count come from the local hero rather than from the
            // record, so they show the hero's state at the moment SetValue runs.
            int num = Hero.MyHero.Gold;
            CurrentPlayerGold.text = num.ToString();
        }

        if (CurrentPlayerDiamond != null)
        {
            CurrentPlayerDiamond.text = string.Empty + Hero.MyHero.VipGold;
        }

        if (CurrentPlayerProps != null)
        {
            // Counts the hero's backpack items with ID 530001.
            int num = Hero.MyHero.HeroBackpack.GetItemAmount(530001);
            CurrentPlayerProps.text = string.Empty + num;
        }
    }

    /// <summary>
    /// 获取解析后的消息;
    /// </summary>
    public GuildHolyInfo GetInfo(Dictionary<int, object> dict)
    {
        GuildHolyInfo info = new GuildHolyInfo();

        // An empty dictionary yields a default GuildHolyInfo. Keys 1 to 15 each fill one field,
        // and any other key is ignored.
        if (dict.Count > 0)
        {
            foreach (KeyValuePair<int, object> kvp in dict)
            {
                if (kvp.Key == 1)
                {
                    // TryParse leaves val at 0 when the text is not a number, so a bad numeric
                    // value becomes 0 instead of throwing. The same holds for keys 2, 3, 7, 8, 9
                    // and 15.
                    int val = 0;
                    int.TryParse(kvp.Value.ToString(), out val);
                    info.ID = val;
                }
                else if (kvp.Key == 2)
                {
                    int val = 0;
                    int.TryParse(kvp.Value.ToString(), out val);
                    info.GuildID = val;
                }
                else if (kvp.Key == 3)
                {
                    int val = 0;
                    int.TryParse(kvp.Value.ToString(), out val);
                    info.HolyID = val;
                }
                else if (kvp.Key == 4)
                {
                    // This server name only lasts until SetValue finds a config entry, which
                    // overwrites it.
                    info.Name = kvp.Value.ToString();
                }
                else if (kvp.Key == 5)
                {
                    info.Level = kvp.Value.ToString();
                }
                else if (kvp.Key == 6)
                {
                    info.EffectText = kvp.Value.ToString();
                }
                else if (kvp.Key == 7)
                {
                    int val = 0;
                    int.TryParse(kvp.Value.ToString(), out val);
                    info.CurrentCompleted = val;
                }
                else if (kvp.Key == 8)
                {
                    int val = 0;
                    int.TryParse(kvp.Value.ToString(), out val);
                    // Key 8 fills Currency and key 9 fills CurrencyValue; only CurrencyValue
                    // reaches the progress label in SetValue.
                    info.Currency = val;
                }
                else if (kvp.Key == 9)
                {
                    int val = 0;
                    int.TryParse(kvp.Value.ToString(), out val);
                    info.CurrencyValue = val;
                }
                else if (kvp.Key == 10)
                {
                    info.NextLevelEffect = kvp.Value.ToString();
                }
                else if (kvp.Key == 11)
                {
                    info.UpgradeNeedGuildLevel = kvp.Value.ToString();
                }
                else if (kvp.Key == 12)
                {
                    info.CurrentGuildLevel = kvp.Value.ToString();
                }
                else if (kvp.Key == 13)
                {
                    info.CurrentPlayerGold = kvp.Value.ToString();
                }
                else if (kvp.Key == 14)
                {
                    info.CurrentPlayerDiamond = kvp.Value.ToString();
                }
                else if (kvp.Key == 15)
                {
                    int val = 0;
                    int.TryParse(kvp.Value.ToString(), out val);
                    // Key 15 carries the beast type that SetValue uses both for the config lookup
                    // and to choose the model.
                    info.HolyType = val;
                }
            }
        }

        return info;
    }
    
    /// <summary>
    /// 贡献
    /// </summary>
    public void Contribution_Click()
    {
        FormBaseInfo.Instance.Show_FormHolyContribution(CurrentGuildHolyInfo);
    }

    /// <summary>
    /// 升级圣兽;
    /// </summary>
    public void UpdateHoly_Click()
    {
        int holyType = CurrentGuildHolyInfo.HolyType;

        int level = 0;
        // The stored level string is parsed again here, so a non-numeric level reaches FormHoly as
        // 0.
        int.TryParse(CurrentGuildHolyInfo.Level, out level);

        FormHoly.Instance.Show(1, 0, holyType, level);
    }

    void SendCmd()
    {

    }





    private void UpdateHolyModule(int nType)
    {
        // Repeat calls for the same type return here, even after a LoadHoly run that gave up. That
        // type is only requested again after a different type has been shown.
        if (m_CurType == nType)
        {
            return;
        }

        m_CurType = nType;

        // There are three cases. If the asset is known and the prefab is ready, the model is
        // created now. If the asset is known but the prefab is still null, the code falls through
        // to polling. If the asset is unknown, it is prepared first and then polled.
        if (AssetHolder.Instance.HasHolyAsset(nType))
        {
            GameObject pfab = AssetHolder.Instance.GetHolyPre(nType);

            if (pfab != null)
            {
                CreateHoly(pfab);
                return;
            }
        }
        else
        {
            AssetHolder.Instance.PrepareHolyAsset(nType);
        }

        // Reached only when no prefab could be used yet; LoadHoly waits for it.
        StartCoroutine(LoadHoly(nType));
    }


    private void CreateHoly(GameObject objPre)
    {
        // The previous model goes back through the pool rather than through Unity's Destroy.
        if (m_HolyModule != null)
        {
            ObjectPool.poolHandle.DestroyObject(m_HolyModule);
        }

        m_HolyModule = ObjectPool.poolHandle.CreateObject(objPre, Vector3.zero, Quaternion.identity);
        // Assigning transform.parent keeps the world pose, so the local position and rotation are
        // reset afterwards to put the model exactly on m_HolyPos.
        m_HolyModule.transform.parent = m_HolyPos.transform;
        m_HolyModule.transform.localPosition = Vector3.zero;
        m_HolyModule.transform.localRotation = Quaternion.identity;
    }
    
    /// <summary>
    /// Polls AssetHolder once per fixed-update step. nCount is checked before it is raised, so the
    /// loop waits through at most 181 steps. At the next check (nCount 181) it stops without
    /// creating anything.
    /// </summary>
    private IEnumerator LoadHoly(int nType)
    {
        GameObject pfab = AssetHolder.Instance.GetHolyPre(nType);
        short nCount = 0;
        while (pfab == null)
        {
            if (nCount > 180)
            {
                yield break;
            }

            ++nCount;
            yield return new WaitForFixedUpdate();

            pfab = AssetHolder.Instance.GetHolyPre(nType);
        }

        CreateHoly(pfab);
        yield return null;
    }
}
