/*
 * IEvent is a base for message handlers, with empty virtual hooks for init, event data and
 * operation responses. Its singleton's regiterEventClass adds MutualSystem.instance to
 * MessageDelegate's handler list. IEventMager is a separate singleton with its own list, whose
 * initTCP calls Init on each handler in the order added.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class IEvent
{
    private static IEvent m_instance = null;
    public void regiterEventClass()
    {
        regiterEventTarget(MutualSystem.instance);
    }
    public static IEvent Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new IEvent();
            return m_instance;
        }
    }

    public virtual void Init()
    {

    }
    public virtual void OnEDReceiver(EventData receiver)
    {

    }
    public virtual void OnORReceiver(OperationResponse receiver)
    {

    }

    void regiterEventTarget(IEvent obj)
    {
        MessageDelegate.Instance.IncreaseEventClass(obj);
    }


}


public class IEventMager
{

    private static IEventMager m_instance = null;
    public static IEventMager instance
    {
        get {
            if (m_instance == null)
                m_instance = new IEventMager();
            return m_instance;
        }
    }

    List<IEvent> _claList = new List<IEvent>();
    
    public void initTCP()
    {
        foreach (IEvent iEvent in _claList)
        {
            iEvent.Init();
        }
    }
    public void InitUDP()
    {
    }
    /// <summary>
    /// Adds without a duplicate check, so a handler registered twice is initialized twice.
    /// </summary>
    public void registerTCPUser(IEvent _class)
    {
        _claList.Add(_class);
    }



}
