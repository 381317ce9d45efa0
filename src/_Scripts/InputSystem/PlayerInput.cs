/*
 * Turns device input into player commands each frame. A virtual joystick, or the
 * Horizontal/Vertical axes when a "hid-keyboard" joystick is connected, gives a camera-relative
 * move direction for m_PlayerCtrl. Touchpad taps, gamepad buttons and F11/F12 drive presses,
 * GameUIHUD skill slots and quick-use slots. CreateInputObject has to run before Update can read
 * the joystick and touchpad; without a touchpad, all tap and button handling is skipped. The
 * static flags ms_DebugNoInput and ms_active stop all polling, and the counter clickKeyS advances
 * a tutorial step on the first movement or release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerInput : MonoBehaviour 
{
	public static bool ms_loadStatus = false; // 加载状态

	public PlayerController m_PlayerCtrl;

	private bool m_State;						//	鼠标按下状态

	private Vector3 screenMovementForward;      
	private Vector3 screenMovementRight;        
	private Vector3 m_tempVect3;

	public Camera m_UICamera = null;
	Joystick m_joystickLeft;
	RightTouchpad m_touchPad;

	public static bool IsATET = false;

	private float m_DownTime;
	/// <summary>
	/// Auto-shoot repeat interval in seconds, added to m_DownTime while a press is held.
	/// </summary>
	private float m_DownInterval = 0.1f;
	
	public static bool ms_DebugNoInput = false;

	public static bool ms_active = true;
	
	private static PlayerInput _Instance;
	public static PlayerInput Instance
	{
		get { return _Instance; }
	}
	
	void Awake()
	{
		ms_loadStatus = false;
		// The last instance to run Awake becomes Instance.
		_Instance = this;
		
	}
	
	private int clickKeyS;

	/// <summary>
	/// Maps gamepad buttons to GameUIHUD skill slot indices 0 to 4; UpdateMouseInput polls every
	/// entry each frame.
	/// </summary>
	Dictionary<KeyCode, int> ATETBTN = new Dictionary<KeyCode, int>();
	public void Start () 
	{
		this.ATETBTN.Add(KeyCode.Joystick1Button1, 0);
		this.ATETBTN.Add(KeyCode.Joystick1Button3, 1);
		this.ATETBTN.Add(KeyCode.Joystick1Button4, 2);
		this.ATETBTN.Add(KeyCode.Joystick1Button6, 3);
		this.ATETBTN.Add(KeyCode.Joystick1Button7, 4);
		
		// Only the main camera's yaw is kept, and only once: yaw 90 gives forward (1,0,0) and
		// right (0,0,-1). Later camera turns do not change the mapping.
		Quaternion camRotation = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
		screenMovementForward = camRotation * Vector3.forward;
		screenMovementRight = camRotation * Vector3.right;

		if (m_UICamera == null)
		{
			GameObject ouimgo = GameObject.Find("UICamera");
			if (ouimgo)
			{
				m_UICamera = ouimgo.GetComponent<Camera>();
			}
		}

	}

	// Update is called once per frame
	void Update () 
	{
		if (ms_DebugNoInput)
		{
			return;
		}

		if (!ms_active)
		{
			return;
		}

		UpdateMouseInput();
		UpdateKeyInput();
	}
	
	public void CreateInputObject(int nRoleTyoe, GameObject joyGO, GameObject touchGO)
	{
		GameObject joyObj = ( GameObject )Instantiate(joyGO);
		m_joystickLeft = (Joystick)joyObj.GetComponent(typeof(Joystick));
		joyObj.SetActive( false );
		
		
		// The touchpad is created only when PublicZoneController.Instance is null. Otherwise
		// m_touchPad stays as it was, and if it is null UpdateMouseInput returns early. Both
		// objects start hidden and ShowInputTool shows them after 2 seconds.
		GameObject touchObj = null;
		if (PublicZoneController.Instance == null)
		{
			touchObj = ( GameObject )Instantiate(touchGO);
			m_touchPad = (RightTouchpad)touchObj.GetComponent(typeof(RightTouchpad));
			m_touchPad.setRoleType( nRoleTyoe );              
			touchObj.SetActive( false );
		}
		
		StartCoroutine( ShowInputTool( joyObj, touchObj ) );
	}

	IEnumerator ShowInputTool( GameObject joy, GameObject touch )
	{
		yield return new WaitForSeconds(2.0f);
		joy.SetActive(true);
		if (touch != null)
			touch.SetActive(true);
	}



	/// <summary>
	/// Disables only the components; their GameObjects stay active.
	/// </summary>
	public void OnDisable()
	{
		if( m_joystickLeft != null )
			m_joystickLeft.enabled = false;
		if( m_touchPad != null )
			m_touchPad.enabled = false;
	}

	/// <summary>
	/// A press sends true and a release sends false to the slot's HitSkillByATET; a null slot is
	/// ignored.
	/// </summary>
	void ATETINPUT(KeyCode input_keycode, int skill_num)
	{
		if (Input.GetKeyDown(input_keycode) && GameUIHUD.Instance.m_SkillBtns[skill_num] != null)
		{
			GameUIHUD.Instance.m_SkillBtns[skill_num].GetComponent<UIPlayerSkillSlot>().HitSkillByATET(true);
		}

		else if (Input.GetKeyUp(input_keycode) && GameUIHUD.Instance.m_SkillBtns[skill_num] != null)
		{
			GameUIHUD.Instance.m_SkillBtns[skill_num].GetComponent<UIPlayerSkillSlot>().HitSkillByATET(false);
		}
	}

	public void OnEnable()
	{
		if( m_joystickLeft != null )
			m_joystickLeft.enabled = true;
		if( m_touchPad != null )
			m_touchPad.enabled = true;
	}

	// updates the virtual input state based on mouse or multi-touch information
	private void UpdateMouseInput()
	{
		// no touchpad? bail out
		if( m_touchPad == null )
			return;
		
		// While the button is held, MouseDown is called every frame, not only on the first press.
		if(Input.GetKey(KeyCode.Joystick1Button0))
		{
			MouseDown();
		}
		
		if(Input.GetKeyDown(KeyCode.F12))
		{
			if( GameUIHUD.Instance.m_QuickDrug[0] != null )
			{
				GameUIHUD.Instance.m_QuickDrug[0].GetComponent<UISkillSlot>().ATETClick();
			}
		}
		
		if(Input.GetKeyDown(KeyCode.F11))
		{
			if( GameUIHUD.Instance.m_QuickDrug[1] != null )
			{
				GameUIHUD.Instance.m_QuickDrug[1].GetComponent<UISkillSlot>().ATETClick();
			}
		}

		foreach (KeyCode KeyCodeT in this.ATETBTN.Keys)
		{
			ATETINPUT(KeyCodeT, ATETBTN[KeyCodeT]);
		}
		
		// A new tap while not pressed starts a press, unless the UI camera's ray hits anything on
		// layer 10.
		if (m_State == false && m_touchPad.tapCount > 0)
		{
			// 点击到场景 开始计时
			if (m_UICamera)
			{
				// 判断UI有没有被点击
				Touch touch = Input.GetTouch(0);
				Ray touchRay = m_UICamera.ScreenPointToRay(touch.position);
				if (!Physics.Raycast(touchRay, Mathf.Infinity, 1<<10))
				{
					if (GameUISettings.mAutoShoot == 1)
					{
						// Arms auto-shoot: a tap at time 5.0 sets the next repeat to 5.1.
						m_DownTime = Time.time + m_DownInterval;
					}
					MouseDown();						
				}
			}
			else
			{
				if (GameUISettings.mAutoShoot == 1)
				{
					m_DownTime = Time.time + m_DownInterval;
				}
				MouseDown();					
			}
		}
		else if (m_touchPad.tapCount <= 0)
		{
			// Runs on every frame with no taps, not only on release, so MouseUp and ShowHelpFlow
			// repeat.
			MouseUp();
		}
		else
		{
			// 计时后 需要再次呼叫mouse_down
			if (m_State &&
			    GameUISettings.mAutoShoot == 1 &&
			    m_DownTime <= Time.time)
			{
				// While held with auto-shoot on, a press at 5.0 repeats at 5.1, 5.2 and so on.
				// Each frame advances m_DownTime by at most one step, so a long frame catches up
				// over several frames.
				MouseDown();
				m_DownTime += m_DownInterval;
			}
		}
	}

	// 1 获取键盘输入
	public void UpdateKeyInput()
	{
		// Recomputed each frame: true when any connected joystick is named hid-keyboard, which
		// switches movement from the virtual joystick to the input axes.
		IsATET = false;
		foreach(string name in Input.GetJoystickNames())
		{
			if(name == "hid-keyboard")
			{
				IsATET = true;
			}
		}
		if (false == IsATET)
		{
			
			if (m_joystickLeft.position.x != 0 || m_joystickLeft.position.y != 0)
			{
				// Requires m_joystickLeft from CreateInputObject. Stick (x,y) is mapped onto the
				// camera axes and normalized, so any nonzero tilt gives unit length and only
				// direction reaches the controller.
				m_tempVect3 = m_joystickLeft.position.x * screenMovementRight + m_joystickLeft.position.y * screenMovementForward;
				m_tempVect3 = m_tempVect3.normalized;
				if(Hero.MyHero.m_CurrentNPCnum != 0)
				{
					Hero.MyHero.m_CurrentNPCnum = 0;				
				}
				
				//教学流程中，用于显示控制教学流程显示提示文字（移动触发事件）
				if (UITeachingMain.instance != null && HelpFlowConfig.CurrentHelpFlowID > 0)
				{
					// clickKeyS never resets, so the tutorial advances only when it first reaches
					// 1, and only if flow 1 step 1 is current at that moment. This counter is
					// shared with ShowHelpFlow.
					clickKeyS ++;
					if(clickKeyS == 1 && HelpFlowConfig.CurrentHelpFlowID == 1
					   && HelpFlowConfig.CurrentSequenceNumber == 1)
					{
						UITeachingMain.instance.ShowHelpSubFlowNext();
					}
				}
			}
			else
			{
				m_tempVect3 = Vector3.zero;
			}			
		}
		else
		{
			// Mirrors the joystick branch, but the tutorial check here tests only that
			// UITeachingMain exists, not CurrentHelpFlowID.
			if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
			{
				m_tempVect3 = Input.GetAxis("Horizontal") * screenMovementRight + Input.GetAxis("Vertical") * screenMovementForward;
				m_tempVect3 = m_tempVect3.normalized;
				if(Hero.MyHero.m_CurrentNPCnum != 0)
				{
					Hero.MyHero.m_CurrentNPCnum = 0;				
				}
				//教学流程中，用于显示控制教学流程显示提示文字（移动触发事件）
				if (UITeachingMain.instance != null )
				{
					clickKeyS ++;
					if(clickKeyS == 1 && HelpFlowConfig.CurrentHelpFlowID == 1
					   && HelpFlowConfig.CurrentSequenceNumber == 1)
					{
						UITeachingMain.instance.ShowHelpSubFlowNext();
					}
				}
			}
			else
			{
				m_tempVect3 = Vector3.zero;
			}
			
		}
		// An idle frame passes Vector3.zero, so the controller receives a direction every frame.
		m_PlayerCtrl.SetMoveDirByInput(m_tempVect3);
	}
	
	public void MouseDown()
	{

		m_State = true;
		m_PlayerCtrl.MouseDown(-1);
	}
	
	private void MouseUp()
	{
		m_State = false;
		m_PlayerCtrl.MouseUp();

		ShowHelpFlow();
	}
	
	private void RightMouseDown()
	{
		m_PlayerCtrl.RightMouseDown();
	}
	
	private void RightMouseUp()
	{
		m_PlayerCtrl.RightMouseUp();
	}

	private void ShowHelpFlow()
	{
		//教学流程中，用于显示控制教学流程显示提示文字（移动触发事件）
		if (HelpFlowConfig.CurrentHelpFlowID > 0  && !HelpButtonClickStatus.Is_Teaching_Move)
		{
			if (UITeachingMain.instance != null) 
			{
				clickKeyS ++;
				if(clickKeyS == 1 && HelpFlowConfig.CurrentHelpFlowID == 1 
				   && HelpFlowConfig.CurrentSequenceNumber == 1)
				{
					UITeachingMain.instance.ShowHelpSubFlowNext();
					HelpButtonClickStatus.Is_Teaching_Move = true;
				}
			}
		}
	}
}
