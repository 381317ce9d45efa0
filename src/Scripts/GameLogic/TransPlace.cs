/*
 * Teleports the player to m_DestPos behind a camera fade. On entry by the player (in multiplayer,
 * only the master), it starts a fade with CameraFadeInOk as the callback, freezes input and
 * movement, and can flag a VisibleController to stay visible. CameraFadeInOk moves the player,
 * re-centres the camera, starts the fade back with CameraFadeOutOk, and updates the radar map and
 * camera limits. CameraFadeOutOk returns the camera to follow mode and re-enables input. m_Player
 * carries the entering player from the trigger to the callback.
 */
using UnityEngine;

public class TransPlace : MonoBehaviour
{
    public Transform m_DestPos;
    public bool m_LeaveKeepVis;
    public VisibleController m_VisibleCtrl;
    public GameObject m_CameraLimit;
    public GameObject m_RadarMap;
    public bool m_OpenRadarMap;

    CameraController m_ccl;
    Transform m_Player;

    //translocate and reset CameraLimit to new value
    public bool m_NewCameraLimit = false;
    public Vector2 m_CameraLimitX;
    public Vector2 m_CameraLimitZ;
    CameraLimit m_cmLmt;

    // Use this for initialization
    void Start()
    {
        // The camera controller is looked up once. The enter path starts the fade only when it
        // exists, and both fade callbacks use m_ccl without a null check.
        Camera cam = Camera.main;
        if (cam)
        {
            m_ccl = cam.GetComponent<CameraController>();
        }

        if (m_CameraLimit)
        {
            m_cmLmt = m_CameraLimit.GetComponent<CameraLimit>();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            bool IsSolo = true;
            if( Game.Instance.IsMultiPlayer )
            {
                RoleData rd = other.gameObject.GetComponent<RoleData>();
                if (rd != null && rd.IsMaster)
                {
                    IsSolo = true;
                }
                else
                {
                    IsSolo = false;
                }

            }

            if (IsSolo)
            {
                if (m_ccl)
                {
                    // The string names the method on this object that runs after the fade, and it
                    // continues the teleport.
                    m_ccl.SetFade(true, gameObject, "CameraFadeInOk");
                }

                m_Player = other.gameObject.transform;

                // This static flag disables player input everywhere until CameraFadeOutOk sets it
                // back.
                PlayerInput.ms_active = false;
                CharacterMovementMotor motor = m_Player.gameObject.GetComponent<CharacterMovementMotor>();
                if (motor)
                {
                    // Zeroing the movement direction stops the player from continuing to walk
                    // during the fade.
                    motor.movementDirection = Vector3.zero;
                }

                // The flag makes the VisibleController skip its next exit, so the area left by
                // teleporting stays shown.
                if (m_LeaveKeepVis && m_VisibleCtrl != null)
                {
                    m_VisibleCtrl.m_KeepVisible = true;
                }
            }
        }
    }

    public void CameraFadeInOk()
    {
        if (m_Player)
        {
            PlayerController pc = m_Player.gameObject.GetComponent<PlayerController>();
            if (pc)
            {
                pc.PlayStand();
            }

            // The position is set directly, and SetNetPosY then passes the new height to the
            // motor.
            m_Player.position = m_DestPos.position;

            CharacterMovementMotor motor = m_Player.gameObject.GetComponent<CharacterMovementMotor>();
            if (motor)
            {
                motor.SetNetPosY(m_DestPos.position.y);
            }
        }

        m_ccl.ResetPosToFollow();
        m_ccl.SetFade(false, gameObject, "CameraFadeOutOk");

        if (m_RadarMap != null)
        {
            // Both branches put the HUD into the main state; only whether the radar object is
            // active differs.
            if (m_OpenRadarMap)
            {
                m_RadarMap.SetActive(true);
                GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
            }
            else
            {
                m_RadarMap.SetActive(false);
                GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
            }
        }
        if (m_NewCameraLimit && m_cmLmt)
        {
            // The X pair gives left and right, and the Z pair gives bottom and top. For example,
            // m_CameraLimitX (-10, 30) sets cameraLeft to -10 and cameraRight to 30.
            m_cmLmt.cameraLeft = m_CameraLimitX.x;
            m_cmLmt.cameraRight = m_CameraLimitX.y;
            m_cmLmt.cameraButtom = m_CameraLimitZ.x;
            m_cmLmt.cameraTop = m_CameraLimitZ.y;
        }
    }

    public void CameraFadeOutOk()
    {
        m_ccl.SetType(CameraCtrlType.Camera_Follow);

        PlayerInput.ms_active = true;
    }
}
