/*
 * Fades a set of walls out while the player stands in this trigger and fades them back when the
 * player leaves. Entering switches every wall material to a transparent shader and starts a
 * fade-out. Update then lowers alpha to 0 and deactivates the walls. Leaving reactivates the walls
 * and raises alpha to 0.7, after which the opaque shader is restored. The trigger handlers and
 * Update share the alpha m_tmpa and the flags m_Fading and m_FadeInOut, which together act as one
 * small state machine.
 */
using UnityEngine;

public class HideWall : MonoBehaviour
{

    public GameObject[] m_WallsToHide;

    public float m_Speed = 1.0f;

    /// <summary>
    /// True while a fade is running; Update does nothing else while it is false.
    /// </summary>
    private bool m_Fading = false;

    /// <summary>
    /// True means fading out toward alpha 0, and false means fading in toward the 0.7 cap.
    /// </summary>
    private bool m_FadeInOut = true;

    /// <summary>
    /// Starts at 1.0 in Start, so the first fade-out begins fully opaque. Each later fade continues
    /// from wherever the previous one stopped, so reversing mid-fade causes no jump.
    /// </summary>
    private float m_tmpa;

    private int i, j;

    private Color m_tmpColor;

    private Shader shader1;

    private Shader shader2;

    void Start()
    {
        m_tmpa = 1.0f;
        shader1 = Shader.Find("Diffuse");
        shader2 = Shader.Find("Transparent/Diffuse");
    }

    void Update()
    {
        if (m_Fading)
        {
            if (m_FadeInOut)
            {
                // At m_Speed 1 a full fade-out from 1.0 takes about one second, and a fade-in from
                // 0 to 0.7 takes about 0.7 seconds.
                m_tmpa -= Time.deltaTime * m_Speed;
                if (m_tmpa < 0.0f)
                {
                    m_tmpa = 0.0f;
                }
            }
            else
            {
                m_tmpa += Time.deltaTime * m_Speed;
                if (m_tmpa > 0.7f)
                {
                    m_tmpa = 0.7f;
                }
            }


            for (i = 0; i < m_WallsToHide.Length; i++)
            {
                for (j = 0; j < m_WallsToHide[i].renderer.sharedMaterials.Length; j++)
                {
                    // The color is read from the shared material but written to the renderer's
                    // per-object material instances, so the shared asset keeps its original color.
                    m_tmpColor = m_WallsToHide[i].renderer.sharedMaterials[j].color;
                    m_tmpColor.a = m_tmpa;
                    m_WallsToHide[i].renderer.materials[j].color = m_tmpColor;
                }
            }
            if (m_FadeInOut)
            {
                // Once alpha reaches 0, the walls are switched off entirely instead of being drawn
                // invisible.
                if (m_tmpa <= 0.0f)
                {
                    m_Fading = false;
                    for (i = 0; i < m_WallsToHide.Length; i++)
                    {
                        m_WallsToHide[i].SetActive(false);
                    }
                }
            }
            else
            {
                // At the 0.7 cap the opaque Diffuse shader is put back, ending the transparent
                // pass.
                if (m_tmpa >= 0.7f)
                {
                    m_Fading = false;
                    for (i = 0; i < m_WallsToHide.Length; i++)
                    {
                        for (j = 0; j < m_WallsToHide[i].renderer.sharedMaterials.Length; j++)
                        {
                            m_WallsToHide[i].renderer.materials[j].shader = shader1;
                        }
                    }
                }
            }
        }

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            bool bCheck = true;
            // In multiplayer, only a collider whose RoleData reports IsMaster starts a fade; other
            // players' characters are ignored.
            if (Game.Instance.IsMultiPlayer)
            {
                RoleData isMasterCheck = other.gameObject.GetComponent<RoleData>();

                if (isMasterCheck != null && isMasterCheck.IsMaster)
                {
                    bCheck = true;
                }
                else
                {
                    bCheck = false;
                }
            }

            if (bCheck)
            {
                m_FadeInOut = true;
                m_Fading = true;
                for (i = 0; i < m_WallsToHide.Length; i++)
                {
                    for (j = 0; j < m_WallsToHide[i].renderer.sharedMaterials.Length; j++)
                    {
                        // The transparent shader is set before the fade begins so that the alpha
                        // changes made in Update are visible.
                        m_WallsToHide[i].renderer.materials[j].shader = shader2;
                    }
                }
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            bool bCheck = true;
            if (Game.Instance.IsMultiPlayer)
            {
                RoleData isMasterCheck = other.gameObject.GetComponent<RoleData>();

                if (isMasterCheck != null && isMasterCheck.IsMaster)
                {
                    bCheck = true;
                }
                else
                {
                    bCheck = false;
                }
            }

            if (bCheck)
            {
                m_FadeInOut = false;
                m_Fading = true;
                for (int i = 0; i < m_WallsToHide.Length; i++)
                {
                    // The walls are reactivated before fading in, because the fade-out may have
                    // deactivated them.
                    m_WallsToHide[i].SetActive(true);
                }
            }
        }
    }
}
