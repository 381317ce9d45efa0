/*
 * Shows one slot of the daily reward panel: a day caption, the reward item's icon, name, count and
 * background, and the claim button's state. It reads the item and state for its slot index from
 * EveryDayRewardData.instance, and redraws when MultiplayManager raises UPDATE_DAYREWARD_SLOT.
 */
using UnityEngine;

public class EveryDayRewardSlot : MonoBehaviour
{
    /// <summary>
    /// Slots 0 to 6 map to Monday through Sunday; any other value gets the extra reward caption.
    /// </summary>
    public int slot = 0;

    public UISprite icon = null;
	public UIWidget background = null;
	public UILabel label = null;
	public UILabel CountLabel = null;
	public UILabel DayLabel = null;
	public UISprite iconShade = null;

	public GameObject Button = null;

	protected EveryDayItem mItem = null;

	/// <summary>
	/// Last state pushed to the button; because it starts at -1, an observed state of -1 on the
	/// first update is never sent.
	/// </summary>
	protected int Buttonstate = -1;

	protected int observedButtonstate
	{
		get { return EveryDayRewardData.instance == null ? -1 : EveryDayRewardData.instance.GetState(slot); }
	}

	protected EveryDayItem observedItem
	{
		get { return EveryDayRewardData.instance == null ? null : EveryDayRewardData.instance.GetItem(slot); }
	}

	void Start () 
	{
		string Day;
		switch (slot)
		{
		case 0:
			// The day name is wrapped in an NGUI colour tag that [-] closes; the extra reward
			// caption gets no colour.
			Day = "[41b10a]" + GameConfig.GetString("Monday") + "[-]";
			break;
		case 1:
			Day = "[41b10a]" + GameConfig.GetString("Tuesday") + "[-]";
			break;	
		case 2:
			Day = "[41b10a]" + GameConfig.GetString("Wednesday") + "[-]";
			break;			
		case 3:
			Day = "[41b10a]" + GameConfig.GetString("Thursday") + "[-]";
			break;
		case 4:
			Day = "[41b10a]" + GameConfig.GetString("Friday") + "[-]";
			break;
		case 5:
			Day = "[41b10a]" + GameConfig.GetString("Saturday") + "[-]";
			break;
		case 6:
			Day = "[41b10a]" + GameConfig.GetString("Sunday") + "[-]";
			break;
		default:
			Day = GameConfig.GetString("ExtraReward");
			break;			
		}
		DayLabel.text = Day;
		UpdateItem();
		// Subscribing here and unsubscribing in OnDestroy stops the shared manager from calling
		// into a destroyed slot.
		MultiplayManager.Instance.onMPEvent += MPEventFunction;
	}

	void OnDestroy ()
	{
		MultiplayManager.Instance.onMPEvent -= MPEventFunction;
	}

	void MPEventFunction(MPEventArgs args)
	{
		if(args.Type == MPETypes.UPDATE_DAYREWARD_SLOT)
		{
			UpdateItem();
		}
	}

	/// <summary>
	/// Redraws only what changed since the last call, comparing the observed item by reference with
	/// mItem and the observed state with Buttonstate.
	/// </summary>
	void UpdateItem()
	{
		EveryDayItem observed = this.observedItem;
		
		if (mItem != observed)
		{
			mItem = observed;
			
			ItemBase baseitem = observed == null ? null : observed.item;
			
			if (icon != null)
			{
				if (baseitem == null || baseitem.iconAtlas == null)
				{
					icon.enabled = false;
				}
				else
				{
					icon.atlas = baseitem.iconAtlas;
					icon.spriteName = baseitem.iconName;
					icon.enabled = true;
					icon.MakePixelPerfect();
				}			
			}
			if (label != null)
			{
				if (baseitem == null)
				{
					label.text = "";
				}
				else if (baseitem.uid != 777777)
				{
					label.text = baseitem.name;
				}
				else
				{
					// For uid 777777 the amount goes in front of the name, so num 3 gives "3"
					// followed by the name, and the count label stays hidden.
					label.text = mItem.num.ToString() + baseitem.name;
				}
				label.enabled = baseitem != null;
			}
			if (CountLabel != null)
			{
				// The count label appears only for amounts above 1.
				if (baseitem != null && mItem.num > 1 && baseitem.uid != 777777)
				{
					CountLabel.text = mItem.num.ToString();
					CountLabel.enabled = true;
				}
				else
				{
					CountLabel.enabled = false;					
				}
			}
			
			if (background != null)
			{
				background.color = baseitem == null ? Color.white : baseitem.iconColor;
				if (baseitem != null)
				{
					background.enabled = true;
				}
				else
				{
					background.enabled = false;
				}
			}
		}
		int state = observedButtonstate;
		
		if (Buttonstate != state)
		{
			Buttonstate = state;
			
			if (Button != null)
			{
				Button.GetComponent<EveryDayRewardButton>().setButtonType(state);			
			}
			
			if (iconShade != null)
			{
				iconShade.gameObject.SetActive(false);
			}
		}
	}
}
