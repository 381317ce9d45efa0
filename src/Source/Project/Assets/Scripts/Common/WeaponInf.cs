/*
 * Holds a weapon's hit effect id and bullet id, overriding both from the WpEffectDB entry for
 * m_EffectConfigId, and attaches that entry's bundle effect under m_BundleEffectPos. Awake reads
 * the entry and Start applies the effect; SetEffectConfigId repeats both steps when the id
 * changes. ApplyHoldEffect returns any previous effect to the pool and starts LoadHoldEffect, and
 * a sequence counter lets only the newest load attach its result.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class SimpleEffectInfo
{
    public int m_nId;
    public GameObject m_Effect;
}

public class WeaponInf : MonoBehaviour
{
    public int m_ShoujiEffectID = 0;

	public int m_BulletId = 0;//武器射出来的子弹

    public int m_EffectConfigId = 0;
    public WpEffect_Info m_EffectInfo;

    public Transform m_BundleEffectPos;//特效绑定
    GameObject m_BundleEffect;
    int m_HoldEffectLoadSeq = 0;

	void Awake()
	{
        if (m_EffectConfigId > 0)
        {
            m_EffectInfo = GameConfig.Instance.WpEffectDB.GetDataByID(m_EffectConfigId);
            if (m_EffectInfo != null)
            {
                m_ShoujiEffectID = m_EffectInfo.m_ShoujiId;
                m_BulletId = m_EffectInfo.m_BulletId;
            }
        }
    }

	void Start()
	{
        ApplyHoldEffect();
    }

    //====================================特殊效果====================
    
    public void SetEffectConfigId(int nId)
    {
        if (nId != m_EffectConfigId)
        {
            m_EffectConfigId = nId;
            if (m_EffectConfigId > 0)
            {
                m_EffectInfo = GameConfig.Instance.WpEffectDB.GetDataByID(m_EffectConfigId);
                if (m_EffectInfo != null)
                {
                    m_ShoujiEffectID = m_EffectInfo.m_ShoujiId;
                    m_BulletId = m_EffectInfo.m_BulletId;
                }
            }
            else
            {
                // Clearing the entry leaves m_ShoujiEffectID and m_BulletId at their last values,
                // which also happens when the id is missing from WpEffectDB.
                m_EffectInfo = null;
            }
            ApplyHoldEffect();
        }
    }
    public void ApplyHoldEffect()
    {
        // Bumping the counter first invalidates any load still running: if two calls start loads 1
        // and 2, load 1 sees 2 when it finishes and quits.
        m_HoldEffectLoadSeq++;
        if (m_BundleEffect != null)
        {
            ObjectPool.poolHandle.DestroyObject(m_BundleEffect);
        }
        m_BundleEffect = null;
        // bundle 特殊效果
        if (m_EffectInfo == null || m_EffectInfo.m_BundleEffect == null || m_EffectInfo.m_BundleEffect == string.Empty)
        {
            return;
        }

        // 初始化特殊效果
        AssetHolder.Instance.PrepareWpEffect(m_EffectInfo.m_BundleEffect);
        StartCoroutine(LoadHoldEffect(m_EffectInfo.m_BundleEffect));
    }

    public IEnumerator LoadHoldEffect(string nn)
    {
        int nSeq = m_HoldEffectLoadSeq;
        short nError = 0;
        while (!AssetHolder.Instance.HasWpEffectPre(nn))
        {
            nError++;
            // 等待超时则放弃加载
            if (nError > 180)
            {
                yield break;
            }
            yield return new WaitForFixedUpdate();
        }
        if (nSeq != m_HoldEffectLoadSeq)
        {
            yield break;
        }
        GameObject pre = AssetHolder.Instance.GetWpEffectPre(nn);
        if (pre != null)
        {
			m_BundleEffect = (GameObject)GameObject.Instantiate(pre, m_BundleEffectPos.position, m_BundleEffectPos.rotation);
            if (m_BundleEffect != null)
            {
                m_BundleEffect.SetActive(true);
                m_BundleEffect.transform.parent = m_BundleEffectPos;// blink need
                // The effect root and each child with a Renderer take the weapon's layer.
                m_BundleEffect.layer = gameObject.layer;
                Renderer[] childrenRenders = m_BundleEffect.GetComponentsInChildren<Renderer>();
                foreach (Renderer childrd in childrenRenders)
                {
                    childrd.gameObject.layer = m_BundleEffect.layer;
                }
            }
        }
        yield return null;
    }
}
