using UnityEngine;

// The kite panel's fight/relax button: KiteSysControl sets what it does from whether the pet is out.
public class UIEquip_Kite_btn : MonoBehaviour
{
    public enum kite_btnType
    {
        kite_relax = 0,
        kite_fight = 1,
    }

    public kite_btnType Btn_Type;

    private void OnClick()
    {
        switch (Btn_Type)
        {
            case kite_btnType.kite_fight:
                SpriteMsgHandler.Instance.RequestShowHide(true);
                break;
            case kite_btnType.kite_relax:
                SpriteMsgHandler.Instance.RequestShowHide(false);
                break;
        }
    }
}
