// Replacement for NGUI (SpringPosition, SpringPanel): written from the calls in src/.
using UnityEngine;

// While enabled, moves the object to target on the next frame, then turns itself off.
public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;

    void Update()
    {
        transform.localPosition = target;
        enabled = false;
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;

    void Update()
    {
        transform.localPosition = target;
        enabled = false;
    }
}
