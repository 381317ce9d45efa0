/*
 * Scene-wide controller that drives periodic game systems and turns hero attribute changes into
 * floating numbers. Awake publishes it as the shared instance and OnDestroy clears it. Update
 * advances action cooldowns every sixth frame and buffs every frame. While enabled, it listens to
 * the hero's attribute and hero events; each handler spawns the TextStylePre prefab from the
 * object pool at the hero's position and passes an amount and a style code to its ExpEffect
 * component.
 */
using UnityEngine;

public class GameLogicController : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by the first handled event; Awake resets it to null.
    /// </summary>
    private Transform mHeroTransform = null;

    /// <summary>
    /// Style code passed to SetLost for non-critical HP loss.
    /// </summary>
    const int mDefaultLostValue = 4;

    static GameLogicController mInstance = null;
    public GameObject TextStylePre;
    public GameObject ItemNamePanel;
    public static GameLogicController Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
        mHeroTransform = null;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    int mFrame = 0;
    /// <summary>
    /// mFrame counts from 1 to 6. On reaching 6 it resets to 0 and UpdateCD runs, so cooldowns tick
    /// once every sixth frame while buffs update every frame.
    /// </summary>
    void Update()
    {
        mFrame = ++mFrame;
        if (mFrame > 5)
        {
            mFrame = 0;
            ActionManager.Instance.UpdateCD();
        }

        BuffManager.Instance.Update();
    }

    void OnEnable()
    {
        // Subscribes here and removes the same handlers in OnDisable, so a disabled or destroyed
        // controller stops receiving events and Hero.MyHero no longer calls into it.
        Hero.MyHero.onSetAttrWithEffect += OnSetAttrChanged;

        Hero.MyHero.onHeroEvent += HandleHeroMyHeroonHeroEvent;
    }

    void OnDisable()
    {
        Hero.MyHero.onSetAttrWithEffect -= OnSetAttrChanged;

        Hero.MyHero.onHeroEvent -= HandleHeroMyHeroonHeroEvent;
    }

    void OnSetAttrChanged(Hero.AttrEventArg arg)
    {
        if (TextStylePre == null)
        {
            return;
        }

        if (null == mHeroTransform)
        {
            mHeroTransform = Hero.MyHero.heroObj.transform;
        }

        switch (arg.type)
        {
            case Hero.E_ATTR_DATA.GOLD:
                {
                    // A gold value at int.MaxValue adds a red warning line for two seconds, then
                    // falls through to the normal gain display.
                    if (arg.newValue == int.MaxValue)
                    {
                        GameUITextLog.Instance.PushTextShow(GameConfig.GetString("MONEY_FLOW_OUT"), GameUITextLog.SYSTEM_RED, 2.0f);
                    }

                    // Only gold gains are shown; losses and unchanged values return without
                    // spawning anything.
                    if (arg.newValue <= arg.oldValue)
                    {
                        return;
                    }

                    GameObject tmpObj = null;
                    tmpObj = ObjectPool.poolHandle.CreateObject(TextStylePre, mHeroTransform.position, mHeroTransform.rotation, -1.0f);

                    if (tmpObj != null)
                    {
                        ExpEffect tmpExpEffect = tmpObj.transform.GetComponent<ExpEffect>();
                        if (tmpExpEffect != null)
                        {
                            tmpExpEffect.SetLost((arg.newValue - arg.oldValue), 3);
                        }
                    }

                    break;
                }
            case Hero.E_ATTR_DATA.HP:
                {
                    GameObject tmpObj = null;
                    tmpObj = ObjectPool.poolHandle.CreateObject(TextStylePre, mHeroTransform.position, mHeroTransform.rotation, -1.0f);

                    if (tmpObj != null)
                    {
                        ExpEffect tmpExpEffect = tmpObj.transform.GetComponent<ExpEffect>();
                        if (tmpExpEffect != null)
                        {
                            // A negative HP value is treated as damage and shown by its magnitude:
                            // -120 on a critical hit gives SetLost(120, 5), and otherwise the
                            // style is mDefaultLostValue. Zero or positive values are shown as
                            // given with style 6.
                            if (arg.newValue < 0)
                            {
                                tmpExpEffect.SetLost(-arg.newValue, (arg.isCritical ? 5 : mDefaultLostValue));
                            }
                            else
                            {
                                tmpExpEffect.SetLost(arg.newValue, 6);
                            }
                        }
                    }
                    break;
                }
            case Hero.E_ATTR_DATA.MP:
                {
                    // As with gold, only MP gains spawn a number, showing the difference; for
                    // example, 40 to 55 shows 15.
                    if (arg.newValue <= arg.oldValue)
                    {
                        return;
                    }

                    GameObject tmpObj = null;
                    tmpObj = ObjectPool.poolHandle.CreateObject(TextStylePre, mHeroTransform.position, mHeroTransform.rotation, -1.0f);

                    if (tmpObj != null)
                    {
                        ExpEffect tmpExpEffect = tmpObj.transform.GetComponent<ExpEffect>();
                        if (tmpExpEffect != null)
                        {
                            tmpExpEffect.SetLost((arg.newValue - arg.oldValue), 7);
                        }
                    }

                    break;
                }
            default:
                return;
        }
    }

    void HandleHeroMyHeroonHeroEvent(Hero.E_HERO_EVENT type)
    {
        if (TextStylePre == null)
        {
            return;
        }

        if (null == mHeroTransform)
        {
            mHeroTransform = Hero.MyHero.heroObj.transform;
        }

        switch (type)
        {
            // A dodge shows a zero amount with style 1.
            case Hero.E_HERO_EVENT.ONDODGE:
                {
                    GameObject tmpObj = null;
                    tmpObj = ObjectPool.poolHandle.CreateObject(TextStylePre, mHeroTransform.position, mHeroTransform.rotation, -1.0f);
                    if (tmpObj != null)
                    {
                        ExpEffect tmpExpEffect = tmpObj.transform.GetComponent<ExpEffect>();
                        if (tmpExpEffect != null)
                        {
                            tmpExpEffect.SetLost(0, 1);
                        }
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Spawns the ItemNamePanel prefab from the pool at the position and rotation of trans, and
    /// returns whatever the pool returns.
    /// </summary>
    public GameObject CreateItemPanel(Transform trans)
    {
        GameObject tmpObj = null;
        tmpObj = ObjectPool.poolHandle.CreateObject(ItemNamePanel, trans.position, trans.rotation, -1.0f);

        return tmpObj;
    }
}
