/*
 * A breakable pot that reacts to unlock messages and spawns a break effect. DoUnlock, reached
 * through SendMessage from a NetTrigger, kills the assigned Health. OnBlowup, when m_EffectId is
 * positive, starts a coroutine that asks AssetHolder to prepare the effect, polls every 0.2 s
 * until the prefab is ready, spawns it at the pot's position and rotation, and hides the pot.
 * m_Pots is a static list shared by every instance.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class PotController : MonoBehaviour
{
    public Health m_Health;
    public int m_EffectId;


    public static List<PotController> m_Pots = new List<PotController>();

    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);
        Destroy(this);

        m_Pots.Add(this);
    }

    void OnDestroy()
    {
        m_Pots.Remove(this);
    }

    public void OnBlowup()
    {
        if (m_EffectId > 0)
        {
            StartCoroutine(LoadEndEffect());
        }
    }

    public void DoUnlock()
    {
        if (m_Health)
        {
            m_Health.Die(true, false);
        }
    }

    IEnumerator LoadEndEffect()
    {
        AssetHolder.Instance.PrepareESAsset(m_EffectId);
        // The loop has no time limit and keeps polling until GetESPre returns the prefab.
        while (AssetHolder.Instance.GetESPre(m_EffectId) == null)
        {
            yield return new WaitForSeconds(0.2f);
        }

        GameObject eft = AssetHolder.Instance.GetESPre(m_EffectId);
        if (eft != null)
        {
            Instantiate(eft, transform.position, transform.rotation);

            gameObject.SetActive(false);
        }

        yield return null;
    }
}
