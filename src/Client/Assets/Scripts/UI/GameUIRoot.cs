/*
 * For each name in loadUI, reuses a prefab cached in DontDeotroyInstance or loads it from
 * Resources under "UI/" and caches it. It then instantiates the prefab under the NGUI main camera
 * with unit scale and zero position. Afterwards it points every UIAnchor, UICursor, ItemTipPanel
 * and GameUIRoleMenu below uiRootCamera at that camera, runs TaskUnlockUI and raises
 * UI_PRE_LOAD_FINISH.
 */
using UnityEngine;

// Load root UI and lock the button by UnLock_Datas
public class GameUIRoot : MonoBehaviour 
{
	// Load ui from resource
	public string[] loadUI;

    public Camera uiRootCamera = null;
	
	// Use this for initialization
	void Start () 
	{
		foreach(string ui in loadUI)
		{
			Object prefab = DontDeotroyInstance.m_Instance.GetDontDestroyObject(ui);
			if(prefab == null) {
				// 如果不存在就加载
				if (prefab == null){
					// e.g. the name "Bag" loads Resources path "UI/Bag"; a name that fails to load
					// is skipped.
					prefab = Resources.Load(string.Format("UI/{0}", ui));
				}

				// 保存到常驻组件中
				if (prefab != null)
				{
					DontDeotroyInstance.m_Instance.AddDontDestroyObject(ui, prefab);
				}
			}

			if (prefab != null)
			{
				GameObject go = Instantiate(prefab) as GameObject;
				go.transform.parent = UICamera.mainCamera.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = new Vector3(0,0,0);
			}
		}


        // GetComponentsInChildren is called without includeInactive, so components on inactive
        // objects are not updated.
        Object[] objectArray = ((Component)uiRootCamera).gameObject.GetComponentsInChildren(typeof(UIAnchor));
        foreach (UIAnchor anchor in objectArray)
        {
            anchor.uiCamera = this.uiRootCamera;
        }
        objectArray = ((Component)uiRootCamera).gameObject.GetComponentsInChildren(typeof(UICursor));
        foreach (UICursor cursor in objectArray)
        {
            cursor.uiCamera = this.uiRootCamera;
        }
        objectArray = ((Component)uiRootCamera).gameObject.GetComponentsInChildren(typeof(ItemTipPanel));
        foreach (ItemTipPanel anchor in objectArray)
        {
            anchor.uiCamera = this.uiRootCamera;
        }
        objectArray = ((Component)uiRootCamera).gameObject.GetComponentsInChildren(typeof(GameUIRoleMenu));
        foreach (GameUIRoleMenu anchor in objectArray)
        {
            anchor.uiCamera = this.uiRootCamera;
        }

		UnLock_Datas.Instance.TaskUnlockUI();

        MultiplayManager.Instance.AddNewEvent(MPETypes.UI_PRE_LOAD_FINISH);
	}
}
