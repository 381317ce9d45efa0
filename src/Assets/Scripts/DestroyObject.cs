/*
 * On signal, hands m_ObjectToDestroy to ObjectPool.poolHandle, or this object itself when that
 * field is unset.
 */
using UnityEngine;

// 收到信号(死亡/消失结束)时回收物体
public class DestroyObject : MonoBehaviour
{
    public GameObject m_ObjectToDestroy;

    public void OnSignal()
    {
        GameObject obj = m_ObjectToDestroy != null ? m_ObjectToDestroy : gameObject;
        ObjectPool.poolHandle.DestroyObject(obj);
    }
}
