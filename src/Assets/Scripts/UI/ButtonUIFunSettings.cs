/*
 * Toggles one of five on/off options per button: the configured style picks the option, the cached
 * static value on GameUISettings is read, and the opposite value goes to that option's setter,
 * which updates the checkbox sprite and stores it in PlayerPrefs.
 */
using UnityEngine;

public class ButtonUIFunSettings : MonoBehaviour 
{
    public enum FUN_STYLE
    {
        AUTOPICK,
        AUTOSHOOT,
        AUTOAIM,
        AUTOFPS,
        NETUDP,
    }

	public FUN_STYLE style;

	public void OnClick()
	{
        switch (style)
        {
            case FUN_STYLE.AUTOPICK:
                // Only 0 counts as off here; any other cached value, for example 2, is treated as
                // on and the click sets 0.
                if (GameUISettings.mAutoPick == 0)
                {
                    GameUISettings.Instance.SetAutoPick(1);
                }
                else
                {
                    GameUISettings.Instance.SetAutoPick(0);
                }
                break;
            case FUN_STYLE.AUTOSHOOT:
                if (GameUISettings.mAutoShoot == 0)
                {
                    GameUISettings.Instance.SetAutoShoot(1);
                }
                else
                {
                    GameUISettings.Instance.SetAutoShoot(0);
                }
                break;
            case FUN_STYLE.AUTOAIM:
                if (GameUISettings.mAutoAim == 0)
                {
                    GameUISettings.Instance.SetAutoAim(1);
                }
                else
                {
                    GameUISettings.Instance.SetAutoAim(0);
                }
                break;
            case FUN_STYLE.AUTOFPS:
                if (GameUISettings.mAutoFps == 0)
                {
                    GameUISettings.Instance.SetAutoFps(1);
                }
                else
                {
                    GameUISettings.Instance.SetAutoFps(0);
                }
                break;
            // NETUDP follows the same pattern; its default when nothing is saved is 1, set in
            // GameUISettings.
            case FUN_STYLE.NETUDP:
                if (GameUISettings.mNETUDP == 0)
                {
                    GameUISettings.Instance.SetNETUDP(1);
                }
                else
                {
                    GameUISettings.Instance.SetNETUDP(0);
                }
                break;
        }
	}
}
