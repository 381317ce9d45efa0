/*
 * Eagerly created singleton that holds resource folder paths and a string-keyed cache of Unity
 * objects. The constructor clears IsOk and builds every path by appending a fixed subfolder to
 * ResourcePath.GetPath(). The paths therefore use whatever platform root exists when the static
 * instance is first created. AddDontDestroyObject stores objects and GetDontDestroyObject fetches
 * them; AssetLoader uses the fetch to find materials by asset ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 贴图常驻内存单例
/// </summary>
public class DontDeotroyInstance
{
    /// <summary>
    /// The static initializer runs the constructor the first time the type is used, which also
    /// makes ResourcePath build its root if it has not done so yet.
    /// </summary>
    public static DontDeotroyInstance m_Instance = new DontDeotroyInstance();
    public DontDeotroyInstance()
    {
        IsOk = false;
        InitPath();
    }



    /// <summary>
    /// Entries are never removed here, so every cached object stays referenced for the life of the
    /// instance.
    /// </summary>
    private Dictionary<string, Object> m_DontDestroy = new Dictionary<string, Object>();
    /// <summary>
    /// The constructor sets this to false; nothing in this class sets it to true.
    /// </summary>
    public bool IsOk
    {
        get;
        set;
    }
    private string m_BulletPath;
    public string GetBulletPath { get { return m_BulletPath; } }

    private string m_MtlPath;
    public string GetMtlPath { get { return m_MtlPath; } }

    private string m_WpEffectPath;
    public string GetWpEffectPath { get { return m_WpEffectPath; } }

    private string m_EsPath;
    public string GetEsPath { get { return m_EsPath; } }

    private string m_WingFold;
    public string GetWingPath { get { return m_WingFold; } }

    private string m_BfFold;
    public string GetBfPath { get { return m_BfFold; } }

    private string m_WeaponPath;
    public string GetWeaponPath { get { return m_WeaponPath; } }

    private string m_DropPath;
    public string GetDropPath { get { return m_DropPath; } }

    private string m_SoundPath;
    public string GetSoundPath { get { return m_SoundPath; } }

    private string m_MonsterPath;
    public string GetMonsterPath { get { return m_MonsterPath; } }

    private string m_RolePath;
    public string GetRolePath { get { return m_RolePath; } }

    private string m_NPCPath;
    public string GetNPCPath { get { return m_NPCPath; } }

    private string m_MPPath;
    public string GetMPPath { get { return m_MPPath; } }
	
	private string m_SpritePath;
	public string GetSpPath { get { return m_SpritePath; } }

    private string m_HolyPath;
    public string GetHolyPath { get { return m_HolyPath; } }

    // 初始化资源路径
    public void InitPath()
    {
        m_BulletPath = ResourcePath.GetPath() + "Bullet/";
        m_MtlPath = ResourcePath.GetPath() + "Materials/";
        m_WpEffectPath = ResourcePath.GetPath() + "wpe/";
        m_EsPath = ResourcePath.GetPath() + "ES/";
        m_WingFold = ResourcePath.GetPath() + "Wings/";
        m_BfFold = ResourcePath.GetPath() + "BF/";
        m_WeaponPath = ResourcePath.GetPath() + "WP/";
        m_DropPath = ResourcePath.GetPath() + "DP/";
        m_SoundPath = ResourcePath.GetPath() + "SU/";
        m_MonsterPath = ResourcePath.GetPath() + "EN/";
        m_RolePath = ResourcePath.GetPath() + "RO/";
        m_NPCPath = ResourcePath.GetPath() + "NPC/";
        m_MPPath = ResourcePath.GetPath() + "MP/";
		m_SpritePath = ResourcePath.GetPath()+"SP/";
        m_HolyPath = ResourcePath.GetPath() + "Holy/";
    }

    public Object GetDontDestroyObject(string strKey)
    {
        Object goj = null;
        if (m_DontDestroy.TryGetValue(strKey, out goj))
        {
            return goj;
        }
        // A missing key gives null rather than throwing, so callers must check for null.
        return null;
    }

    public void AddDontDestroyObject(string strKey, Object goj)
    {
        // The first add wins: a duplicate key is ignored and the object already stored is kept,
        // instead of Add throwing.
        if (!m_DontDestroy.ContainsKey(strKey))
        {
            m_DontDestroy.Add(strKey, goj);
        }
    }
}
