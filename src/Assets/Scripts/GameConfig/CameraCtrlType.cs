/// <summary>
/// Camera control modes numbered 0 to 3, where Camera_None is zero.
/// </summary>
public enum CameraCtrlType
{
    Camera_None = 0,
    Camera_Follow = 1,
    Camera_Move = 2,
    Camera_Fade = 3,
}
