/*
 * Pairs a GameObject with a float time value; it has no behavior.
 */
using UnityEngine;

public  class ObjectAndTime
{
    public GameObject m_Obj;
    public float m_Time;
}
