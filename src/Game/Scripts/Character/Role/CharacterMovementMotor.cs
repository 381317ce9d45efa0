/*
 * Moves a CharacterController-driven character along movementDirection at walkingSpeed and turns
 * it toward facingDirection. In a networked game it also lets the local master send its position,
 * facing and movement to the server. Callers set directions through SetMoveDir, SetFaceDir and
 * ClearSpeed, and Update applies them each frame before calling NetSendInfo. Remote copies are fed
 * through NetGetInfo and SetMoveDircetion, which share realpos and m_v3 as scratch positions.
 * Height is never sent: while moving, it is forced to the value given by SetNetPosY.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 角色移动类
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class CharacterMovementMotor : MonoBehaviour {

    public float walkingSpeed = 5f;
    

    public float m_speedSmoothing = 10f;

    [HideInInspector]
    public Vector3 facingDirection;    

    [HideInInspector]
    public Vector3 movementDirection;

    [HideInInspector]
    public bool m_bTurnFaceImm;

    [HideInInspector]
    public float m_SpeedBackup;
    

    /// <summary>
    /// Earliest time for the next throttled send; NetSendInfo moves it 0.2 s ahead after each send.
    /// </summary>
    private float m_nextMoveTime;

    private bool m_NetGame;
    
    private Transform m_localTrans;
    private Vector3 m_NetPos = Vector3.zero;

    private CharacterController m_controller;

    private bool m_master;

    /// <summary>
    /// Six floats laid out as position x and z, facing x and z, then movement x and z. The array
    /// also serves as the last sent snapshot that CheckSameInt compares against.
    /// </summary>
    private float[] m_MoveData;

    private Vector3 m_v3;

    private Vector3 realpos;
    
    Dictionary<byte, object> m_operationParameters;

    private bool m_bSendImmd = false;

    public bool m_bSkillTurnFace
    {
        get;
        set;
    }

    private float m_fLastUpdateTime = -1f;
    public Vector3 pos = Vector3.zero;
    public Quaternion rot=Quaternion.identity;

    private Vector3 m_movement= Vector3.zero;

    private PlayerController m_plc;

    private bool m_bHolded = false;
    /// <summary>
    /// Set only after the controller has really moved once; until then NetSendInfo sends nothing.
    /// </summary>
    private bool m_alreadyMoved = false;

    //用于增加nvmachine效果
    float mNvDelay = 0.0f;

    public void Start()
    {
        m_SpeedBackup = walkingSpeed;
        // get a reference to the controller (CharacterController)
        m_controller = GetComponent(typeof(CharacterController)) as CharacterController;
        m_localTrans = transform;
        facingDirection = gameObject.transform.forward;
        m_MoveData = new float[6];
        m_nextMoveTime = 0f;

        // Networked when multiplayer is on or a public zone controller exists. The master flag
        // comes from RoleData, which must be present on the object.
        m_NetGame =  Game.Instance.IsMultiPlayer || PublicZoneController.Instance != null;

        RoleData rd = GetComponent(typeof(RoleData)) as RoleData;
        m_master = rd.IsMaster;

        // Seed the y of every scratch vector with the start height, since later writes fill only x
        // and z.
        float fy = m_localTrans.position.y;

        m_NetPos.y = fy;
        m_v3.y = fy;
        realpos.y = fy;
        pos.y = fy;

        m_plc = gameObject.GetComponent<PlayerController>();

        CreateRaiseEvent();
        m_alreadyMoved = false;
    }

    private void CreateRaiseEvent()
    {
        if (!m_NetGame)
            return;
        if (!m_master)
            return;
        // Built once. The Hashtable holds the m_MoveData array itself, so later writes into that
        // array are what gets sent.
        if (m_operationParameters == null)
        {
            Hashtable param = new Hashtable();
            param[(byte)46] = m_MoveData;
            m_operationParameters = new Dictionary<byte, object>();         
            m_operationParameters.Add((byte)244, (byte)3);
            m_operationParameters.Add((byte)0x04, param);
        }
    }

    void Update()
    {
        UpdateMove();

        if (NvEffect.Instance.NvMachine)
        {
            mNvDelay += Time.deltaTime;
            if (mNvDelay > 0.3f)
            {
                if (movementDirection != Vector3.zero)
                {
                    int nId = 414;
                    MAP_TYPE mt = (MAP_TYPE)Hero.MyHero.GetGameMapType();

                    if (mt == MAP_TYPE.MAP_PUBLIC || mt == MAP_TYPE.MAP_GUIDE)
                    {
                        nId = 414;
                    }
                    AssetHolder.Instance.AddEffectOnObject_NVIDIA(gameObject, nId, Vector3.zero, 0.7f);
                }

                mNvDelay = 0.0f;
            }
        }

        // Capture the immediate-turn flag before clearing it, so NetSendInfo in this same frame
        // skips the 0.2 s throttle.
        m_bSendImmd = m_bTurnFaceImm;
        if (m_bTurnFaceImm)
        {
            m_localTrans.rotation = Quaternion.LookRotation(facingDirection);
            m_bTurnFaceImm = false;
        }
        else
        {
            if (facingDirection != Vector3.zero)
            {
                if (m_localTrans.forward != facingDirection)
                {
                    Quaternion rotation = Quaternion.LookRotation(facingDirection);
                    // Each frame closes about half of the remaining angle, so a 90 degree gap
                    // becomes roughly 45, then 22.5.
                    m_localTrans.rotation = Quaternion.Lerp(m_localTrans.rotation, rotation, 0.5f);
                }
            }
        }
        NetSendInfo();
    }

    private void UpdateMove()
    {
        if (movementDirection != Vector3.zero)
        {
            // Distance this frame is direction times speed times frame time; a unit direction at
            // speed 5 with 0.02 s gives 0.1 units.
            m_movement = movementDirection * walkingSpeed;
            m_movement *= Time.deltaTime;
            // While held, or with the controller disabled, the character does not move, but the
            // rotation below still follows movementDirection.
            if (!m_bHolded && m_controller.enabled)
            {
                m_controller.Move(m_movement);

                m_alreadyMoved = true;
            }
			
            m_localTrans.rotation = Quaternion.LookRotation(movementDirection);


            // Put y back to the SetNetPosY value after the move, so the controller's move leaves
            // height unchanged.
            if (m_NetPos.y != m_localTrans.position.y)
            {
                m_v3 = m_localTrans.position;
                m_v3.y = m_NetPos.y;
                m_localTrans.position  = m_v3;
            }
        }
    }
    
    public void NetSendInfo()
    {
        if (!m_NetGame)
            return;

        if (!m_master)
            return;

        if (!m_alreadyMoved)
        {
            return;
        }

        // Skip sending when every value is within the 0.01 step tested by CheckSameInt.
        if (CheckSameInt(m_MoveData, m_localTrans.position, facingDirection, movementDirection))
            return;

        // Limited to one send per 0.2 s unless an immediate turn was requested this frame.
        if (!m_bSendImmd)
        {
            if (Time.time <= m_nextMoveTime)
            {
                return;
            }
        }

        m_nextMoveTime = Time.time + 0.2f;
        m_MoveData[0] = m_localTrans.position.x;
        m_MoveData[1] = m_localTrans.position.z;
        m_MoveData[2] = facingDirection.x;
        m_MoveData[3] = facingDirection.z;
        m_MoveData[4] = movementDirection.x;
        m_MoveData[5] = movementDirection.z;

        Hashtable param = (Hashtable)m_operationParameters[(byte)0x04];
        if (param != null)
        {
            param[(byte)46] = m_MoveData;
        }
        Game.Instance.SendToServer(177, m_operationParameters,true);
    }

    private bool CheckSameFloat(float[] MoveData, Vector3 vPos, Vector3 vFace, Vector3 vDir)
    {
        if (MoveData[0] != vPos.x)
            return false;
        if (MoveData[1] != vPos.z)
            return false;
        if (MoveData[2] != vFace.x)
            return false;
        if (MoveData[3] != vFace.z)
            return false;
        if (MoveData[4] != vDir.x)
            return false;
        if (MoveData[5] != vDir.z)
            return false;
        return true;
    }

    /// <summary>
    /// Values count as equal when their difference times 100 truncates to zero, i.e. under 0.01
    /// either way. For example, 10.004 against 10.0 gives 0.4, which casts to 0, so it counts as
    /// unchanged.
    /// </summary>
    private bool CheckSameInt(float[] MoveData, Vector3 vPos, Vector3 vFace, Vector3 vDir)
    {
        if ((int)((MoveData[0] - vPos.x) * 100) != 0)
            return false;
        if ((int)((MoveData[1] - vPos.z) * 100) != 0)
            return false;
        if ((int)((MoveData[2] - vFace.x) * 100) != 0)
            return false;
        if ((int)((MoveData[3] - vFace.z) * 100) != 0)
            return false;
        if ((int)((MoveData[4] - vDir.x) * 100) != 0)
            return false;
        if ((int)((MoveData[5] - vDir.z) * 100 )!= 0)
            return false;
        return true;
    }

    public void NetGetInfo(float[] dt)
    {
        if (m_localTrans == null)
            return;

        m_v3.x = dt[0];
        m_v3.z = dt[1];
        realpos = m_v3;
        // Snap only when the local position is more than 3 units off; smaller gaps are left for
        // the received movement direction to close.
        if (Vector3.Distance(realpos, m_localTrans.position) > 3)
        {
            m_localTrans.position = realpos;
        }
        facingDirection.x = dt[2];
        facingDirection.z = dt[3];
        movementDirection.x = dt[4];
        movementDirection.z = dt[5];
        if ((movementDirection.x != 0f) || (movementDirection.z != 0f))
        {
            if (m_plc)
            {
                m_plc.NetGetMovePos();
            }
        }
    }

    /// <summary>
    /// 设置仅作用于本机的位置
    /// </summary>
    /// <param name="x"></param>
    /// <param name="z"></param>
    public void SetPositionWithoutNet(float x, float z)
    {
        if (m_localTrans == null)
            return;

        m_v3.x = x;
        m_v3.z = z;
        realpos = m_v3;
        if (Vector3.Distance(realpos, m_localTrans.position) > 3)
        {
            m_localTrans.position = realpos;
        }
    }
    /// <summary>
    /// 修改移动方向
    /// </summary>
    /// <param name="fm"></param>
    public void SetMoveDircetion(float[] fm)
    {
        float e = Time.time - m_fLastUpdateTime; 

        m_v3.x = fm[0];
        m_v3.z = fm[1];

        // Within 0.2 s of the previous call, pos is extrapolated one step past the new point:
        // previous x 2 and new x 3 give pos.x 4. After a longer gap, or on the first call since
        // m_fLastUpdateTime starts at -1, pos takes the received point directly.
        if (e > 0.2f)
        {
            pos.x = fm[0];
            pos.z = fm[1];
        }
        else
        {
            pos = m_v3 + m_v3 - realpos;
        }

        // Only the y and w components of rot are written; x and z keep their earlier values.
        rot.y = fm[2];
        rot.w = fm[3];
        
        realpos = m_v3;
        m_fLastUpdateTime = Time.time;
    }

    public void SetNetPosY(float fy)
    {
        m_NetPos.y = fy;
    }
    

    /// <summary>
    /// 清空移动方向
    /// </summary>
    public void ClearSpeed()
    {
        movementDirection = Vector3.zero;
    }

    /// <summary>
    /// 设置移动方向
    /// </summary>
    /// <param name="vec3"></param>
    public void SetMoveDir(Vector3 vec3)
    {
        movementDirection = vec3;
    }

    /// <summary>
    /// 设置移动朝向
    /// </summary>
    /// <param name="dirFace"></param>
    public void SetFaceDir(Vector3 dirFace, bool bTurnImm = false)
    {
        // With bTurnImm true, the next Update snaps the rotation and sends at once.
        facingDirection = dirFace;
        m_bTurnFaceImm = bTurnImm;
    }

    /// <summary>
    /// While true, UpdateMove skips the controller move.
    /// </summary>
    public void Holded(bool bhold)
    {
        m_bHolded = bhold;
    }
}
