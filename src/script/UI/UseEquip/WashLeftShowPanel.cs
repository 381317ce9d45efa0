/*
 * Holds references to the wash panel's left-side objects and exposes a static Instace accessor
 * that returns mInstance.
 */
using UnityEngine;

public class WashLeftShowPanel : MonoBehaviour {
	public GameObject explain;
	public GameObject nomalData;
	public GameObject AllData;
	public GameObject Grids;
	public GameObject Wash_Data;
	
	public static WashLeftShowPanel mInstance;
	
	public static WashLeftShowPanel Instace{
		get{ return mInstance;}
	}
}
