/*
 * Clamps a position into a rectangle, x between cameraLeft and cameraRight and z between
 * cameraButtom and cameraTop, leaving y unchanged.
 */
using UnityEngine;

// 相机可移动的范围(x: 左右, z: 下上)
public class CameraLimit : MonoBehaviour
{
    public float cameraLeft = -1000.0f;
    public float cameraRight = 1000.0f;
    public float cameraButtom = -1000.0f;
    public float cameraTop = 1000.0f;

    public Vector3 Clamp(Vector3 pos)
    {
        pos.x = Mathf.Clamp(pos.x, cameraLeft, cameraRight);
        pos.z = Mathf.Clamp(pos.z, cameraButtom, cameraTop);
        return pos;
    }
}
