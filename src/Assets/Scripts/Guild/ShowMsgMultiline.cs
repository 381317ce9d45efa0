using UnityEngine;

/// <summary>
/// Hides its own GameObject when Close or Close_Click is called.
/// </summary>
public class ShowMsgMultiline : MonoBehaviour
{
	private void Close()
	{
		if (base.gameObject != null)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void Close_Click(GameObject go)
	{
		Close();
	}
}
