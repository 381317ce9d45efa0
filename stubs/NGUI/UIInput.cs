// Replacement for NGUI (UIInput, UICheckbox, UISlider, UIScrollBar, UIPopupList, UIButton, UIButtonScale): written from the calls in src/.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int maxChars;
    string mText = "";

    // The typed text, cut to maxChars, shown on the label.
    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
            if (label != null) label.text = mText;
        }
    }
}

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public OnStateChange onStateChange;
    bool mChecked;

    // Setting a new state tells onStateChange and eventReceiver.functionName(bool).
    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (mChecked == value) return;
            mChecked = value;
            if (onStateChange != null) onStateChange(value);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }
}

public class UISlider : MonoBehaviour
{
    float mValue = 1f;

    public float sliderValue
    {
        get { return mValue; }
        // Only stores the clamped value; NGUI's UISlider also moves its foreground and sends a
        // change notification when the value changes.
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);

    public OnScrollBarChange onChange;
    float mValue;

    public float scrollValue
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            if (onChange != null) onChange(this);
        }
    }
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public string selection;
}

public class UIButton : MonoBehaviour
{
    /// <summary>
    /// Here this is a plain field, and setting it changes nothing else; NGUI's UIButton.isEnabled
    /// also turns the collider on or off and updates the button's colour.
    /// </summary>
    public bool isEnabled = true;
}

public class UIButtonScale : MonoBehaviour
{
}
