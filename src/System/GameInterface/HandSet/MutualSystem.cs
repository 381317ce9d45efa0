/*
 * Keeps the player's enemy and shield lists and exchanges them with the server through operation
 * 166, where parameter 0 holds a MutualParam sub-code. The send methods build request
 * dictionaries, and OnORReceiver handles the replies by adding one entry or rebuilding a whole
 * list. Each change refreshes GameUIFriend. Deletions change the local list before the request
 * goes out, while additions appear only when the reply arrives. The class is reached through a
 * lazily created static instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
public class MutualSystem : IEvent
{
    public struct MutualInfo
    {
        public string name;
        public byte calss;
        public int level;
    };

    /// <summary>
    /// Sub-codes travel as a byte in parameter 0 and are numbered 0 to 5 in declaration order, so
    /// reordering the members changes the values sent to the server.
    /// </summary>
    public enum MutualParam : byte
    { 
      getEnemyList = 0,
      getShieldList,
      addEnemy,
      addShield,
      deleteEnemy,
      deleteShield,
    };


    private bool m_init = false;
    public List<cFriendInfo> m_EnemyList = new List<cFriendInfo>();
    public List<cFriendInfo> m_shieldList = new List<cFriendInfo>();
    private static MutualSystem m_instance=null;
    public override void Init()
    {
        if (!m_init)
        {                    
            m_init = true;
        }
    }
    public static MutualSystem instance
    {
        get
        {
            if (null == m_instance)
                m_instance = new MutualSystem();
            return m_instance;
        }
    }
    void addToEnemy(cFriendInfo _friend)
    {
        m_EnemyList.Add(_friend);
        // The whole list is passed by ref so the friend UI shows every enemy entry, and only then
        // is it redrawn.
        GameUIFriend.Instance.addToDisplay(ref m_EnemyList);
        GameUIFriend.Instance.RefreshList();
    }

    void addToShield(cFriendInfo _friend)
    {
        // List.Contains decides whether the entry is already an enemy, and such entries are left
        // out of the shield list.
        if (!m_EnemyList.Contains(_friend))
        {
            m_shieldList.Add(_friend);
            GameUIFriend.Instance.addToDisplay(ref m_shieldList);
            GameUIFriend.Instance.RefreshList();
        }
    }

    /// <summary>
    /// A linear scan that needs an exact, case-sensitive name match.
    /// </summary>
    public bool isEnemy(string name)
    {
        foreach (cFriendInfo _Friend in m_EnemyList)
        {
            if (name == _Friend.m_Name)
            {
                return true;
            }
        }
        return false;
    }

    public bool isShield(string name)
    {
        foreach (cFriendInfo _Friend in m_shieldList)
        {
            if (name == _Friend.m_Name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the local enemy list is checked; a name already in it shows the formatted FRDMSGEXIT
    /// message and no request is sent.
    /// </summary>
    public void sendAddEnemy(string name)
    {
        foreach (cFriendInfo _Friend in m_EnemyList)
        {

            if (_Friend.m_Name == name)
            {
                string mText =String.Format(GameConfig.GetString("FRDMSGEXIT"), name);
                GameUIMessageBox.DoMessageOKBox(mText, null );
                return;
            }
        }
        Dictionary<byte, object> sendData = new Dictionary<byte, object>();
        // Parameter 0 is the sub-code (2, which is MutualParam.addEnemy) and parameter 1 is the
        // target name; the list changes only when OnORReceiver gets the reply.
        sendData.Add((byte)0, (byte)2);
        sendData.Add((byte)1, (object)name);
        Game.Instance.SendToServer(166, sendData,true);
        Debug.Log("send enemy 222");
    }
    public void sendAddShield(string name)
    {
        foreach (cFriendInfo _Friend in m_shieldList)
        {

            if (_Friend.m_Name == name)
            {
                string mText = String.Format(GameConfig.GetString("FRDMSGEXIT"), name);
                GameUIMessageBox.DoMessageOKBox(mText, null);
                return;
            }
        }

       Dictionary<byte, object> sendData = new Dictionary<byte, object>();
        sendData.Add((byte)0, (byte)MutualSystem.MutualParam.addShield);
        sendData.Add((byte)1, (object)name);
        Game.Instance.SendToServer(166, sendData, true);
        Debug.Log("send enemy 222");
    }

    /// <summary>
    /// No name is sent; the reply replaces m_EnemyList wholesale in OnORReceiver.
    /// </summary>
    public void sendGetEnemyList()
    {
        Dictionary<byte,object> data = new Dictionary<byte,object>();
        data.Add((byte)0, (byte)MutualSystem.MutualParam.getEnemyList);
        Game.Instance.SendToServer(166, data, true);
        Debug.Log("send enemy 222");
    }
    public void sendGetShieldList()
    {
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        data.Add((byte)0, (byte)MutualSystem.MutualParam.getShieldList);
        Game.Instance.SendToServer(166, data, true);
        Debug.Log("send shield 222");
    }

    public void sendDeleteShield(string name)
    {
        // The index moves on only when nothing was removed, so every entry with that name goes,
        // adjacent duplicates included; for example, deleting B from [A,B,B] checks index 1 twice
        // and leaves [A].
        for(int i =0; i< m_shieldList.Count; )
        {
            if(name ==m_shieldList[i].m_Name)
            {
                m_shieldList.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
        // The list and the UI change before the request is sent, without waiting for the server's
        // answer.
        GameUIFriend.Instance.RefreshList();
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        data.Add((byte)0, (byte)MutualSystem.MutualParam.deleteShield);
        data.Add((byte)1, (object)name);
        Game.Instance.SendToServer(166, data, true);
        Debug.Log("send delete shield!");
    }

    public void sendDeleteEnemy(string name)
    {
        // This removes every matching entry in the same way as sendDeleteShield.
        for (int i = 0; i < m_EnemyList.Count; )
        {
            if (name == m_EnemyList[i].m_Name)
            {
                m_EnemyList.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
        GameUIFriend.Instance.RefreshList();
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        data.Add((byte)0, (byte)MutualSystem.MutualParam.deleteEnemy);
        data.Add((byte)1, (object)name);
        Game.Instance.SendToServer(166, data, true);
        Debug.Log("send delete Enemy!");
    }

    public override void OnORReceiver(OperationResponse receiver)
    {
        // Replies to any other operation are ignored; parameter 0 of the reply selects the branch.
        if (166 != receiver.OperationCode)
            return;        
        Dictionary<byte, object> recData = receiver.Parameters;
        // The single-add branches fill this one object, while the list branches make a new object
        // for each record.
        cFriendInfo _mutual=new cFriendInfo();
        switch ((MutualParam)(byte)recData[(byte)0])
        {
            case MutualParam.addShield:
                // Return code 0 is treated as the target being offline, so a chat line and a
                // message box are shown and nothing is added.
                if (receiver.ReturnCode == 0)
                {
                    GameUIHUDChatBox.Instance.ShowAA("this player is  not on-line!", 8,string.Empty ,string.Empty,0);
                    string name = recData[(byte)1].ToString();
                    string message = name + " is not on-line";
                    GameUIMessageBox.DoMessageOKBox(message, null);
                }
                else
                {
                    _mutual.m_Name = recData[(byte)1].ToString();
                    // The class arrives boxed as an int and is unboxed, then narrowed to a byte;
                    // the literal key 2 converts implicitly to the dictionary's byte key.
                    _mutual.m_Class = (byte)(int)recData[2];
                    _mutual.m_Level = (int)recData[(byte)3];
                    addToShield(_mutual);
                }
                Debug.Log("add shield successful");
                break;
            case MutualParam.addEnemy:
                if (receiver.ReturnCode == 0)
                {
                    GameUIHUDChatBox.Instance.ShowAA("this player is  not on-line!", 8, string.Empty, string.Empty, 0);
                    string name = recData[(byte)1].ToString();
                    string message = name+" is not on-line";
                    GameUIMessageBox.DoMessageOKBox(message, null );
                    Debug.Log(name);
                }
                else
                {
                    _mutual.m_Name = recData[(byte)1].ToString();

                    int reec = (int)recData[(byte)2];
                    _mutual.m_Class = (byte)reec;


                    int rec = (int)recData[(byte)3];
                    _mutual.m_Level = rec;
                    addToEnemy(_mutual);
                }
                Debug.Log("receive successful!");
                break;
            case MutualParam.getEnemyList:
                // The reply replaces the whole list, and records arrive flattened under
                // consecutive byte keys as name, class and level, so keys 0 to 2 form the first
                // entry and keys 3 to 5 the second.
                m_EnemyList.Clear();
                Hashtable hashData = (Hashtable)receiver[(byte)1];

                // The loop steps 3 keys per entry; with 6 keys it reads at i=0 and i=3.
                for (byte i = 0; i < hashData.Count; i += 3)
                {
                    _mutual = new cFriendInfo();
                    _mutual.m_Name = hashData[i].ToString();


                    // i+1 is an int, so it is cast back to byte, because Hashtable compares boxed
                    // keys by type and a boxed int 1 does not equal a boxed byte 1.
                    int reec = (int)hashData[(byte)(i + 1)];
                    _mutual.m_Class = (byte)reec;


                    int rec = (int)hashData[(byte)(i + 2)];
                    _mutual.m_Level = rec;
                    // Every record refreshes the friend UI again through addToEnemy.
                    addToEnemy(_mutual);
                }
                Debug.Log("receive enemy list" + hashData.Count);
                break;
            case MutualParam.getShieldList:
                m_shieldList.Clear();
                Hashtable hashDataShield = (Hashtable)receiver[(byte)1];
                // The layout is the same name, class and level triple, read with post-increments
                // so i advances by 3 per entry; i stays a byte, so each lookup uses a byte key.
                for (byte i = 0; i < hashDataShield.Count; )
                {
                    _mutual = new cFriendInfo();

                    _mutual.m_Name = hashDataShield[i++].ToString();
                    _mutual.m_Class = (byte)(int)hashDataShield[i++];
                    _mutual.m_Level = (int)hashDataShield[i++] ;
                    // addToShield drops any record whose entry is already in the enemy list.
                    addToShield(_mutual);
                }
                break;
        }
    }

}
