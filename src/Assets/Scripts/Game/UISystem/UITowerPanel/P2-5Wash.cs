/*
 * Holds the wash button and publishes the most recently awakened instance through a static
 * accessor.
 */
using UnityEngine;

public class P2_Wash : MonoBehaviour
{
	public GameObject Btn_Wash;
	
	public static P2_Wash mInstance;
	public static P2_Wash Instance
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
}
