/*
 * Keeps a list of IEvent handlers and fans incoming Photon event data and operation responses out
 * to them through two multicast delegates. Handlers must be listed through IncreaseEventClass
 * before regiterEDReceiver or regiterORReciver runs, since those copy the current list into the
 * delegate.
 */
using ExitGames.Client.Photon;
using System.Collections.Generic;
public class MessageDelegate
{
    public delegate void EDReciver(EventData ed);
    EDReciver udprFunc;

    public delegate void ORReciver(OperationResponse or);
    ORReciver tcprFunc;

    List<IEvent> m_increaseClass = new List<IEvent>();

    private static MessageDelegate m_instance = null;
    public static MessageDelegate Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new MessageDelegate();
            return m_instance;
        }

    }

    public void InitORRegiter()
    {
        IEvent.Instance.regiterEventClass();
        regiterORReciver();
    }

    public void InitEDRegiter()
    {
        IEvent.Instance.regiterEventClass();
        regiterEDReceiver();
    }

    public void IncreaseEventClass(IEvent _class)
    {
        if (!m_increaseClass.Contains(_class))
            m_increaseClass.Add(_class);
    }
    /// <summary>
    /// Each call appends every listed handler again, so calling InitEDRegiter twice delivers each
    /// event twice.
    /// </summary>
    public void regiterEDReceiver()
    {
        foreach (IEvent claItem in m_increaseClass)
            udprFunc += new EDReciver(claItem.OnEDReceiver);
    }

    public void regiterORReciver()
    {
        foreach (IEvent claItem in m_increaseClass)
            tcprFunc += new ORReciver(claItem.OnORReceiver);
    }

    /// <summary>
    /// With no handler wired, incoming data is dropped.
    /// </summary>
    public void useEDReceiver(EventData ed)
    {
        if (udprFunc != null)
            udprFunc(ed);
    }

    public void useORReceiver(OperationResponse or)
    {
        if (tcprFunc != null)
            tcprFunc(or);
    }

}
