// Replacement for NGUI (UIPanel, UIDraggablePanel, UIViewport, UIAnchor, UICursor, UICamera): written from the calls in src/.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
}

public class UIDraggablePanel : MonoBehaviour
{
    // Time.time of the last press on the panel (0: never pressed).
    public float mLastPressTime;

    public void Press(bool pressed)
    {
        if (pressed) mLastPressTime = Time.time;
    }

    // Scrolling moves nothing that is drawn: these keep the panel where it is.
    public void ResetPosition() { }

    public void ResetGridCenter() { }

    public void FocusStopAtIndexOfItem(int index, bool immediate) { }
}

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public Camera mCam;

    public void LateUpdateEX() { }
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}

public class UICursor : MonoBehaviour
{
    public Camera uiCamera;
}

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();

    public static RaycastHit lastHit;

    // The camera of the first UICamera in the scene.
    public static Camera mainCamera
    {
        get { return list.Count > 0 ? list[0].GetComponent<Camera>() : null; }
    }

    void Awake() { list.Add(this); }

    void OnDestroy() { list.Remove(this); }

    // Sends an event (OnClick, OnPress, ...) to the object as NGUI does: by name, receiver optional.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
