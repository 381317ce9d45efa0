/*
 * Gives global access to this mail panel's left side: Awake stores the component in Instance, and
 * OnDestroy sets Instance back to null.
 */
using UnityEngine;

public class sendmailleftshowpanel : MonoBehaviour
{
	public GameObject LeftShow_HitHole_normal;
	public GameObject Data_NorDetail;

	private static sendmailleftshowpanel mInstance = null;
	public static sendmailleftshowpanel Instance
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

	void OnDestroy()
	{
		mInstance = null;
	}
}
