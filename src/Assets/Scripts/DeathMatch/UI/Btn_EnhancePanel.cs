/*
 * Maps this button's configured enum value to a panel status on the UIEnhancePanel singleton when
 * NGUI sends OnClick. Each enum member selects the matching status. Identify also advances the
 * help flow and the teaching hint before switching.
 */
using UnityEngine;

public class Btn_EnhancePanel : MonoBehaviour {
    public enum Btn_Enhance
    {
        Enhance = 0,
        Identify = 1,
        Wash = 2,
        Quit = 3,
        GodBless = 4
    }

    /// <summary>
    /// Set on each button instance; it decides which branch Btn_Control takes on click.
    /// </summary>
    public Btn_Enhance Btn_EnhanceType;

    void OnClick()
    {
        Btn_Control(Btn_EnhanceType);
    }

    public void Btn_Control(Btn_Enhance type)
    {
        switch (type)
        {
            case Btn_Enhance.Enhance:
                UIEnhancePanel.Instance.SetStatus(UIEnhancePanel.UIEnhance_Status.Enhance);
                break;
            case Btn_Enhance.Identify:
                // When help flow 12 is active, choosing Identify moves that flow to step 2 and
                // shows it again before the panel status changes.
                if (HelpFlowConfig.CurrentHelpFlowID == 12)
                {
                    HelpFlowConfig.CurrentSequenceNumber = 2;
                    UnLock_Datas.Instance.ShowHelpFlow();
                }
                if (UITeachingData.instance.curTeachingStage == TeachingStage.TeachingStage_Identify)
                {
                    UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Enchanter_Identify,true);
                }
                UIEnhancePanel.Instance.SetStatus(UIEnhancePanel.UIEnhance_Status.Identify);
                break;
            case Btn_Enhance.Wash:
                UIEnhancePanel.Instance.SetStatus(UIEnhancePanel.UIEnhance_Status.Wash);
                break;
            case Btn_Enhance.Quit:
                UIEnhancePanel.Instance.SetStatus(UIEnhancePanel.UIEnhance_Status.Quit);
                break;
            case Btn_Enhance.GodBless:
                UIEnhancePanel.Instance.SetStatus(UIEnhancePanel.UIEnhance_Status.GodBless);
                break;
        }
    }
}
