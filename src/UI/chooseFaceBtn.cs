using UnityEngine;

// One face of the role-creation face row (GameUICharacter.herofaces): a click picks face
// m_face_num for the new role and moves the check mark onto it.
public class chooseFaceBtn : MonoBehaviour
{
    public int m_face_num;

    void OnClick()
    {
        GameUICharacter.Instance.SetLockerFace(m_face_num);

        UISprite[] checks = GameUICharacter.Instance.face_check;
        for (int i = 0; i < checks.Length; i++)
        {
            checks[i].enabled = (i == m_face_num);
        }
    }
}
