/*
 * A floating item-name label kept under GameLogicController's transform and rotated each frame to
 * the main camera's local rotation. ShowItemName sets its text and quality colour.
 */
using UnityEngine;

public class DropItemPanel : MonoBehaviour
{
    public UILabel m_uilabel;

    private Transform m_mainTrans;

    private Transform m_cameraTrans;	

    void Awake()
    {     
		if(GameLogicController.Instance != null)
		{
        	transform.parent = GameLogicController.Instance.transform;
		}
    }
    void Start()
    {
        // The transforms are cached once here; Update relies on Start having run with a main
        // camera present.
        if (m_mainTrans == null)
        {
            m_mainTrans = transform;
            m_cameraTrans = Camera.main.transform;
         }
    }
	
    void Update()
    {	
        m_mainTrans.rotation = m_cameraTrans.localRotation;
    }

    public void ShowItemName(int nQuality, string strItemName)
    {
        m_uilabel.text = strItemName;
        m_uilabel.color = Tools.GetColorByQuality(nQuality);
    }
}
