/*
 * Groups scene objects under numeric region IDs and lets RegionController switch a region on or
 * off, enabling or disabling its objects one at a time through coroutines.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// /物体在某些区域开启
/// </summary>
[System.Serializable]
public class RegionObject
{
    public int m_nRegionID;
    public GameObject[] m_objData;
    /// <summary>
    /// Records whether the region was last opened; open and close skip regions already in the
    /// requested state.
    /// </summary>
    public bool m_bActive;

}

public class RegionController : MonoBehaviour {

    public RegionObject[] m_RegionData;
    // Use this for initialization
    void Start ()
    {
    }

    /// <summary>
    /// 打开、关闭出生点
    /// </summary>
    /// <param name="nOpenID">打开ID</param>
    /// <param name="nCloseID">关闭ID</param>
    public void ActiveRegion(int nOpenID, int nCloseID)
    {
        // Equal IDs do nothing, and an ID of zero or less skips that side, so (2, 0) opens region
        // 2 without closing any region.
        if (nOpenID == nCloseID)
            return;

        if (nOpenID > 0)
        {
            // Opening and closing run as separate coroutines, so both proceed at the same time.
            StartCoroutine(OpenRegion(nOpenID));
        }

        if (nCloseID > 0)
        {
            StartCoroutine(CloseRegion(nCloseID));
        }

    }

    private IEnumerator OpenRegion(int nOpenID)
    {
        foreach (RegionObject mrd in m_RegionData)
        {
            // Every entry with a matching ID is processed, not only the first.
            if(mrd.m_nRegionID == nOpenID && !mrd.m_bActive)
            {
                foreach (GameObject gobj in mrd.m_objData)
                {
                    if(gobj != null)
                    {
                        gobj.SetActive(true);
                        // Each non-null object waits 0.1 s before the next, so three objects take
                        // about 0.3 s, and the flag is set only after the last one.
                        yield return new WaitForSeconds(0.1f);
                    }
                }
         
                mrd.m_bActive = true;
            }
        }
        yield return null;
    }

    private IEnumerator CloseRegion(int nCloseID)
    {
        foreach (RegionObject mrd in m_RegionData)
        {
            if (mrd.m_nRegionID == nCloseID && mrd.m_bActive)
            {
                foreach (GameObject gobj in mrd.m_objData)
                {
                    if (gobj != null)
                    {
                        gobj.SetActive(false);
                        yield return new WaitForSeconds(0.1f);
                    }
                }

                mrd.m_bActive = false;
            }
        }
        yield return null;
    }
}
