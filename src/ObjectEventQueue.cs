/*
 * Shared singleton queue that stores ObjectEvent items in arrival order through EnObjectEvent.
 */
using System.Collections;
using System.Collections.Generic;

public class ObjectEventQueue
{
	public ObjectEventQueue()
	{
	}

    public static readonly ObjectEventQueue Instance = new ObjectEventQueue();
    private Queue<ObjectEvent> m_DataQueue = new Queue<ObjectEvent>();

    // 插入一个事件
    public void EnObjectEvent(ObjectEvent oe)
    {
        m_DataQueue.Enqueue(oe);
    }
}
