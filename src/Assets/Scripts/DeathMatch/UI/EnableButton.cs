using UnityEngine;
/// <summary>
///  Abled button abstract
/// </summary>
public class EnableButton : MonoBehaviour {

    /// <summary>
    /// Back image of this button
    /// </summary>
    public UISprite m_BackImage;
    /// <summary>
    /// Sprite name when enable
    /// </summary>
    public string m_EnableName;
    /// <summary>
    /// Sprite name when disable
    /// </summary>
    public string m_DisableName;

    // 是否已经Enable
    private bool m_Enabed;
	
    /// <summary>
    /// 初始化
    /// </summary>
	void Start () {
	
	}
	
    /// <summary>
    /// Enables the button
    /// </summary>
	public void Enable () {
        m_Enabed = true;

	    m_BackImage.spriteName = m_EnableName;

        if (collider!= null)
        {
            collider.enabled = true;
        }
	}

    /// <summary>
    /// Disables the button
    /// </summary>
    public void Disable()
    {
        m_Enabed = false;

        m_BackImage.spriteName = m_DisableName;
        if (collider != null)
        {
            collider.enabled = false;
        }
    }

    /// <summary>
    /// if the button enable now
    /// </summary>
    /// <returns>return true if is enable</returns>
    public bool IsEnable()
    {
        return m_Enabed;
    }
}
