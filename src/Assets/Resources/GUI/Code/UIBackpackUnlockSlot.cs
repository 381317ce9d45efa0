/*
 * Shows an unlock button for one line of the current backpack page and buys backpack space through
 * a confirm dialog. CheckLock runs on Start, on enable and on every hero item change. It shows the
 * button while the line is locked and makes it clickable only when SizeOfBackpack equals page*4 +
 * line, so lines can only be bought in order. A click prices size+1 from UnlockbagBD and asks for
 * confirmation. HandleUnlockBag then re-checks order and funds, listens for the server reply and
 * requests a new page. A successful reply bumps the size and broadcasts an item change, which
 * reruns CheckLock.
 */
using UnityEngine;

public class UIBackpackUnlockSlot : MonoBehaviour
{
    public int indexOfBagLine = 0;
    public UIButtonEvent m_button;
    public UISprite m_background;

    private void Start()
    {
        m_button.onClickHandler += OnEventClick;

        CheckLock();
    }

    private void OnEventClick()
    {
        if (Hero.MyHero.HeroBackpack.IsLock(Hero.MyHero.CurIndexOfBagForBackpack, indexOfBagLine * 4))
        {
            int sizeOfNext = Hero.MyHero.HeroBackpack.SizeOfBackpack + 1;

            UnlockbagBase bd;

            if (!GameConfig.Instance.UnlockbagBD.DicMap.TryGetValue(sizeOfNext, out bd))
            {
                return;
            }

            string strMoney = string.Empty;
            // If both prices are set, the diamond text overwrites the gold text, so the prompt
            // names one currency.
            if (bd.nGold > 0)
            {
                strMoney = bd.nGold.ToString() + GameConfig.GetString("LBL_MONEY");
            }
            if (bd.nVipGold > 0)
            {
                strMoney = bd.nVipGold.ToString() + GameConfig.GetString("LBL_DIAMOND");
            }
            GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("PAY_UNLOCK_BAG"), strMoney), HandleUnlockBag, false);
        }
    }

    private void OnEnable()
    {
        CheckLock();

        Hero.MyHero.onHeroItemChanged += CheckLock;
    }

    private void OnDisable()
    {
        Hero.MyHero.onHeroItemChanged -= CheckLock;
    }

    public void CheckLock()
    {
        int beginIndex = Hero.MyHero.CurIndexOfBagForBackpack * 4 + indexOfBagLine;
        bool isLock = Hero.MyHero.HeroBackpack.IsLock(Hero.MyHero.CurIndexOfBagForBackpack, indexOfBagLine * 4);

        m_button.gameObject.SetActive(isLock);
        
        if (isLock)
        {
            int sizeOfBag = Hero.MyHero.HeroBackpack.SizeOfBackpack;
            if (sizeOfBag != beginIndex)
            {
                m_button.SetDisable(true);
                m_background.enabled = true;
            }
            else
            {
                m_button.SetDisable(false);
                m_background.enabled = false;
            }
        }
    }

    public bool HandleUnlockBag(bool bYes)
    {
        if (!bYes)
        {
            return true;
        }

        int sizeOfNext = Hero.MyHero.HeroBackpack.SizeOfBackpack + 1;
        // Re-checks that this line is still next in order, because the size may have changed while
        // the box was open.
        if (Hero.MyHero.HeroBackpack.SizeOfBackpack != Hero.MyHero.CurIndexOfBagForBackpack * 4 + indexOfBagLine)
        {
            return true;
        }

        UnlockbagBase bd;

        if (!GameConfig.Instance.UnlockbagBD.DicMap.TryGetValue(sizeOfNext, out bd))
        {
            return true;
        }

        // Each currency is checked on its own, so a price in both needs enough of each.
        if (Hero.MyHero.Gold < bd.nGold)
        {
            GameUIMessageBox.Instance.DoNotEnoughMoneyBox(bd.nGold-Hero.MyHero.Gold);
            return true;
        }
        if (Hero.MyHero.VipGold < bd.nVipGold)
        {
            GameUIMessageBox.Instance.DoNotEnoughVipGold();
            return true;
        }
        // Subscribes only after every check passes. The handler removes itself only on
        // UNLOCK_BAG_OK, so other event types leave it attached.
        MultiplayManager.Instance.onMPEvent += HandleMultiplayManagerInstanceonMPEvent;

        Game.Instance.RequestAddBagpage();
        GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
        return true;
    }

    void HandleMultiplayManagerInstanceonMPEvent(MPEventArgs args)
    {

        if (args.Type == MPETypes.UNLOCK_BAG_OK)
        {
            MultiplayManager.Instance.onMPEvent -= HandleMultiplayManagerInstanceonMPEvent;
            GameUIMessageBox.HideWaitingBox();
            // A UID of 1 takes the success path: the local size grows by one, and the broadcast
            // reruns CheckLock on every enabled slot.
            if (args.UID == 1)
            {
                Hero.MyHero.HeroBackpack.SizeOfBackpack++;
                Hero.MyHero.BoardCastItemChanged();
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("PAY_UNLOCK_BAG_OK"), null);
            }
            else
            {
                GameUIMessageBox.DoMessageOKBox("You failed !", null);
            }
        }
    }
}
