/*
 * Holds the root object of the UIBeAHero panel, publishes the component as a static Instance in
 * Awake, and hides the panel at Start.
 */
using UnityEngine;

public class UIBeAHero : MonoBehaviour
{
    public static UIBeAHero mInstance;
    public GameObject UIRoot;

    public static UIBeAHero Instance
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


	// Use this for initialization
	void Start () 
	{
        UIRoot.SetActive( false );
	}
	
}
