/*
 * A one-shot unlockable switch identified by m_Id. OnUnlock marks it unlocked and, in multiplayer,
 * sends a scene-trigger custom action carrying m_Id to the server. DoUnlock is the path
 * NetTriggerManager.ActiveTrigger uses, and it forwards a "DoUnlock" message to m_MsgReceive. Both
 * methods check m_bUnlock first, so after OnUnlock has run on this object a later DoUnlock does
 * not forward the message.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class NetTrigger : MonoBehaviour
{
    [HideInInspector]
    public bool m_bUnlock;
    public int m_Id;
    public GameObject m_MsgReceive;

    bool m_NetGame;

    // Use this for initialization
    void Start()
    {
        // The mode is read once at Start; later changes to IsMultiPlayer are not seen.
        m_NetGame = Game.Instance.IsMultiPlayer;
    }

    public void OnUnlock()
    {
        if (m_bUnlock)
            return;

        m_bUnlock = true;

        if (m_NetGame)
        {
            // The opcode slot holds the event type, and the Act slot holds a Hashtable that maps
            // E_Act_Trigger.ID to this trigger's id.
            Dictionary<byte, object> pars = new Dictionary<byte, object>();
            pars.Add((byte)OperationCode.OpCode, E_EV_TYPE.EV_SCENE_TRIGGER);

            Hashtable data = new Hashtable();
            data.Add((byte)E_Act_Trigger.ID, (int)m_Id);

            pars.Add((byte)ParameterCode.Act, data);

            Game.Instance.SendToServer((byte)E_EV_TYPE.OP_CUSTOM_ACT, pars, true);
        }
    }


    public void DoUnlock()
    {
        if (!m_bUnlock)
        {
            m_bUnlock = true;

            if (m_MsgReceive)
            {
                // SendMessage runs a DoUnlock method on the receiver's components, such as
                // PotController.DoUnlock or Stopper.DoUnlock.
                m_MsgReceive.SendMessage("DoUnlock");
            }
        }
    }
}
