/*
 * A scene-wide singleton that holds the current input mode. In number-only mode it rejects any
 * text containing a character other than a digit or backspace (char 8). Every other mode accepts
 * all text, and so does an empty string. The static instance is set in Awake, so it stays null
 * until the component wakes.
 */
using UnityEngine;



public class InputState:MonoBehaviour
{
    public INPUT_TYPE CurInputType;
    public InputState() { }

    public static InputState instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }


    private static InputState mInstance = null;
    public void setInputType(INPUT_TYPE type)
    {
        CurInputType = type;
    }
    public bool IsGetChar(string text)
    {
        if (CurInputType == INPUT_TYPE.OnlyNumber)
        {
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != ('0') && text[i] != ('1')
                    && text[i] != ('2') && text[i] != ('3')
                    && text[i] != ('4') && text[i] != ('5')
                    && text[i] != ('6') && text[i] != ('7')
                    && text[i] != ('8') && text[i] != ('9')
                    && text[i] != ((char)8)) 
                {
                    return false;
                }
            }
        }



        return true;
    }

}
