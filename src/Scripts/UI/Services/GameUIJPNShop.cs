/*
 * Shows a two-step age confirmation before a purchase, unless the checkbox state saved in
 * PlayerPrefs is checked. Step one's yes button opens a number-only input prefilled with 20. An
 * age of at least MAX_AGE closes the shop alert and starts the purchase; a lower age or a cancel
 * unchecks the box.
 */
using UnityEngine;

public class GameUIJPNShop : MonoBehaviour {
    public UICheckbox checkBox;
    public GameObject one_Go;
    public GameObject two_Go;

    private const string CHECKBOX_ALERT_KEY = "~alert_key_checkbox";

    public static bool isCheck {
        get {
            // Stored as 1 or 0; a missing key reads as 0, meaning unchecked.
            return PlayerPrefs.GetInt(CHECKBOX_ALERT_KEY,0) == 1;
        }
        set {
            int i = value ? 1 : 0;
            PlayerPrefs.SetInt(CHECKBOX_ALERT_KEY,i);
        }
    }
    private const int MAX_AGE = 20;

	// Use this for initialization
	void Start () {
        // Every checkbox change is saved at once, so it persists between sessions.
        checkBox.onStateChange = delegate(bool isState) {
            GameUIJPNShop.isCheck = isState;

        };
	}

	void OnEnable () {
        if (GameUIJPNShop.isCheck == false) {
            this.SetShow(true);
        }
        else {
            one_Go.SetActive(false);
            two_Go.SetActive(false);
        }
	}
    public void SetShow (bool isShowOne) {
        one_Go.SetActive(isShowOne);
        two_Go.SetActive(!isShowOne);

    }

    //点击
    //确认年龄
    void BtnYesOne() {
        GameUIMessageBox.DoInputBox(GameConfig.GetString("JPN_SHOP_INPUT_TITLE"), SurePay, GameConfig.GetString("JPN_SHOP_YES_TWO"), MAX_AGE.ToString(), INPUT_TYPE.OnlyNumber, 3);
    }

    bool SurePay(bool bYes, string content) {
        if (bYes) {
            int age = 0;
            // A non-numeric entry leaves age at 0, so "abc" counts as under MAX_AGE and unchecks
            // the box.
            bool result = int.TryParse(content,out age);
            
            if (age >= MAX_AGE) {
                BtnYesTwo();
            }
            else {
                checkBox.isChecked = false;

            }
        }
        else {
            checkBox.isChecked = false;
        }
        return true;
    }

    void BtnNoOne() {
        this.SetShow(false);
    }

    //yyy购买
    void BtnYesTwo() {
        GameUIShop.Instance.SetShowAlert(false);
        GameUIShop.Instance.YYYPay();
    }

    void BtnNoTwo() {
        GameUIShop.Instance.SetShowAlert(false);
    }
}
