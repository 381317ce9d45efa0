/*
 * Drives music and sound volume bars and a row of quality checkboxes. Each widget registers itself
 * by index in a static dictionary on Awake. A click lights the matching bars through SetVoice and,
 * for volume bars, sets the volume to index times 0.05. GameUISettings also calls SetVoice to
 * redraw the bars when the panel opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonUIGameSettings : MonoBehaviour 
{
	public enum PROGRESS_STYLE
	{
        MUSIC,  //背景
        SOUND,  //声音
        CHECK,  //质量
	}
	
	public static Dictionary<int,ButtonUIGameSettings> musicDict = new Dictionary<int,ButtonUIGameSettings>();
	public static Dictionary<int,ButtonUIGameSettings> soundDict = new Dictionary<int,ButtonUIGameSettings>();
    public static Dictionary<int, ButtonUIGameSettings> checkDict = new Dictionary<int, ButtonUIGameSettings>();
	
	/// <summary>
	/// Volume bars light every key at or below nIndex, while checkboxes select only the key equal
	/// to it. Example: 20 music bars at volume 0.75 give nIndex 15, lighting keys 0 to 15. A widget
	/// registered at key 0 is required, because the indexer throws otherwise.
	/// </summary>
	public static void SetVoice(PROGRESS_STYLE nSytle,float nIndex)
	{
		switch(nSytle)
		{
		case PROGRESS_STYLE.MUSIC:
			musicDict[0].imgBar.enabled = true;
			foreach(var d in musicDict)
			{
				if(d.Key <= nIndex)
				{
					d.Value.imgBar.enabled = true;
				}
				else
				{
					d.Value.imgBar.enabled = false;
				}
			}
			break;
		case PROGRESS_STYLE.SOUND:
			soundDict[0].imgBar.enabled = true;
			foreach(var d in soundDict)
			{
				if(d.Key <= nIndex)
				{
					d.Value.imgBar.enabled = true;
				}
				else
				{
					d.Value.imgBar.enabled = false;
				}
			}
			break;
		case PROGRESS_STYLE.CHECK:  
            checkDict[0].imgBar.spriteName = "checkbox_selected";
            foreach (var d in checkDict)
			{
				if(d.Key == nIndex)
				{
                    d.Value.imgBar.spriteName = "checkbox_selected";
				}
				else
				{
                    d.Value.imgBar.spriteName = "checkbox_normal"; 
				}
			}
			break;
		}
	}
	
	public UISprite imgBar;
	public int index;
	public PROGRESS_STYLE style;
	// Use this for initialization
	void Awake () 
	{
		switch(style)
        {
            case PROGRESS_STYLE.MUSIC:
                imgBar.enabled = false;
                musicDict[index] = this;
				break;
            case PROGRESS_STYLE.SOUND:
                imgBar.enabled = false;
                soundDict[index] = this;
				break;
            case PROGRESS_STYLE.CHECK:
                checkDict[index] = this;
				break;
		}
	}
	
	/// <summary>
	/// The destruction of any single widget clears all three registries.
	/// </summary>
	void OnDestroy()
	{
		musicDict.Clear();
		soundDict.Clear();
		checkDict.Clear();
	}
	
	public void OnClick()
	{
		SetVoice(style,index);
		switch(style)
		{
		case PROGRESS_STYLE.MUSIC:
			// Index 20 gives full volume 1.0 and index 10 gives 0.5.
			SoundManager.Instance.SetMusicVolume(((float)index) * 0.05f);
			break;
		case PROGRESS_STYLE.SOUND:
			SoundManager.Instance.SetSoundVolume(((float)index) * 0.05f);
			break;
		case PROGRESS_STYLE.CHECK:
			break;
		}
	}
}
