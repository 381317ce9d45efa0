using UnityEngine;

// One face button of the role strip (CharacterFacegrids makes one per shown slot): a click shows
// the role of slot faceNum and remembers it for the server, or goes to creation on an empty slot.
public class temp_face_btn : MonoBehaviour
{
    public UISprite check;
    public UISprite face;
    public UISprite m_imgLock;
    public int faceNum;

    void OnClick()
    {
        GameObject role = GameUICharacter.Instance.characters[faceNum];
        LockerRoleDummy dummy = role.GetComponent<LockerRoleDummy>();
        if (dummy.loginData == null)
        {
            if (!dummy.m_locked.enabled)
            {
                GameUICharacter.Instance.SetCurStatue(GameUICharacter.E_UISTATUS.E_STATUS_CREATE);
            }
            return;
        }

        foreach (GameObject other in GameUICharacter.Instance.characters)
        {
            if (other != null)
            {
                other.transform.localPosition = new Vector3(0, 2000, 0);
            }
        }
        role.transform.localPosition = Vector3.zero;
        dummy.SetRoleData(RoleLoginDataHandle.Instance.GetRoleData(faceNum));

        temp_face_btn[] faceChecks = GameUICharacter.Instance.m_face_table.GetComponentsInChildren<temp_face_btn>();
        foreach (temp_face_btn facebtn in faceChecks)
        {
            facebtn.check.enabled = false;
        }
        check.enabled = true;

        PlayerPrefs.SetInt("playerfacenum" + ServerManager.Instance.GetCurServerName(), faceNum);
    }
}
