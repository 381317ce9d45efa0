/*
 * Turns one particle child on and off as this object's renderer enters or leaves a camera's view.
 * Start picks a legacy ParticleEmitter if there is one, otherwise a ParticleSystem, and activates
 * it. If neither exists, m_child stays null and every callback does nothing.
 */
using UnityEngine;

public class ParticleVisible : MonoBehaviour
{
    GameObject m_child;

    // Use this for initialization
	void Start ()
    {
        // GetComponentInChildren also searches this object itself, not just its children.
        ParticleEmitter pe = gameObject.GetComponentInChildren<ParticleEmitter>();
        if (pe)
        {
            m_child = pe.gameObject;
        }
        else
        {
            ParticleSystem pls = gameObject.GetComponentInChildren<ParticleSystem>();
            if (pls)
            {
                m_child = pls.gameObject;
            }
        }

        if (m_child)
        {
            m_child.SetActive(true);
        }
    }

    void OnBecameVisible()
    {
        if (m_child)
        {
            m_child.SetActive(true);
        }
    }

    void OnBecameInvisible()
    {
        if (m_child)
        {
            m_child.SetActive(false);
        }
    }
}
