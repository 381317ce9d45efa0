/*
 * Drives one locker-room slot, which shows a saved character, an empty slot, a locked slot or
 * nothing, depending on its index. Refresh picks the case. For a saved character, SetRoleData
 * fills the labels, asks AssetHolder to prepare the role asset and starts LoadRoleBundles. That
 * coroutine waits for the prefab, then creates or redresses the model kept in mChild under
 * mDummyPosition. mChild is destroyed on disable, clear or delete. Deleting needs two
 * confirmations before GameUICharacter.DeleteCharacter receives the stored role ID.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class LockerRoleDummy : MonoBehaviour {
	public RoleLoginData	loginData;
	public UILabel			m_lblName;
	public UILabel			m_lblLevel;
	public UILabel			m_lblCenterContent;
	private GameObject mChild = null;
	public Transform        mDummyPosition;
	public UISprite			m_highlight;
	public UIButtonEvent	m_deleteButton;
	public UISprite			m_locked;
	public int				m_nIndex;
	
	/// <summary>
	/// Asset index of the model now in mChild, so SetRoleData keeps that model when the same role
	/// type and sex come again.
	/// </summary>
	private int				oldIndex;
	private void Awake()
	{
		if (m_deleteButton != null)
		{
			// Subscribed in Awake, which runs once per component, so enabling the slot again does
			// not add the handler a second time.
			m_deleteButton.onClickHandler += new UIButtonEvent.OnClickHandler( HandleOnDelete );
		}
	}
	// Use this for initialization
	void Start () 
	{
		m_highlight.enabled = false;
	}

    private void OnDisable()
    {
        if (mChild != null)
        {
            GameObject.Destroy(mChild);
            mChild = null;
        }
    }
	
	public void HandleOnDelete() 
	{ 	
		if (loginData != null)
		{
			// The enlarged collider is restored by HandleConfirm on No, or by HandleConfirm_sure
			// after the final box.
			GameUIMessageBox.Instance.SetMsgBoxPanel_OKBtnColliderSize(54, 28);
			GameUIMessageBox.DoMessageBox( string.Format( GameConfig.GetString("DELETE_ROLE"), loginData.Name ), new GameUIMessageBox.MsgBoxResultHandler( HandleConfirm ), false );
		}
	}
	
	bool HandleConfirm( bool bYes )
	{
		if ( bYes )
		{
			if (loginData != null)
			{
				string strMsg = GameConfig.GetString("LBL_FINALCOMFIRM")+"\n";
				strMsg += string.Format( GameConfig.GetString("DELETE_ROLE"), loginData.Name ) + "\n";
				strMsg += GameConfig.GetString("LBL_CANNOTRECOVER");
				GameUIMessageBox.DoMessageBox(strMsg, new GameUIMessageBox.MsgBoxResultHandler( HandleConfirm_sure ), false);
			}
		}
		if (!bYes)
		{
			GameUIMessageBox.Instance.SetMsgBoxPanel_OKBtnColliderSizeDefault();
		}
		return false;
	}
	bool HandleConfirm_sure(bool bYes)
	{
		GameUIMessageBox.Instance.SetMsgBoxPanel_OKBtnColliderSizeDefault();
		if (bYes && loginData != null)
		{
			// Read before loginData is cleared below, because DeleteCharacter is called last.
			int ID = loginData.RoleID;
			if (mChild != null)
			{
				GameObject.Destroy(mChild);
				mChild = null;
			}
			m_lblName.text = string.Empty;
			m_lblLevel.text = string.Empty;
			m_lblCenterContent.enabled = false;
			m_locked.enabled = false;
			m_deleteButton.enabled = false;
			loginData = null;
			m_lblName.text = GameConfig.GetString("DUMMY_EMPTY");
			GameUICharacter.Instance.DeleteCharacter(ID);
		}
		return true;
	}
	
	public void Refresh()
	{
		m_lblName.text = string.Empty;
		m_lblLevel.text = string.Empty;
		m_lblCenterContent.enabled = false;
		m_locked.enabled = false;
		m_deleteButton.enabled = false;

		loginData = null;

        gameObject.SetActive(true);
		// Slots are ordered as saved roles, then free slots up to MaxCountOfAvailableSlot, then
		// locked slots up to the shown count, and the rest are hidden. For example, with 2 roles,
		// 3 available and 5 shown, index 2 is empty, indices 3 and 4 are locked and index 5 is
		// hidden.
		if (m_nIndex < RoleLoginDataHandle.Instance.LoginDataCount)
		{
			SetRoleData(RoleLoginDataHandle.Instance.GetRoleData(m_nIndex));
		}
		else if (m_nIndex < Hero.MyHero.MaxCountOfAvailableSlot)
		{
			ClearData();
			m_lblName.text = GameConfig.GetString("DUMMY_EMPTY");
		}
		else if (m_nIndex < Hero.MyHero.GetCountOfShownSlot())
		{
			m_lblName.text = GameConfig.GetString("DUMMY_UNLOCK");
            m_locked.enabled = true;
		}
		else
        {
            gameObject.SetActive(false);
		}
	}
	
	public void SetRoleData(RoleLoginData data)
	{
        if (data == null)
        {
            return;
        }

		loginData = data;
		m_lblName.text = string.Format( GameConfig.GetString("DUMMY_NAME"), loginData.Name);
		m_lblLevel.text = string.Format( GameConfig.GetString("DUMMY_LEVEL"), loginData.Level );
		
		// Each role type has two sexes. For example, RoleType 2 and Sex 1 give (1 * 2 + 1) + 1021
		// = 1024.
		int index = (loginData.RoleType - 1) * 2 + loginData.Sex;
		index = index + 1021;
		// A new role and sex combination needs a different prefab, so the old model is dropped and
		// LoadRoleBundles then creates a new one because mChild is null.
		if(oldIndex != index)
		{
			if(mChild != null)
			{
				GameObject.Destroy(mChild);
				mChild = null;
			}
		}
		oldIndex = index;
		AssetHolder.Instance.PrepareRoleAsset(index);
		StartCoroutine(LoadRoleBundles(index,loginData.ModelIDs));
	}

	/// <summary>
	/// Raised by PlayerDress.onFinishLoad on the model created in LoadRoleBundles; it hides the
	/// loading label shown there.
	/// </summary>
	void OnFinishLoad(object sender)
	{
		mChild.transform.localPosition =new Vector3(0, 0, 0);
		m_lblCenterContent.enabled = false;
	}
	public void ClearData()
	{
		m_lblName.text = string.Empty;
		m_lblLevel.text = string.Empty;
		m_lblCenterContent.enabled = false;
		m_locked.enabled = false;
		m_deleteButton.enabled = false;

		loginData = null;

		if (mChild != null)
		{
			GameObject.Destroy(mChild);
			mChild = null;
		}
	}
	private void OnPress(bool isPressed)
	{
		m_highlight.enabled = isPressed;
	}
	
	public void OnClick()
	{
		// A filled slot selects its role, and an empty, unlocked slot switches to character
		// creation.
		if (!AssetHolder.IsLoadFinish())
			return;
		
		if (loginData != null)
		{
			GameUICharacter.Instance.SelectCharacter(loginData);
		}
		else if (!m_locked.enabled)
		{
			GameUICharacter.Instance.SetCurStatue(GameUICharacter.E_UISTATUS.E_STATUS_CREATE);
		}
	}

	private IEnumerator LoadRoleBundles(int rIndex,int[] ModelIDs)
	{
		short aError = 0;
		// Polls once per fixed update and gives up after 180 waits, leaving the slot without a
		// model.
		while(AssetHolder.Instance.GetRolePre(rIndex) == null)
		{
			aError++;
			if(aError > 180)
				yield break;
			yield return new WaitForFixedUpdate();
		}
		
		GameObject role = AssetHolder.Instance.GetRolePre(rIndex);
		
		// A model is created only when none exists; otherwise the existing one is redressed with
		// the new ModelIDs.
		if(role != null && mChild == null)
		{
			mChild=GameObject.Instantiate(role) as GameObject;
			PlayerDress pDress = mChild.GetComponent(typeof(PlayerDress)) as PlayerDress;
			pDress.ChangeDressingItems(ModelIDs);
			pDress.ClearUpdateSuitFlag();
			pDress.onFinishLoad += new PlayerDress.OnFinishLoad(OnFinishLoad);
			mChild.transform.parent = mDummyPosition;
			mChild.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			mChild.transform.localPosition = new Vector3(0, 0, 0);
			mChild.transform.localRotation = new Quaternion(0.0f,0.0f,0.0f,0.0f);
			
			// Stays visible until OnFinishLoad hides it.
			m_lblCenterContent.text = GameConfig.GetString("DUMMY_LOADING");
			m_lblCenterContent.enabled = true;
            m_deleteButton.enabled = true;
        }
		else if(mChild != null)
		{
			PlayerDress pDress = mChild.GetComponent(typeof(PlayerDress)) as PlayerDress;
			pDress.ChangeDressingItems(ModelIDs);
			pDress.ClearUpdateSuitFlag();
			m_deleteButton.enabled = true;
		}
	}
}
