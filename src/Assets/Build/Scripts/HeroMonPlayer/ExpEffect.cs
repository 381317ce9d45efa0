/*
 * Floating combat text. SetLost fills a label with a signed number or "Miss", colours it by style
 * and starts a lifetime. Update then lifts the object each frame until the lifetime ends, then
 * returns it to the object pool. An m_EndTime of zero means idle, so a pooled instance does
 * nothing until SetLost is called again.
 */
using UnityEngine;

// 飘字: 显示数值后上浮, 到时回收
// style: 0 普通伤害, 1 闪避, 2 暴击, 3 金币, 4 主角受伤, 5 主角受暴击, 6 回血, 7 回魔
public class ExpEffect : MonoBehaviour
{
    public UILabel m_Label;
    public float m_LifeTime = 1.0f;
    public float m_Speed = 1.5f;
    public Color[] m_StyleColors = new Color[]
    {
        Color.white, Color.white, Color.yellow, Color.yellow, Color.red, Color.red, Color.green, Color.blue
    };

    float m_EndTime = 0.0f;

    public void SetLost(int nValue, int nStyle)
    {
        if (m_Label == null)
        {
            m_Label = GetComponentInChildren<UILabel>();
        }
        if (m_Label != null)
        {
            m_Label.text = GetText(nValue, nStyle);
            // A style outside the colour table keeps the label's current colour. The default table
            // covers styles 0 to 7.
            if (nStyle >= 0 && nStyle < m_StyleColors.Length)
            {
                m_Label.color = m_StyleColors[nStyle];
            }
        }
        m_EndTime = Time.time + m_LifeTime;
    }

    static string GetText(int nValue, int nStyle)
    {
        switch (nStyle)
        {
            case 1:
                return "Miss";
            case 3:
            case 6:
            case 7:
                // Only style 1 gives "Miss". Gold, heal and mana show a plus sign: style 6 with 40
                // gives "+40", while any other style gives "-40".
                return "+" + nValue;
            default:
                return "-" + nValue;
        }
    }

    void Update()
    {
        if (m_EndTime <= 0.0f)
        {
            return;
        }
        if (Time.time >= m_EndTime)
        {
            // Reset before going back to the pool, so a reused instance stays idle until SetLost
            // is called.
            m_EndTime = 0.0f;
            ObjectPool.poolHandle.DestroyObject(gameObject);
            return;
        }
        // Rises m_Speed units per second, which is about 1.5 units over the default one-second
        // life.
        transform.position += Vector3.up * m_Speed * Time.deltaTime;
    }
}
