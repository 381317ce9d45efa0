/*
 * Each frame, spins this object about its local up axis at m_RotateSpeed degrees per second. It
 * also scrolls hg's main texture vertically by Time.time times scrollSpeed, so hg must be set
 * unless m_nouv is true.
 */
using UnityEngine;



public class RotationMove : MonoBehaviour
{
    public GameObject hg = null;

    public float scrollSpeed = 0.5F;

    public bool m_norot = false;

    public bool m_nouv = false;

    public int m_RotateSpeed = 100;


    void Start()
    {
    }

    void Update()
    {
        if (!m_norot)
           transform.Rotate(Vector3.up * Time.deltaTime * m_RotateSpeed);

        if (!m_nouv)
        {
            float offset = Time.time * scrollSpeed;
           hg.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
        }


    }
}
