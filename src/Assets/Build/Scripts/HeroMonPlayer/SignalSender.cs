/*
 * A serializable list of receivers. SendSignals calls SendMessage with each receiver's method name
 * and skips empty entries. When onlyOnce is set, it fires only on the first call.
 */
using UnityEngine;

// 信号列表: 发出时让每个接收者执行对应的方法(SendMessage)
[System.Serializable]
public class SignalSender
{
    [System.Serializable]
    public class ReceiverItem
    {
        public GameObject receiver;
        public string action = "OnSignal";
    }

    public bool onlyOnce = false;
    public ReceiverItem[] receivers = new ReceiverItem[0];

    bool m_bSent = false;

    public void SendSignals(MonoBehaviour sender)
    {
        if (onlyOnce && m_bSent)
        {
            return;
        }
        // The flag is set before sending, so with onlyOnce a later call is ignored even if no
        // receiver was reached.
        m_bSent = true;
        foreach (ReceiverItem item in receivers)
        {
            if (item != null && item.receiver != null)
            {
                // DontRequireReceiver stops Unity from reporting an error when the receiver has no
                // such method.
                item.receiver.SendMessage(item.action, null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
