/*
 * Sets up and switches between the minimap and big-map cameras. Start runs as a coroutine: it
 * disables both cameras and attaches UIViewport components, plus a Radar on the big-map camera.
 * After two seconds it re-enables the cameras, with viewport corners taken from GameUIMiniMap and
 * GameUIMapRadar. Instance is set only while the component is enabled. ShowBigMap and ShowMiniMap
 * swap which map object is active and resize the radar icons to match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RadarMap : MonoBehaviour
{
    public GameObject m_BigMap;
    public GameObject m_MiniMap;

    public Camera m_UiCamera;
    public Camera m_bigmapCamera;

    private UIViewport m_viewport;
    private UIViewport m_bigViewport;


    private static RadarMap mInstance;
    public static RadarMap Instance
    {
        get { return mInstance; }
    }

    IEnumerator Start()
    {
        // Without m_UiCamera no camera or viewport is set up.
        if (m_UiCamera)
        {
            // The big-map camera is always taken from m_BigMap, replacing any value set in the
            // inspector.
            m_bigmapCamera = m_BigMap.GetComponent(typeof(Camera)) as Camera;
            m_UiCamera.enabled = false;
            m_UiCamera.transform.transform.localPosition = new Vector3(0, 0, 0);
            m_viewport = m_UiCamera.gameObject.AddComponent(typeof(UIViewport)) as UIViewport;
            m_bigmapCamera.enabled = false;
            m_bigmapCamera.gameObject.AddComponent(typeof(Radar));
            m_bigViewport = m_bigmapCamera.gameObject.AddComponent(typeof(UIViewport)) as UIViewport;
            m_bigViewport.mCam = m_bigmapCamera;

            // GameUIMiniMap.Instance and GameUIMapRadar.Instance are read only after this wait, so
            // both must exist by then.
            yield return new WaitForSeconds(2);
            m_UiCamera.enabled = true;
            m_viewport.sourceCamera = UICamera.mainCamera;
            m_viewport.topLeft = GameUIMiniMap.Instance.m_mapRadarTopLeftPos;
            m_viewport.bottomRight = GameUIMiniMap.Instance.m_mapRadarBottomRightPos;
            m_viewport.LateUpdateEX();
            m_bigmapCamera.enabled = true;
            m_bigViewport.sourceCamera = UICamera.mainCamera;
            m_bigViewport.topLeft = GameUIMapRadar.Instance.m_mapRadarTopLeftPos;
            m_bigViewport.bottomRight = GameUIMapRadar.Instance.m_mapRadarBottomRightPos;
            m_bigViewport.LateUpdateEX();




        }
    }

    /// <summary>
    /// Instance is null while this component is disabled.
    /// </summary>
    private void OnDisable()
    {
        mInstance = null;
    }

    private void OnEnable()
    {
        mInstance = this;
    }
    private void OnDestroy()
    {
        mInstance = null;
    }

    //显示大地图
    public void ShowBigMap()
    {
        // RadarObject.Instance must exist before either map is shown.
        RadarObject.Instance.ResetRadarIconSize(true);
        m_BigMap.SetActive(true);
        m_MiniMap.SetActive(false);

    }
    //显示小地图
    public void ShowMiniMap()
    {
        RadarObject.Instance.ResetRadarIconSize(false);
        m_BigMap.SetActive(false);
        m_MiniMap.SetActive(true);
    }
    public void HideAllMap()
    {
        m_BigMap.SetActive(false);
        m_MiniMap.SetActive(false);
    }


}
