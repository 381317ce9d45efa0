using UnityEngine;

public class FormGuildBaseInfo_Tab_Shop : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
