/*
 * Editor helper that runs one-off scans over UI components when a bool is ticked in the inspector.
 * With ExecuteInEditMode, Update also runs in the editor, and each flag is reset before its scan
 * so that a scan runs once per tick. The scans log sprites by sprite or atlas name, move labels
 * from the font named ArtFont to Sys_Font, and rescale or shift labels whose x scale equals
 * oldSize. getFullName supplies the hierarchy path in each log line.
 */
using UnityEngine;

[ExecuteInEditMode]
public class checkUIref : MonoBehaviour {

	public bool bCheck;
	public string spName;
	
	public bool bCheckAtas;
	public string atasName;

    public bool bCheckFont;

    public bool bCheckFontSize;
    public bool bCheckFontPosition;
    public float targetSize = 24f;
    public float oldSize = 27f;
    public float fontPositionOffest = -1f;
	
	// Update is called once per frame
	void Update () {
	    
		if( bCheck ) {
			bCheck = false;
			Check();
		} 
		
		if( bCheckAtas ) {
			bCheckAtas = false;
			CheckAtas();
		} 

        if (bCheckFont)
        {
            bCheckFont = false;
            CheckLabelFont();
        }

        // Font size runs before font position in the same frame. With both flags set, the position
        // scan finds no label still at oldSize unless targetSize equals oldSize; with the
        // defaults, 27 becomes 24 first.
        if (bCheckFontSize)
        {
            bCheckFontSize = false;
            CheckFontSize();
        }

        if (bCheckFontPosition)
        {
            bCheckFontPosition = false;
            CheckFontPosition();
        }
	}
	
	public void Check()
	{
		
		Debug.Log( "Check START" );
		
		// Resources.FindObjectsOfTypeAll also returns inactive objects and prefab assets, unlike
		// the FindObjectsOfType call used by the label scans, which sees only active scene
		// objects.
		System.Object[] allUIObjects = Resources.FindObjectsOfTypeAll(typeof(UISprite));
		foreach ( UISprite obj in allUIObjects )
		{
		    if(  obj.spriteName == spName  )
			{
				Debug.Log( obj.atlas.ToString() + " === " +  getFullName( obj.transform ) );
			}
		}
		
		Debug.Log( "Check END" );
	}
	
	/// <summary>
	/// Walks from the given transform up to the root, prepending each name. Root, Panel, Btn gives
	/// "Root.Panel.Btn." with a trailing dot, and a null transform gives an empty string.
	/// </summary>
	public string getFullName( Transform obj ){
		string fullname = string.Empty;
		
		while( obj != null ){
			fullname = obj.name + "." + fullname;
			obj = obj.parent;
		}
		
		return fullname;
	}
	
	
	public void CheckAtas()
	{
		Debug.Log( "CheckAtas START" );
		System.Object[] allUIObjects = Resources.FindObjectsOfTypeAll(typeof(UISprite));
		foreach ( UISprite obj in allUIObjects )
		{
		    // Unity's Object.ToString yields "name (Type)", so the atlas is matched by appending "
		    // (UIAtlas)" to atasName.
		    if( obj != null && obj.atlas != null && atasName != null && obj.atlas.ToString().Equals( atasName + " (UIAtlas)" )  )
			{
				Debug.Log( obj.atlas.ToString() + " === "  + obj.spriteName + " === " + getFullName( obj.transform ) );
			}
		}
		Debug.Log( "CheckAtas END" );
	}


    public void CheckLabelFont()
    {
        Debug.Log("CheckLabel START");
        System.Object[] allUIObjects = FindObjectsOfType(typeof(UILabel));
        System.Object[] allUIFont = Resources.FindObjectsOfTypeAll(typeof(UIFont));
        UIFont sysfont = null;
        foreach (UIFont obj in allUIFont)
        {
            Debug.Log("obj.name " + obj.name);
            if (obj.name == "Sys_Font")
            {
                sysfont = obj;
                break;
            }
        }

        foreach (UILabel obj in allUIObjects)
        {
            if (obj != null && obj.font.name == "ArtFont")
            {
                Debug.Log(getFullName(obj.transform));
                obj.font = sysfont;
            }
        }

        Debug.Log("CheckLabel END");
    }


    public void CheckFontSize()
    {
        Debug.Log("CheckFontSize START");

        System.Object[] allUIObjects = FindObjectsOfType(typeof(UILabel));
        foreach (UILabel obj in allUIObjects)
        {
            if (obj != null)
            {  
                if (obj.transform.localScale.x == oldSize)
                {
                    Debug.Log(getFullName(obj.transform));
                    obj.transform.localScale = new Vector3(targetSize,targetSize,1);
                }
            }
        }

        Debug.Log("CheckFontSize END");
    }

    public void CheckFontPosition()
    {
        Debug.Log("CheckFontPosition START");

        System.Object[] allUIObjects = FindObjectsOfType(typeof(UILabel));
        foreach (UILabel obj in allUIObjects)
        {
            if (obj != null)
            {
                if (obj.transform.localScale.x == oldSize)
                {
                    Debug.Log(getFullName(obj.transform));
                    Vector3 pos = obj.transform.localPosition;
                    pos.y += fontPositionOffest;
                    obj.transform.localPosition = pos;
                }
            }
        }

        Debug.Log("CheckFontPosition END");
    }
}
