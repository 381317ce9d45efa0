/*
 * Runs a pooled particle-like effect. Start turns every child of m_effectListRoot into a
 * SoulEffectItem. Update launches an idle item every m_effectInterval seconds and moves all active
 * items. Each item travels in x linearly from a random start to a random end over
 * m_effectDuration, with y taken from GetCalculateY using a random center point.
 */
using UnityEngine;

public class UICamSoulLearn : MonoBehaviour {

    public GameObject m_effectListRoot;
    public Transform m_initPos;
    public Vector3   m_initPosOffset;
    public Transform m_centerPos;
    public Vector3   m_centerPosOffset;
    public Transform m_endPos;
    public Vector3   m_endPosOffset;

    public float     m_effectInterval;
    public float     m_effectDuration;
    public float     m_effectDelay;
    
    /// <summary>
    /// The pool size is fixed in Start at the child count of m_effectListRoot, and children added
    /// later are never used.
    /// </summary>
    SoulEffectItem[] m_effectObjs;

    /// <summary>
    /// Sums three quadratic terms in x, each weighted by one y value. For (0,0), (1,-1), (2,0) at x
    /// = 1, only t2 is non-zero: -1*(1-0)*(1-2)/((2-0)*(2-1)) = 0.5. If two x values are equal, a
    /// denominator is zero and float division gives Infinity or NaN.
    /// </summary>
    public static float GetCalculateY(float x, float x1, float y1, float x2, float y2, float x3, float y3)
    {
        float t1 = y1 * (x - x2) * (x - x3) / ((x2 - x1) * (x2 - x3));
        float t2 = y2 * (x - x1) * (x - x3) / ((x3 - x1) * (x3 - x2));
        float t3 = y3 * (x - x1) * (x - x2) / ((x1 - x2) * (x1 - x3));
        return t1 + t2 + t3;
    }

    void Start()
    {
        m_effectObjs = new SoulEffectItem[m_effectListRoot.transform.childCount];

        for (int i = 0; i < m_effectObjs.Length; i++)
        {
            m_effectObjs[i] = new SoulEffectItem();
            m_effectObjs[i].trans = m_effectListRoot.transform.GetChild(i);
        }
    }
    public void StartEffect()
    {
    }

    public void StopEffect()
    {
    }
    
    public Vector3 GetInitPos()
    {
        // x and y are jittered within plus or minus the offset while z is kept. A position x of
        // 100 with offset 20 gives an x between 80 and 120.
        return new Vector3(m_initPos.localPosition.x + Random.Range(m_initPosOffset.x * -1f, m_initPosOffset.x), 
            m_initPos.localPosition.y + Random.Range(m_initPosOffset.y * -1f, m_initPosOffset.y),
            m_initPos.localPosition.z);
    }
    public Vector3 GetCenterPos()
    {
       return new Vector3(m_centerPos.localPosition.x + Random.Range(m_centerPosOffset.x * -1f, m_centerPosOffset.x),
            m_centerPos.localPosition.y + Random.Range(m_centerPosOffset.y * -1f, m_centerPosOffset.y),
            m_centerPos.localPosition.z);
    }
    public Vector3 GetEndPos()
    {
        return new Vector3(m_endPos.localPosition.x + Random.Range(m_endPosOffset.x * -1f, m_endPosOffset.x),
             m_endPos.localPosition.y + Random.Range(m_endPosOffset.y * -1f, m_endPosOffset.y),
             m_endPos.localPosition.z);
    }   
    float timeDelta = 0;
    void Update()
    {
        this.timeDelta += Time.deltaTime;

        // At most one item is launched per frame, and the remainder carries over. With an interval
        // of 0.5 and 0.6 seconds accumulated, one item starts and 0.1 is kept. The time is used up
        // even when no item is free.
        if (this.timeDelta > m_effectInterval)
        {
            this.timeDelta = this.timeDelta - m_effectInterval;

            SoulEffectItem uSoulEffectItem = this.GetSoulEffect();
            if (uSoulEffectItem != null)
            {
                // Init takes the end position before the center, matching the order used here.
                uSoulEffectItem.Init(this.GetInitPos(), this.GetEndPos(), this.GetCenterPos(), m_effectDuration, Time.time);
            }
        }

        for (int i = 0; i < m_effectObjs.Length; i++)
        {
            m_effectObjs[i].Update(Time.time);
        }
    }

    /// <summary>
    /// Returns the first idle item in pool order, or null when all are running.
    /// </summary>
    private SoulEffectItem GetSoulEffect()
    {
        for (int i = 0; i < m_effectObjs.Length; i++)
        {
            if (m_effectObjs[i].IsEnd)
            {
                return m_effectObjs[i];
            }
        }
        return null;
    }

    public class SoulEffectItem
    {
        public bool IsEnd = true;

        public Vector3 nInitPos;
        public Vector3 nEndPos;
        public Vector3 nCenterPos;

        public float fStartTime;
        public float fTargetTime;

        public Transform trans;

        public void Init(Vector3 initPos, Vector3 endPos, Vector3 centerPos, float targetTime, float curTime)
        {
            fStartTime = curTime;
            fTargetTime = targetTime;
            IsEnd = false;

            nInitPos = initPos;
            nEndPos = endPos;
            nCenterPos = centerPos;

            trans.localPosition = initPos;
            trans.gameObject.SetActive(true);
        }

        public void Update(float curTime)
        {
            if (IsEnd)
            {
                return;
            }

            float deltaTime = curTime - fStartTime;
            // result is the fraction of the duration elapsed. At 1 or more the item is hidden and
            // marked idle again for GetSoulEffect.
            float result = deltaTime / fTargetTime;

            if (result >= 1)
            {
                IsEnd = true;

                trans.gameObject.SetActive(false);
            }
            else
            {                
                float tmpSrcPosXOffset = nEndPos.x - nInitPos.x;

                float tmpPosXOffset = tmpSrcPosXOffset * result;
				float tmpPosYOffset;
			
                float tmpPosX = tmpPosXOffset + nInitPos.x;

				// The center y is negated before use, and z is always forced to 0 below.
				tmpPosYOffset = UICamSoulLearn.GetCalculateY(tmpPosX, 
                    nInitPos.x, nInitPos.y, nCenterPos.x, nCenterPos.y * -1, nEndPos.x, nEndPos.y);

                trans.localPosition = new Vector3(tmpPosX, tmpPosYOffset, 0);
            }            
        }
    }
}
