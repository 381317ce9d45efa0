/*
 * Keeps a name label facing the camera by copying the main camera's local rotation each frame, and
 * sets the label's text, height and color. SetName decides whether the per-frame update keeps
 * running: a short delayed DoAct leaves the component enabled only for dynamic labels.
 */
using UnityEngine;

public class ShowName : MonoBehaviour 
{
	public UILabel m_uilabel;
	private Transform m_mainTrans;
	private Transform m_cameraTrans;

    private bool m_bDynamic;

    public ShowName()
    {
    
    }

    private static Vector3 vecLow = new Vector3(0, 1.5f, -1.5f);
    private static Vector3 vecHigh = new Vector3(0, 3.3f, -3.3f);

    void Awake()
    {
        if (GameLogicController.Instance != null)
        {
            // Reparents the label under the game logic controller when one exists.
            transform.parent = GameLogicController.Instance.transform;
        }
    }
	// Use this for initialization
	void Start () 
	{
		m_mainTrans = transform;
		m_cameraTrans = Camera.main.transform;
        // Camera.main must exist at Start, or reading its transform throws.
        m_mainTrans.rotation = m_cameraTrans.localRotation;
	}
	
	// Update is called once per frame
	void Update ()
	{
        m_mainTrans.rotation = m_cameraTrans.localRotation;
	}

    public void SetName(string strName, bool bDynamic)
	{
		m_uilabel.text = strName;

        m_uilabel.color = Color.white;

        m_bDynamic = bDynamic;
        if (bDynamic) // 是否动态。动态即更新镜头角度
        {
            enabled = bDynamic;
        }
        // After 0.1 s DoAct sets enabled to m_bDynamic, so a static label keeps turning until then
        // and then freezes in its last rotation.
        Invoke("DoAct", 0.1f);
	}

    public void SetIsLow(bool isLow)
    {
        if (isLow)
        {
            m_uilabel.transform.localPosition = vecLow;
        }
        else
        {
            m_uilabel.transform.localPosition = vecHigh;
        }
    }
    public void DoAct()
    {
        enabled = m_bDynamic;
    }

	public void SetColor(Color color)
	{
		m_uilabel.color = color;
	}

    public void SetColorByQuality(int nQuality)
    {
        // Quality 0 shows white without calling Tools.
        SetColor(nQuality == 0? Color.white: Tools.GetColorByQuality(nQuality));
    }
}
