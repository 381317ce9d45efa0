// NVIDIA 设备特效开关: NvMachine 为真时是NVIDIA机型(有额外特效, 没有普通资源包)
public class NvEffect
{
    /// <summary>
    /// Created on first use of Instance, so every caller shares this one switch.
    /// </summary>
    static NvEffect mInstance = null;
    public static NvEffect Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new NvEffect();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Defaults to false and stays false until a caller sets it.
    /// </summary>
    public bool NvMachine = false;
}
