/*
 * Sends press to ButtonStart and release to ButtonStop on one of two skill views. IsBaohunSkill
 * picks which view gets them.
 */
using UnityEngine;

public class SoulSkillLearnButton : MonoBehaviour
{
    public bool IsBaohunSkill;
    void OnPress(bool isPressed)
    {
        // This is set per button, so one component serves both views.
        if (IsBaohunSkill)
        {
            if (isPressed)
                GameUIBaohunSkill.Instance.ButtonStart();
            else
                GameUIBaohunSkill.Instance.ButtonStop();
        }
        else
        {
            if (isPressed)
                GameUISoulSkill.Instance.ButtonStart();
            else
                GameUISoulSkill.Instance.ButtonStop();
        }
    }
}
