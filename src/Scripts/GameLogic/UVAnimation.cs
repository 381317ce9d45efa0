/*
 * Plays a sprite-sheet animation on the renderer's main texture and turns the object toward the
 * main camera. The texture is scaled to one cell of an m_Col by m_Row grid. Every m_Speed seconds
 * the offset moves to the next cell, wrapping after m_Col*m_Row frames. Every frame the rotation
 * is set to face opposite the camera's forward direction.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
{
    public int m_Col;
    public int m_Row;
    public float m_Speed = 0.1f;

    Vector2 m_Offset;
    Vector2 m_Tiling;
    
    int m_CurCount;
    int m_MaxCount;

    float m_CalTime;

    Vector3 v3;

    Camera m_CameraToLook;

    // Use this for initialization
    void Start()
    {
        // m_Col and m_Row must be positive; a zero column count would divide by zero in Update.
        m_Tiling.x = 1.0f / m_Col;
        m_Tiling.y = 1.0f / m_Row;

        //gameObject 是挂载脚本物体 
        gameObject.renderer.material.SetTextureScale("_MainTex", m_Tiling);

        m_CurCount = 0;
        m_MaxCount = m_Col * m_Row;

        m_Offset.x = 0;
        m_Offset.y = 0;

        m_CameraToLook = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= m_CalTime)
        {
            // Cells are walked row by row. Example: with 4 columns and 2 rows, count 5 gives x =
            // 1*0.25 = 0.25 and y = 1*0.5 = 0.5.
            m_Offset.x = (m_CurCount % m_Col) * m_Tiling.x;
            m_Offset.y = (m_CurCount / m_Col) * m_Tiling.y;

            ++m_CurCount;
            if (m_CurCount >= m_MaxCount)
            {
                m_CurCount = 0;
            }

            gameObject.renderer.material.SetTextureOffset("_MainTex", m_Offset);

            // m_Speed is the number of seconds between frames, so a larger value plays the
            // animation more slowly.
            m_CalTime = Time.time + m_Speed;
        }

        // The camera captured at Start is used every frame. LookRotation of its reversed forward
        // makes this object's forward point back toward the view.
        v3 = m_CameraToLook.transform.forward;
        v3 = -v3;
        transform.rotation = Quaternion.LookRotation(v3);
    }
}
