/*
 * Scrolls the _LightMap texture offset on every material of m_Render by m_XSpeed and m_YSpeed each
 * frame. Each axis goes back to 0 once it passes 1, and the speed is per frame rather than per
 * second.
 */
using UnityEngine;

public class EffectForShadeLightmap : MonoBehaviour {
    public Renderer m_Render;
    Vector2 m_v2 = Vector2.zero;
    public float m_XSpeed = 0.002f;
    public float m_YSpeed = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        m_v2.x += m_XSpeed;
        if (m_v2.x > 1.0f)
        {
            m_v2.x = 0f;
        }

        m_v2.y += m_YSpeed;
        if (m_v2.y > 1.0f)
        {
            m_v2.y = 0.0f;
        }

        Material[] mats = m_Render.materials;
        foreach (Material m in mats)
        {
            m.SetTextureOffset("_LightMap", m_v2);
        }
	}
}
