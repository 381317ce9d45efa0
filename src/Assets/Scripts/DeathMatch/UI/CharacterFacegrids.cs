/*
 * Builds the row of face buttons for character selection from GameUICharacter's character objects,
 * and keeps the checked face in step with the character shown. CharacterGrid.RefreshSlots fills
 * GameUICharacter.Instance.characters and then calls refreshfacegrid followed by GetNewCharacter,
 * so both methods depend on that list being filled first. The facess array and faceCount are
 * shared state: refreshfacegrid rebuilds them and GetNewCharacter indexes into them. The static
 * Instance is set in Awake, so it can only be used once this object has woken.
 */
using UnityEngine;

public class CharacterFacegrids : MonoBehaviour
{
    private static CharacterFacegrids mInstance = null;
    public static CharacterFacegrids Instance
    {
        get{
            return mInstance;
        }
    }
    void Awake()
    {
        mInstance = this;
    }
    /// <summary>
    /// Face button objects in creation order, one for each counted character; refreshfacegrid
    /// rebuilds it and GetNewCharacter indexes it by slot.
    /// </summary>
    public GameObject[] facess { get; set; }
    /// <summary>
    /// Passed by CharacterGrid into GetNewCharacter; while true, the next refresh jumps the
    /// selection to the newest character, and it is then cleared.
    /// </summary>
    public bool faceNew { get; set; }
    /// <summary>
    /// faceCount counts every face that gets an entry in facess, while characterNum counts only
    /// those with login data, so characterNum never exceeds faceCount.
    /// </summary>
    public int faceCount { get; set; }
    public int characterNum { get; set; }

    void Start()
    {
        faceNew = false;
    }

    public GameObject temp_face;
    public GameObject panel_face;
    public void refreshfacegrid()
    {
        // Object.Destroy takes effect after the current frame's update, so the old face children
        // still exist while the new ones are added below.
        foreach (Transform child in transform)
        {
            if (child != null)
            {
                GameObject.Destroy(child.gameObject);
            }
        }
        if (temp_face != null)
        {
            faceCount = 0;
            characterNum = 0;
            int num = 0;
            
            // Only active character objects are counted. With three active slots, three face
            // buttons are made and the loop below reads characters[0] to characters[2].
            foreach (GameObject role in GameUICharacter.Instance.characters)
            {
                if (role.activeSelf)
                {
                    num++;
                }
            }
            facess = new GameObject[num];

            for (int i = 0; i < num; i++)
            {
                GameObject face = NGUITools.AddChild(gameObject, temp_face);
                // The name is "100" followed by the index, so index 2 gives "1002".
                face.name = "100" + i.ToString();
                temp_face_btn facebtn = face.GetComponent<temp_face_btn>();
                facebtn.faceNum = i;
                // Every new face starts unchecked; after the loop, at most the saved one is
                // checked.
                facebtn.check.enabled = false;

                RoleLoginData logindata = null;
                if (GameUICharacter.Instance.characters[i] != null)
                {
                    logindata = GameUICharacter.Instance.characters[i].GetComponent<LockerRoleDummy>().loginData;
                    // A slot with login data shows its face icon. An empty unlocked slot shows
                    // neither the icon nor the lock. A locked slot shows only the lock image.
                    if (logindata != null)
                    {
                        facess[faceCount] = face;
                        faceCount++;
                        characterNum++;
                        // The icon sprite name comes from role type, sex and face, and the atlas
                        // is looked up by that name before the sprite is set.
                        string icon = GameConfig.GetFace(logindata.RoleType, logindata.Sex, logindata.Face);
                        facebtn.m_imgLock.enabled = false;
                        facebtn.face.atlas = GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon);
                        facebtn.face.spriteName = icon;
                        facebtn.face.enabled = true;
                        facebtn.face.MakePixelPerfect();
                    }
                    else 
                    {
                        if (GameUICharacter.Instance.characters[i].GetComponent<LockerRoleDummy>().m_locked.enabled==false)
                        {
                            facess[faceCount] = face;
                            faceCount++;
                            facebtn.m_imgLock.enabled = false;
                            facebtn.face.enabled = false;
                        }
                        else
                        {
                            facess[faceCount] = face;
                            faceCount++;
                            facebtn.m_imgLock.enabled = true;
                            facebtn.face.enabled = false;
                        }
                    }
                }
                else
                {
                    Debug.Log(GameUICharacter.Instance.characters[i].name + " load character fail!");
                }
            }
        }

        // The face that gets checked is the index saved in PlayerPrefs for each server name, the
        // same key CharacterGrid reads and resets to 0.
        if (faceCount>0)
        {
            int num = PlayerPrefs.GetInt("playerfacenum" + ServerManager.Instance.GetCurServerName(), 0);
            facess[num].GetComponent<temp_face_btn>().check.enabled = true;
        }

        // Any VipGold that is not positive is shown as 0.
        if (Hero.MyHero.VipGold > 0)
        {
            GameUICharacter.Instance.m_VIPGOLD.text = Hero.MyHero.VipGold.ToString();
        }
        else
        {
            GameUICharacter.Instance.m_VIPGOLD.text = "0";
        }
        // Flags the UITable to lay out the new children, then sets the clipping panel's range and
        // position back to fixed values, so a scrolled list returns to the same view after each
        // refresh.
        gameObject.GetComponent<UITable>().repositionNow = true;
        Vector4 panelVec = panel_face.GetComponent<UIPanel>().clipRange;
        panelVec.y = -210;
        panel_face.GetComponent<UIPanel>().clipRange = panelVec;
        panel_face.transform.localPosition = new Vector3(180, 180, 0);
    }
    /// <summary>
    /// Removes only the face objects; facess and faceCount are left as they are until the next
    /// refreshfacegrid.
    /// </summary>
    public void ClearFace()
    {
        foreach (Transform child in transform)
        {
            if (child != null)
            {
                GameObject.Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Does nothing unless b is true. Otherwise it parks every character at y 2000, unchecks every
    /// face, then shows and checks the highest-index slot that has login data.
    /// </summary>
    public void GetNewCharacter(bool b)
    {
        if (b)
        {
            foreach (GameObject role in GameUICharacter.Instance.characters)
            {
                if (role != null)
                {
                    role.transform.localPosition = new Vector3(0, 2000, 0);
                }
            }

            temp_face_btn[] faceChecks = GameUICharacter.Instance.m_face_table.GetComponentsInChildren<temp_face_btn>();
            foreach (temp_face_btn facebtn in faceChecks){
                if (facebtn != null)
                {
                    facebtn.check.enabled = false;
                }
            }
            // Scanning from the end picks the last filled slot. With data in slots 0 and 1 of
            // four, slot 1 is shown and its face is checked.
            for (int i = GameUICharacter.Instance.characters.Count - 1; i >= 0; i--)
            {
                if(GameUICharacter.Instance.characters[i].GetComponent<LockerRoleDummy>().loginData != null && GameUICharacter.Instance.characters[i] != null)
                {
                    GameUICharacter.Instance.characters[i].transform.localPosition = Vector3.zero;
                    GameUICharacter.Instance.characters[i].GetComponent<LockerRoleDummy>().SetRoleData(RoleLoginDataHandle.Instance.GetRoleData(i));
                    facess[i].GetComponent<temp_face_btn>().check.enabled = true;
                    break;
                }
            }

            // Cleared so that a later refresh does not repeat the jump to the newest character.
            faceNew = false;
        }
    }
}
