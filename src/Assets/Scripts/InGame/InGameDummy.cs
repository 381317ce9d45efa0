/*
 * Shows a character model for a given role type and sex, loaded through AssetHolder and dressed
 * with the given model ids. The loaded instance is kept as a child of mDummyPosition. SetRoleData
 * either re-dresses the current model or destroys it and starts a coroutine that polls for the
 * prefab, creates it, dresses it and places it. Start falls back to the hero's own type and sex
 * only when SetRoleData has not run yet.
 */
using UnityEngine;
using System.Collections;

public class InGameDummy : MonoBehaviour {

    private GameObject mChild;
    public Transform mDummyPosition;
    private Collider m_collision;
    private PlayerDress mCurrentDress;
    private bool m_bSetRoleData = false;
    private int m_RoleType;
    private int m_RoleSex;


    void Awake()
    {
        m_collision = GetComponent(typeof(Collider)) as Collider;
    }
    void Start()
    {
        // SetRoleData can run before Start. The flag stops Start from overwriting the type and sex
        // it set.
        if(!m_bSetRoleData)
        {
            m_RoleType = Hero.MyHero.RoleType;
            m_RoleSex = Hero.MyHero.Sex;
        }
    }

    public PlayerDress CurrentDress
    {
        get { return mCurrentDress; }
    }

    public void SetDummyHide(bool bHide)
    {
        if (mChild != null)
        {
            // Hiding moves the model far away rather than deactivating it, and it turns off the
            // collider so the hidden dummy cannot be hit. Both happen only once a model exists.
            if (bHide)
                mChild.transform.localPosition = new Vector3(100000, 100000, 100000);
            else
                mChild.transform.localPosition = new Vector3(0, 0, 0);
            m_collision.enabled = !bHide;
        }
    }

	public void SetRoleData (int nRoleType, int nSex, int[] ModelIDs) {
        m_bSetRoleData = true;
        if (mChild != null)
        {
            // A new type or sex needs a different prefab, so the old model is destroyed and
            // reloaded. The same type and sex only swaps the dressing items.
            if (nRoleType != m_RoleType || nSex != m_RoleSex)
            {
                Destroy(mChild);
                mChild = null;
                mCurrentDress = null;
            }
            else
            {
                mCurrentDress.ChangeDressingItems(ModelIDs);
                return;
            }
        }

        m_RoleType = nRoleType;
        m_RoleSex = nSex;
        StartCoroutine(LoadRoleBundles(GetAssetIndex(), ModelIDs));	
	}


    void OnDestroy()
    {
        if (mChild != null)
        {
            Destroy(mChild);
            mChild = null;
            mCurrentDress = null;
        }
    }

    int GetAssetIndex()
    {
        int nIndex;

        // For example, role type 2 with sex 1 gives (2 − 1) × 2 + 1 = 3, which becomes asset 1024.
        nIndex = (m_RoleType - 1) * 2 + m_RoleSex;
        //1021 是1号职业男
        nIndex += 1021;

        return nIndex;
    }

    IEnumerator LoadRoleBundles(int nAssetId, int[] ModelIDs)
    {
        AssetHolder.Instance.PrepareRoleAsset(GetAssetIndex());

        yield return new WaitForFixedUpdate();

        short aError = 0;

        // Polls once per fixed update. After 180 failed tries the coroutine ends with no model and
        // no error.
        while (AssetHolder.Instance.GetRolePre(nAssetId) == null)
        {
            aError++;
            if (aError > 180)
                yield break;
            yield return new WaitForFixedUpdate();
        }

        GameObject role = AssetHolder.Instance.GetRolePre(nAssetId);

        // If another load has already created a model, this one does nothing.
        if (mChild == null && role!=null)
        {
            mChild = Instantiate(role) as GameObject;
            mCurrentDress = mChild.GetComponent(typeof(PlayerDress)) as PlayerDress;


            mCurrentDress.ChangeDressingItems(ModelIDs);

            mChild.transform.parent = mDummyPosition;
            mChild.transform.localScale = new Vector3(1, 1, 1);
            mChild.transform.localPosition = new Vector3(0, 0, 0);
            mChild.transform.localRotation = new Quaternion(0, 0, 0, 0);
        }
        yield return null;
    }
    
}
