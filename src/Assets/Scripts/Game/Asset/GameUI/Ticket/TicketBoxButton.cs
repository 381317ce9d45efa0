using UnityEngine;

/// <summary>
/// Shows a ticket box's icon from GameUITicket, later swaps it to a fixed sprite, and forwards
/// clicks to GameUITicket only after MAX_SEC (4.5 s) has passed since Refresh.
/// </summary>
public class TicketBoxButton : MonoBehaviour
{
	public int btnPosition;

	public UISlicedSprite bakground;

	private const float fInterval = 0.5f;

	private bool m_bCanClick = false;

	private static float MAX_SEC = 4.5f;

	public void Refresh()
	{
		bakground.spriteName = GameUITicket.Instance.GetBoxIconName(btnPosition);
		m_bCanClick = false;
        StartCoroutine(OnHideBox());
        Invoke("SetCanClick", MAX_SEC);
	}

    System.Collections.IEnumerator OnHideBox()
    {
        // Boxes swap in turn by position: position 0 after 2 s, position 3 after 3.5 s.
        float sec = 2f + (float)btnPosition * 0.5f;
        yield return new WaitForSeconds(sec);
        bakground.spriteName = "XBox";
    }

	public void SetCanClick()
	{
        m_bCanClick = true;
	}

	public void OnClick()
	{
        if (!m_bCanClick)
        {
            return;
        }
        GameUITicket.Instance.SelectTicket(btnPosition, this.transform.position.x, this.transform.position.y);
	}
}
