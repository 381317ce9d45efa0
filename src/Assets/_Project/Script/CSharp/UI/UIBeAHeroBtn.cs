/*
 * Button whose configured type decides its click action. Three types switch the main menu to the
 * enhance, blacksmith or jewel screen, and Quit hides the UIBeAHero panel.
 */
using UnityEngine;

public class UIBeAHeroBtn : MonoBehaviour
{
    public enum ToBeAHero {
        Quit,
        enhance,
        fixpanel,
        inset,
    };

    public ToBeAHero type;

    void OnClick()
    {
        switch (type)
        {
            case ToBeAHero.enhance :
                GameUIMainMenu.Instance.SetCurStatue( GameUIMainMenu.E_UISTATUS.E_ENHANCE );
                break;
            case ToBeAHero.fixpanel :
                GameUIMainMenu.Instance.SetCurStatue( GameUIMainMenu.E_UISTATUS.E_BLACKSMITH );
                // The blacksmith and Quit actions also call into the teaching guide, when one
                // exists, to report the blacksmith click or to stop its help.
                if( UITeachingMain.instance != null )
                {
                    UITeachingMain.instance.On_Btn_Blacksmith_Click();
                }
                break;
            case ToBeAHero.inset :
                GameUIMainMenu.Instance.SetCurStatue( GameUIMainMenu.E_UISTATUS.E_JEWEL );
                break;
            case ToBeAHero.Quit :
                UIBeAHero.Instance.UIRoot.SetActive( false );
                if( UITeachingMain.instance != null )
                {
                    UITeachingMain.instance.StopHelp();
                }
                break;
        }
    }
}
