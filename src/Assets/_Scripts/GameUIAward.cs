/*
 * Runs the lottery award panel. Twenty prize cells are filled for the chosen box, a draw request
 * goes to the server, and the reply string reaches LoadDictionary. A focus sprite then steps from
 * cell to cell: it speeds up, runs at constant speed, slows onto the target cell, flickers, and
 * finally the result screen opens. isStart blocks a second draw and closing from the moment a
 * request is sent until PlayInit clears it. position indexes map, the icon lists and list
 * together. Start must build map before SetShow moves the focus. The component registers itself as
 * the shared instance in Awake, and it listens for award-count events to refresh the
 * remaining-chance text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameUIAward : MonoBehaviour
{
	/// <summary>
	/// The chosen box sets the price, request id and prize list; DailyReward spends draw chances
	/// rather than VipGold.
	/// </summary>
	public enum BoxState
	{
		Copper=0,
		Silver,
		Gold,
        DailyReward,
	}

	private enum ScreenState
	{
		CHOOSE_SCREEN = 0,
		AWARD_SCREEN = 1,
		RESULT_SCREEN = 2,
		BAG_SCREEN = 3,
    }

    private static GameUIAward mInstance;

    public GameObject root;
    public GameObject ChooseScreen;
    public GameObject AwardScreen;
    public GameObject ResultScreen;

    private BoxState chooseBox;
    public UILabel copperCoin;
    public UILabel silverCoin;
    public UILabel goldCoin;

    public UILabel title;
    public UILabel titleCopper;
    public UILabel titleSilver;
    public UILabel titleGold;
    public UILabel infoCopper;
    public UILabel infoSilver;
    public UILabel infoGold;
    public UILabel chooseCopper;
    public UILabel chooseSilver;
    public UILabel chooseGold;
    public UILabel resultTitle;
    public UILabel resultGet;
	public UILabel awardStart;
	public UILabel awardTitle;
	public UILabel awardInfo;
	public UILabel awardPrice;
	public UILabel awardUserMoney;
	public UILabel awardShow;
	public UILabel awardTips;

	/// <summary>
	/// Focus target for each cell, in the same index order as iconImg, iconName, iconQuality and
	/// list.
	/// </summary>
	private List<Vector3> map = new List<Vector3>();
	private List<UISprite> iconImg = new List<UISprite>();
	private List<UILabel> iconName = new List<UILabel>();
    private List<UISprite> iconQuality = new List<UISprite>();
	/// <summary>
	/// Prizes now shown in the cells; each Id is compared with targPosition to find where the spin
	/// stops.
	/// </summary>
	private List<LotteryAwardManagerBase> list = new List<LotteryAwardManagerBase>();

    /// <summary>
    /// Cell under the focus; it wraps modulo map.Count.
    /// </summary>
    private int position = 0;
    private bool isStart = false;
    /// <summary>
    /// Seconds of the speeding-up phase.
    /// </summary>
    private int startTime = 1;
    /// <summary>
    /// Minimum seconds at full speed before the spin may start slowing.
    /// </summary>
    private int constTime = 2;
    private int targPosition = 0;
    /// <summary>
    /// InvokeRepeating period of PlayAnimation, and also the amount updateTime changes by on each
    /// call.
    /// </summary>
    private float frame = 0.001f;
    /// <summary>
    /// Step interval at the start of a spin, in seconds.
    /// </summary>
    private float frameStart = 0.2f;
    /// <summary>
    /// Shortest step interval, used during the constant phase.
    /// </summary>
    private float frameConst = 0.01f;
    /// <summary>
    /// Longest step interval the slowing phase reaches.
    /// </summary>
    private float frameSlow = 0.4f;

    public UISprite award0;
    public UILabel awardName0;
    public UISprite awardQuality0;
    public UISprite award1;
    public UILabel awardName1;
    public UISprite awardQuality1;
    public UISprite award2;
    public UILabel awardName2;
    public UISprite awardQuality2;
    public UISprite award3;
    public UILabel awardName3;
    public UISprite awardQuality3;
    public UISprite award4;
    public UILabel awardName4;
    public UISprite awardQuality4;
    public UISprite award5;
    public UILabel awardName5;
    public UISprite awardQuality5;
    public UISprite award6;
    public UILabel awardName6;
    public UISprite awardQuality6;
    public UISprite award7;
    public UILabel awardName7;
    public UISprite awardQuality7;
    public UISprite award8;
    public UILabel awardName8;
    public UISprite awardQuality8;
    public UISprite award9;
    public UILabel awardName9;
    public UISprite awardQuality9;
    public UISprite award10;
    public UILabel awardName10;
    public UISprite awardQuality10;
    public UISprite award11;
    public UILabel awardName11;
    public UISprite awardQuality11;
    public UISprite award12;
    public UILabel awardName12;
    public UISprite awardQuality12;
    public UISprite award13;
    public UILabel awardName13;
    public UISprite awardQuality13;
    public UISprite award14;
    public UILabel awardName14;
    public UISprite awardQuality14;
    public UISprite award15;
    public UILabel awardName15;
    public UISprite awardQuality15;
    public UISprite award16;
    public UILabel awardName16;
    public UISprite awardQuality16;
    public UISprite award17;
    public UILabel awardName17;
    public UISprite awardQuality17;
    public UISprite award18;
    public UILabel awardName18;
    public UISprite awardQuality18;
    public UISprite award19;
    public UILabel awardName19;
    public UISprite awardQuality19;

    /// <summary>
    /// Last draw reply split on commas: [0] target prize Id, [1] item id, [2] count.
    /// </summary>
    private string[] awardData;
    public UISprite focus;
    private AWARD_STATE awardState;
    /// <summary>
    /// Start time of the current phase.
    /// </summary>
    private float time = 0;
    private float lastTime = 0;
    /// <summary>
    /// Current interval between focus steps.
    /// </summary>
    private float updateTime = 0;
    /// <summary>
    /// Time of the last focus step or flicker toggle.
    /// </summary>
    private float lastUpdateTime = 0;
    /// <summary>
    /// Number of focus toggles done in the flicker phase.
    /// </summary>
    private int flickerTime = 0;

    private float curTime = 0;

    /// <summary>
    /// Spin phases, run in declared order from START to SHOW.
    /// </summary>
    private enum AWARD_STATE
    {
        START = 0,
        CONST,
        SLOW,
        FLICKER,
        SHOW,
    }

    private int awardAllNum = 0;

    public UILabel resultMessage;
    public UILabel resultNum;
    public UISprite resultIcon;
    public UISprite resultQuality;

    public static GameUIAward Instance
    {
        get { return GameUIAward.mInstance; }
    }

    void Awake()
    {
        // Instance stays null until this runs and is null again after OnDestroy.
        GameUIAward.mInstance = this;
    }

    void OnDestroy()
    {
        GameUIAward.mInstance = null;
        map = null;
        CancelInvoke("PlayAni");
        // Removes the handler added in Start so the manager no longer calls into a destroyed
        // component.
        MultiplayManager.Instance.onMPEvent -= this.OnMPEventHandler;
    }

    // Use this for initialization
    void Start()
    {
        // setMap has to run first, because SetShow opens the panel through SetPosition, which
        // indexes map.
        setMap();
        SetCoin();
        // SetShow acts only on a change, so this closes root only when it starts active.
        SetShow(false);

        MultiplayManager.Instance.onMPEvent += this.OnMPEventHandler;
    }

    private void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case (MPETypes.CONTINUOUSAWARDCOUNT_REFRESH):
                {
                    // The remaining-chance text is refreshed only while the award screen is
                    // visible.
                    if (AwardScreen.activeSelf)
                    {
                        this.awardUserMoney.text = string.Format(GameConfig.GetString("AWARD_INFO_LEFTTIME"), Hero.MyHero.ContinuousAwardCount);
                    }
                    break;

                }
        }
    }

	public void SetShow( bool bValue )
	{
        // Repeated calls with the same value do nothing, so the reset below happens only when the
        // panel opens.
        if (root.activeSelf != bValue)
        {
            root.SetActive(bValue);
            if (bValue)
            {
                SetStaticInfo();
                position = 0;
                SetPosition();
                // Clears any unfinished draw lock and stops a spin left running.
                PlayInit();
                ChooseScreen.SetActive(false);
                AwardScreen.SetActive(false);
                ResultScreen.SetActive(false);
                // The panel always opens on the daily reward, which brings the award screen back
                // after the hides above.
                ButtonChooseBox(BoxState.DailyReward);
            }
        }
	}

    public bool IsShow()
    {
        if (root != null && root.activeSelf)
        {
            return true;
        }
        return false;
    }

    public void ButtonChooseBox( BoxState mValue )
    {
        // Remembered for ButtonStartAword, which picks the request id and price from it.
        chooseBox = mValue;
        SetAwardInfo(chooseBox);
        AwardScreen.SetActive(true);
        ChooseScreen.SetActive(false);
    }
    
    // SetCoin
    void SetCoin() 
    {
        copperCoin.text = AwardData.Instance.GetCopperCoin();
        silverCoin.text = AwardData.Instance.GetSilverCoin();
        goldCoin.text = AwardData.Instance.GetGoldCoin();
    }

    // SetInfo
	void SetStaticInfo()
    {
        title.text = GameConfig.GetString("AWARD_TITLE");
        titleCopper.text = GameConfig.GetString("AWARD_STYLETITLE_COPPER");
        titleSilver.text = GameConfig.GetString("AWARD_STYLETITLE_SILVER");
        titleGold.text = GameConfig.GetString("AWARD_STYLETITLE_GOLD");
        infoCopper.text = GameConfig.GetString("AWARD_INFO_COPPER");
        infoSilver.text = GameConfig.GetString("AWARD_INFO_SILVER");
        infoGold.text = GameConfig.GetString("AWARD_INFO_GOLD");
        chooseCopper.text = GameConfig.GetString("AWARD_CHOOSE");
        chooseSilver.text = GameConfig.GetString("AWARD_CHOOSE");
        chooseGold.text = GameConfig.GetString("AWARD_CHOOSE");
        awardStart.text = GameConfig.GetString("AWARD_START");
		awardShow.text = GameConfig.GetString("AWARD_INFO_SHOW");
		resultTitle.text = GameConfig.GetString("AWARD_INFO_CONGRATULATION");
        resultGet.text = GameConfig.GetString("AWARD_GET");

        // The tip shows the current and next count, capped at 3. Example: 1 gives (1, 2), while 3
        // or 5 gives (3, 3).
        int nCurTimes = Hero.MyHero.ContinuousAwardCount;
        int nNextTimes = nCurTimes + 1;
        if (nCurTimes >= 3)
        {
            nCurTimes = nNextTimes = 3;
        }

        awardTips.text = string.Format(GameConfig.GetString("AWARD_TIPS123"), nCurTimes, nNextTimes);
    }

    // close
    public void ButtonAwardClose() {
        // Closing is refused while a draw is running.
        if (!this.isStart)
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
    }

    // StartAword
    public void ButtonStartAword() {
        if (isStart) return;
        if (Hero.MyHero.HeroBackpack.IsFull())
        {
            string message = GameConfig.GetString("BACKPACK_FULL");
            GameUIMessageBox.DoMessageOKBox(message, null);
            return;
        }
        string id = string.Empty;
        int vipGold = 0;
        // A price that fails to parse leaves vipGold at 0, so the gold check below never blocks
        // that box.
        switch (chooseBox)
        {
            case BoxState.Copper:
                {
                    id = AwardData.Instance.GetCopperID();
                    int.TryParse(AwardData.Instance.GetCopperCoin(), out vipGold);
                }
                break;
            case BoxState.Silver:
                {
                    id = AwardData.Instance.GetSilverID();
                    int.TryParse(AwardData.Instance.GetSilverCoin(), out vipGold);
                }
                break;
            case BoxState.Gold:
                {
                    id = AwardData.Instance.GetGoldID();
                    int.TryParse(AwardData.Instance.GetGoldCoin(), out vipGold);
                }
                break;
            case BoxState.DailyReward:
                {
                    // The daily draw has its own chance check and skips the VipGold check.
                    ButtonStartDailyAward();
                    return;
                }

        }
        if (Hero.MyHero.VipGold < vipGold)
        {
            GameUIMessageBox.Instance.DoNotEnoughVipGold();
            return;
        }
        // With no connection nothing is sent and isStart stays false, so the button can be pressed
        // again.
        if(Game.Instance.Connected)
        {
            Dictionary<byte, object> dict = new Dictionary<byte, object>();
            dict.Add((byte)102, id);
            Game.Instance.SendToServer(162, dict, false);
            // The lock is set before the reply arrives and is cleared by PlayInit on a malformed
            // reply or when the result is collected.
            this.isStart = true;
            this.awardStart.color = Color.gray;
        }
    }

    // StartDailyAward
    public void ButtonStartDailyAward()
    { 
        // At least one remaining chance is needed to draw.
        if(Hero.MyHero.ContinuousAwardCount < 1)
        {
            string tipMessage = GameConfig.GetString("AWARD_DAILY_NOCHANCE");
            GameUIMessageBox.DoMessageOKBox(tipMessage, null);
            return;
        }

        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        // The daily draw is sent under key 119 with value 0, while the box draw uses key 102 with
        // the box id; both use message code 162.
        dict.Add((byte)119, 0);
        Game.Instance.SendToServer(162, dict, false);
        this.isStart = true;
        this.awardStart.color = Color.gray;
    }

	/// <summary>
	/// The order of the Add calls defines each cell's index, and map gets one entry per icon, which
	/// makes twenty.
	/// </summary>
	void setMap()
	{
		iconImg.Add( award0 );
		iconImg.Add( award1 );
		iconImg.Add( award2 );
		iconImg.Add( award3 );
		iconImg.Add( award4 );
		iconImg.Add( award5 );
		iconImg.Add( award6 );
		iconImg.Add( award7 );
		iconImg.Add( award8 );
		iconImg.Add( award9 );
		iconImg.Add( award10 );
		iconImg.Add( award11 );
		iconImg.Add( award12 );
		iconImg.Add( award13 );
		iconImg.Add( award14 );
		iconImg.Add( award15 );
		iconImg.Add( award16 );
		iconImg.Add( award17 );
		iconImg.Add( award18 );
		iconImg.Add( award19 );

		iconName.Add( awardName0 );
		iconName.Add( awardName1 );
		iconName.Add( awardName2 );
		iconName.Add( awardName3 );
		iconName.Add( awardName4 );
		iconName.Add( awardName5 );
		iconName.Add( awardName6 );
		iconName.Add( awardName7 );
		iconName.Add( awardName8 );
		iconName.Add( awardName9 );
		iconName.Add( awardName10 );
		iconName.Add( awardName11 );
		iconName.Add( awardName12 );
		iconName.Add( awardName13 );
		iconName.Add( awardName14 );
		iconName.Add( awardName15 );
		iconName.Add( awardName16 );
		iconName.Add( awardName17 );
		iconName.Add( awardName18 );
		iconName.Add( awardName19 );

        iconQuality.Add(awardQuality0);
        iconQuality.Add(awardQuality1);
        iconQuality.Add(awardQuality2);
        iconQuality.Add(awardQuality3);
        iconQuality.Add(awardQuality4);
        iconQuality.Add(awardQuality5);
        iconQuality.Add(awardQuality6);
        iconQuality.Add(awardQuality7);
        iconQuality.Add(awardQuality8);
        iconQuality.Add(awardQuality9);
        iconQuality.Add(awardQuality10);
        iconQuality.Add(awardQuality11);
        iconQuality.Add(awardQuality12);
        iconQuality.Add(awardQuality13);
        iconQuality.Add(awardQuality14);
        iconQuality.Add(awardQuality15);
        iconQuality.Add(awardQuality16);
        iconQuality.Add(awardQuality17);
        iconQuality.Add(awardQuality18);
        iconQuality.Add(awardQuality19);

        for (int i = 0; i < iconImg.Count; i++)
        {
            // Parent position plus own position gives the sprite's place in its grandparent's
            // space, as long as the parent has no rotation or scale. The focus lands on the cell
            // when it shares that grandparent.
            map.Add(iconImg[i].transform.parent.transform.localPosition + iconImg[i].transform.localPosition);
        }
	}

	void SetAwardInfo(BoxState choose)
	{
        // The daily branch returns early, so only box lists reach the copy and fill below.
        List<LotteryAwardManagerBase> mList = null;
        switch (choose)
        {
            case BoxState.Copper:
                {
                    awardTitle.text =  GameConfig.GetString("AWARD_STYLETITLE_COPPER");
                    awardInfo.text = GameConfig.GetString("AWARD_INFO_COPPER");
                    // The price sits inside an NGUI colour tag, [00e0ff] ... [-].
                    awardPrice.text = GameConfig.GetString("AWARD_INFO_PRICE") + " [00e0ff]" + AwardData.Instance.GetCopperCoin() + "[-] " + GameConfig.GetString("AWARD_UNIT");
                    mList = GameConfig.Instance.LotteryAwardDB.GetCopperList();
                }
                break;
            case BoxState.Silver:
                {
                    awardTitle.text = GameConfig.GetString("AWARD_STYLETITLE_SILVER");
                    awardInfo.text = GameConfig.GetString("AWARD_INFO_SILVER");
                    awardPrice.text = GameConfig.GetString("AWARD_INFO_PRICE") + " [00e0ff]" + AwardData.Instance.GetSilverCoin() + "[-] " + GameConfig.GetString("AWARD_UNIT");
                    mList = GameConfig.Instance.LotteryAwardDB.GetSilverList();
                }
                break;
            case BoxState.Gold:
                {
                    awardTitle.text = GameConfig.GetString("AWARD_STYLETITLE_GOLD");
                    awardInfo.text = GameConfig.GetString("AWARD_INFO_GOLD");
                    awardPrice.text = GameConfig.GetString("AWARD_INFO_PRICE") + " [00e0ff]" + AwardData.Instance.GetGoldCoin() + "[-] " + GameConfig.GetString("AWARD_UNIT");
                    mList = GameConfig.Instance.LotteryAwardDB.GetGoldList();
                }
                break;
            case BoxState.DailyReward:
                {
                    RefreshDailyAward();
                   
                    return;
                }
        }
        // Box draws show the player's VipGold here; the daily view shows remaining chances
        // instead.
        awardUserMoney.text = Hero.MyHero.VipGold.ToString();
        list.Clear();
        
        // The prize list must have no more than twenty entries, because each index also addresses
        // a cell.
        for (int i = 0; i < mList.Count; ++i)
        {
            LotteryAwardManagerBase temp = new LotteryAwardManagerBase();
            temp.Id = mList[i].Id;
            temp.Name = mList[i].Name;
            temp.Icon = mList[i].Icon;
            temp.Quality = mList[i].Quality;
            list.Add(temp);
        }

        int quality = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // The atlas is found by sprite name; if none matches, the cell sprite is blanked.
            iconImg[i].atlas = GameConfig.Instance.IconSet.FindAtlasBySpriteName(list[i].Icon);
            if (iconImg[i].atlas != null) 
            {
                iconImg[i].spriteName = list[i].Icon;
                iconImg[i].MakePixelPerfect();
            }
            else
            {
                iconImg[i].spriteName = string.Empty;
            }
            // Only cells 0, 5, 10 and 15 get a name label, and the other labels are cleared.
            if (i % 5 == 0)
                iconName[i].text = list[i].Name;
            else
                iconName[i].text = string.Empty;
            quality = 0;
            // An unparsable quality falls back to 0 before the colour is looked up.
            int.TryParse(list[i].Quality, out quality);
            iconQuality[i].color = Tools.GetColorByQuality(quality);
        }
    }

    void RefreshDailyAward()
    {
        awardUserMoney.text = string.Format(GameConfig.GetString("AWARD_INFO_LEFTTIME"), Hero.MyHero.ContinuousAwardCount);
        
        var tmpList = EveryDayRewardData.instance.GetDailyAward();
        list.Clear();
        
        for (int i = 0; i < tmpList.Length; ++i)
        {
            // Daily prizes get their atlas and sprite straight from the item definition, with no
            // name lookup.
            iconImg[i].atlas = tmpList[i].baseItem.iconAtlas;
            iconImg[i].spriteName = tmpList[i].baseItem.iconName;
            iconImg[i].MakePixelPerfect();
            if (i % 5 == 0)
                iconName[i].text = tmpList[i].baseItem.name;
            else
                iconName[i].text = string.Empty;

            iconQuality[i].color = tmpList[i].ItemColor;

            LotteryAwardManagerBase temp = new LotteryAwardManagerBase();
            // Daily Ids are the cell indexes "0", "1", ..., so a daily reply's target must be a
            // cell index. Box Ids come from the lottery table.
            temp.Id = i.ToString();
            temp.Name = tmpList[i].baseItem.name;
            temp.Icon = tmpList[i].baseItem.iconName;
            temp.Quality = "0";
            list.Add(temp);
        }
    }

    // receive Message
    public void LoadDictionary(Dictionary<byte, object> dict)
    {
        foreach (KeyValuePair<byte, object> pair in dict)
        {
            // Only key 9 is used, and its value is the comma-separated draw result.
            switch (pair.Key)
            {
                case 9:
                {
                    AnalysisAwardData(pair.Value.ToString());
					break;
                }
                    
            }
        }
    }
    void AnalysisAwardData(string mValue)
    {
        awardData = mValue.Split(',');
        // Exactly three fields start the spin. Example: "7,1001,3" stops on Id 7 and shows item
        // 1001 with count 3. Any other shape goes to PlayInit, which unlocks the panel.
        if (awardData != null && awardData.Length == 3)
		{
            awardState = AWARD_STATE.START;
            lastTime = Time.time;
            updateTime = frameStart;
			// An unparsable target leaves targPosition at 0.
			int.TryParse(awardData[0],out targPosition);
            InvokeRepeating("PlayAnimation", 0, frame);
		}
        else
        {
            PlayInit();
        }

        // Runs on both paths, replacing the price label with the remaining chances.
        awardPrice.text = string.Format(GameConfig.GetString("AWARD_INFO_LEFTTIME"), Hero.MyHero.ContinuousAwardCount);
    }

    void PlayInit()
    {
        isStart = false;
        awardStart.color = Color.white;
        CancelInvoke("PlayAnimation");
    }

    void PlayAnimation()
    {
        curTime = Time.time;
        awardAllNum = map.Count;
        // The focus steps forward once per elapsed interval, and it stays still in the flicker and
        // show phases.
        if (curTime - lastUpdateTime >= updateTime && awardState != AWARD_STATE.FLICKER && awardState != AWARD_STATE.SHOW)
        {
            lastUpdateTime = curTime;

            // Adding awardAllNum keeps the sum positive before the modulo; with 20 cells, position
            // 19 steps to 0.
            position = (position + 1 + awardAllNum) % awardAllNum;
            SetPosition();
        }

        switch (awardState)
        {
            case AWARD_STATE.START:
                {
                    // Each call shortens the interval by frame, down to frameConst. Going from 0.2
                    // to 0.01 takes 190 calls.
                    updateTime = updateTime - frame;
                    if (updateTime <= frameConst)
                    {
                        updateTime = frameConst;
                    }
                    if (curTime - lastTime >= startTime)
                    {
                        updateTime = frameConst;
                        awardState = AWARD_STATE.CONST;
                        lastTime = curTime;
                    }

                    break;
                }
            case AWARD_STATE.CONST:
                {
                    if (curTime - lastTime >= constTime)
                    {
                        // The check looks at the cell ten steps behind the focus. With 20 cells
                        // and the focus at 3 it reads cell 13, so a match leaves the target ten
                        // forward steps away for the slowdown.
                        if(list[(position - 10 + awardAllNum)  %  awardAllNum].Id.Equals(targPosition.ToString()))
                            awardState = AWARD_STATE.SLOW;
                    }
                    break;
                }
            case AWARD_STATE.SLOW:
                {
                    // Each call lengthens the interval by twice frame, up to frameSlow, so the
                    // last steps become visibly slower.
                    updateTime = updateTime + frame * 2;
                    if (updateTime >= frameSlow)
                    {
                        updateTime = frameSlow;
                    }
                    // The spin stops when the focus reaches the cell whose Id is the target. list
                    // must hold an entry for every cell.
                    if (list[position].Id.Equals(targPosition.ToString()))
                    {
                        flickerTime = 0;
                        awardState = AWARD_STATE.FLICKER;
                    }
                    break;
                }
            case AWARD_STATE.FLICKER:
                {
                    if (curTime - lastUpdateTime >= 0.2f)
                    {
                        lastUpdateTime = curTime;
                        // Six toggles, one every 0.2 seconds, leave the focus in the state it had
                        // before flickering.
                        focus.enabled = focus.enabled ? false : true;
                        flickerTime++;
                        if (flickerTime >= 6)
                        {
                            awardState = AWARD_STATE.SHOW;
                        }
                    }
                    break;
                }
            case AWARD_STATE.SHOW:
                {
                    if (curTime - lastUpdateTime >= 0.2f)
                    {
                        // A count of "1" is shown as a blank label; any other value is shown as
                        // sent.
                        if (awardData[2].Equals("1"))
                        {
                            resultNum.text = string.Empty;
                        }
                        else
                        {
                            resultNum.text = awardData[2];
                        }

                        int nItemID = 0;
                        int.TryParse(awardData[1], out nItemID);
                        Debug.Log("Award Item ID " + nItemID);
                        // The backpack's temporary item is tried first, with the item database as
                        // the fallback.
                        InvGameItem pItemTmp = Hero.MyHero.HeroBackpack.GetTempItem(nItemID);
                        ItemBase itemBase = null;
                        if (pItemTmp != null)
                        {
                            itemBase = pItemTmp.baseItem;
                        }
                        else
                        {
                            itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(nItemID);
                        }

                        resultIcon.atlas = itemBase.iconAtlas;
                        if (resultIcon.atlas != null)
                        {
                            resultIcon.spriteName = itemBase.iconName;
                            resultIcon.MakePixelPerfect();
                        }
                        else
                        {
                            resultIcon.spriteName = string.Empty;
                        }
                        resultMessage.text = itemBase.name;
                        resultQuality.color = itemBase.iconColor;
                        ResultScreen.SetActive(true);
                        // The spin stops here, but isStart stays set until ButtonResultGet calls
                        // PlayInit.
                        CancelInvoke("PlayAnimation");
                    }
                    break;
                }
        }
    }

	void SetPosition()
	{
		focus.transform.localPosition = map[position];
	}

	public void ButtonResultGet()
	{
        // Clears the draw lock and restores the start label's colour.
        PlayInit();
		ResultScreen.SetActive( false );
	}

    public void ConnectNetworkGetLotteryAward()
    { 
        if(!Game.Instance.Connected)
            return;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        // Sends key 103 with an empty string under message code 162, and only while connected.
        dict.Add((byte)103, string.Empty);
        Game.Instance.SendToServer(162, dict, false);
    }

    public void UIAwardPickItem(int nItemID)
    {
        ConnectNetworkGetLotteryAward();
        int nResultItemID = 0;
        // The item removed is the one named in the second field of the last draw reply, so a reply
        // must have been processed first.
        int.TryParse(awardData[1], out nResultItemID);
        Hero.MyHero.HeroBackpack.RemoveTempItem(nResultItemID);
    }

    public void UIAwardPOnClose()
    {
    }
}
