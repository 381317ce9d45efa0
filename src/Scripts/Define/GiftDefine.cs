/*
 * Maps numeric gift type ids to TaskInfo records holding the string keys for a gift's time,
 * content, notice, title, button and description text. The instance singleton and the stringKeys
 * table are both built on first access. After that, every findKeyById call reads the same
 * dictionary and hands out the same TaskInfo objects. Most entries follow one pattern of six keys
 * sharing a prefix, while two negative ids carry only a literal button name. Asking for an id that
 * was never added logs an error and returns null instead of throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftDefine
{
    /// <summary>
    /// Content keys, one per gift type; each is copied into the content field of the matching
    /// TaskInfo built in stringKeys.
    /// </summary>
    private const string FIRST_PAY_CONTENT = "ui_gift_first_pay_content";

    private const string LEVEL_CONTENT = "ui_gift_level_content";

    private const string STORY_CONTENT = "ui_gift_story_content";

    private const string DAY_LOGIN_CONTENT = "ui_gift_day_login_content";

    private const string RANKING_CONTENT = "ui_gift_ranking_content";

    private const string GROUP_RANKING_CONTENT = "ui_gift_group_ranking_content";

    private const string EQUIP_RANKING_CONTENT = "ui_gift_equip_ranking_content";

    private const string FB_CONTENT = "ui_gift_fb_content";

    private const string SPIRIT_CONTENT = "ui_gift_spirit_content";

    private const string PAY_CONTENT = "ui_gift_pay_content";

    private const string TREASURE_CONTENT = "ui_gift_treasure_content";

    private const string V6_CONTENT = "ui_gift_v6_content";

    private const string WEEKEND_CONTENT = "ui_gift_weekend_content";

    /// <summary>
    /// Time keys; GoftGrid passes the time field to GameConfig.GetString and formats the result
    /// with the activity's start and end times.
    /// </summary>
    private const string FIRST_PAY_TIME = "ui_gift_first_pay_time";

    private const string LEVEL_TIME = "ui_gift_level_time";

    private const string STORY_TIME = "ui_gift_story_time";

    private const string DAY_LOGIN_TIME = "ui_gift_day_login_time";

    private const string RANKING_TIME = "ui_gift_ranking_time";

    private const string GROUP_RANKING_TIME = "ui_gift_group_ranking_time";

    private const string EQUIP_RANKING_TIME = "ui_gift_equip_ranking_time";

    private const string FB_TIME = "ui_gift_fb_time";

    private const string SPIRIT_TIME = "ui_gift_spirit_time";

    private const string PAY_TIME = "ui_gift_pay_time";

    private const string TREASURE_TIME = "ui_gift_treasure_time";

    private const string V6_TIME = "ui_gift_v6_time";

    private const string WEEKEND_TIME = "ui_gift_weekend_time";

    /// <summary>
    /// Notice keys, stored in each entry's notice field.
    /// </summary>
    private const string FIRST_PAY_NOTICE = "ui_gift_first_pay_notice";

    private const string LEVEL_NOTICE = "ui_gift_level_notice";

    private const string STORY_NOTICE = "ui_gift_story_notice";

    private const string DAY_LOGIN_NOTICE = "ui_gift_day_login_notice";

    private const string RANKING_NOTICE = "ui_gift_ranking_notice";

    private const string GROUP_RANKING_NOTICE = "ui_gift_group_ranking_notice";

    private const string EQUIP_RANKING_NOTICE = "ui_gift_equip_ranking_notice";

    private const string FB_NOTICE = "ui_gift_fb_notice";

    private const string SPIRIT_NOTICE = "ui_gift_spirit_notice";

    private const string PAY_NOTICE = "ui_gift_pay_notice";

    private const string TREASURE_NOTICE = "ui_gift_treasure_notice";

    private const string V6_NOTICE = "ui_gift_v6_notice";

    private const string WEEKEND_NOTICE = "ui_gift_weekend_notice";

    /// <summary>
    /// Title keys, stored in each entry's title field.
    /// </summary>
    private const string FIRST_PAY_TITLE = "ui_gift_first_pay_title";

    private const string LEVEL_TITLE = "ui_gift_level_title";

    private const string STORY_TITLE = "ui_gift_story_title";

    private const string DAY_LOGIN_TITLE = "ui_gift_day_login_title";

    private const string RANKING_TITLE = "ui_gift_ranking_title";

    private const string GROUP_RANKING_TITLE = "ui_gift_group_ranking_title";

    private const string EQUIP_RANKING_TITLE = "ui_gift_equip_ranking_title";

    private const string FB_TITLE = "ui_gift_fb_title";

    private const string SPIRIT_TITLE = "ui_gift_spirit_title";

    private const string PAY_TITLE = "ui_gift_pay_title";

    private const string TREASURE_TITLE = "ui_gift_treasure_title";

    private const string V6_TITLE = "ui_gift_v6_title";

    private const string WEEKEND_TITLE = "ui_gift_weekend_title";

    /// <summary>
    /// Button keys, stored in btnKey; ids -1 and -5 use literal button names instead of keys from
    /// this list.
    /// </summary>
    private const string FIRST_PAY_BTNKEY = "ui_gift_first_pay_btnkey";

    private const string LEVEL_BTNKEY = "ui_gift_level_btnkey";

    private const string STORY_BTNKEY = "ui_gift_story_btnkey";

    private const string DAY_LOGIN_BTNKEY = "ui_gift_day_login_btnkey";

    private const string RANKING_BTNKEY = "ui_gift_ranking_btnkey";

    private const string GROUP_RANKING_BTNKEY = "ui_gift_group_ranking_btnkey";

    private const string EQUIP_RANKING_BTNKEY = "ui_gift_equip_ranking_btnkey";

    private const string FB_BTNKEY = "ui_gift_fb_btnkey";

    private const string SPIRIT_BTNKEY = "ui_gift_spirit_btnkey";

    private const string PAY_BTNKEY = "ui_gift_pay_btnkey";

    private const string TREASURE_BTNKEY = "ui_gift_treasure_btnkey";

    private const string V6_BTNKEY = "ui_gift_v6_btnkey";

    private const string WEEKEND_BTNKEY = "ui_gift_weekend_btnkey";

    /// <summary>
    /// Describe keys, stored in each entry's describe field.
    /// </summary>
    private const string FIRST_PAY_DESCRIBE = "ui_gift_first_pay_describe";

    private const string LEVEL_DESCRIBE = "ui_gift_level_describe";

    private const string STORY_DESCRIBE = "ui_gift_story_describe";

    private const string DAY_LOGIN_DESCRIBE = "ui_gift_day_login_describe";

    private const string RANKING_DESCRIBE = "ui_gift_ranking_describe";

    private const string GROUP_RANKING_DESCRIBE = "ui_gift_group_ranking_describe";

    private const string EQUIP_RANKING_DESCRIBE = "ui_gift_equip_ranking_describe";

    private const string FB_DESCRIBE = "ui_gift_fb_describe";

    private const string SPIRIT_DESCRIBE = "ui_gift_spirit_describe";

    private const string PAY_DESCRIBE = "ui_gift_pay_describe";

    private const string TREASURE_DESCRIBE = "ui_gift_treasure_describe";

    private const string V6_DESCRIBE = "ui_gift_v6_describe";

    private const string WEEKEND_DESCRIBE = "ui_gift_weekend_describe";

    /// <summary>
    /// The payGem, dayGet, fight and hero groups each supply all six fields for one entry. The
    /// first three use negative ids and hero uses id 15. The mixed-case spelling is part of the
    /// string and must be matched exactly wherever the keys are looked up.
    /// </summary>
    private const string PAYGEM_CONTENT = "ui_gift_payGem_content";

    private const string PAYGEM_TIME = "ui_gift_payGem_time";

    private const string PAYGEM_NOTICE = "ui_gift_payGem_notice";

    private const string PAYGEM_TITLE = "ui_gift_payGem_title";

    private const string PAYGEM_BTNKEY = "ui_gift_payGem_btnkey";

    private const string PAYGEM_DESCRIBE = "ui_gift_payGem_describe";

    private const string DAYGET_CONTENT = "ui_gift_dayGet_content";

    private const string DAYGET_TIME = "ui_gift_dayGet_time";

    private const string DAYGET_NOTICE = "ui_gift_dayGet_notice";

    private const string DAYGET_TITLE = "ui_gift_dayGet_title";

    private const string DAYGET_BTNKEY = "ui_gift_dayGet_btnkey";

    private const string DAYGET_DESCRIBE = "ui_gift_dayGet_describe";

    private const string FIGHT_CONTENT = "ui_gift_fight_content";

    private const string FIGHT_TIME = "ui_gift_fight_time";

    private const string FIGHT_NOTICE = "ui_gift_fight_notice";

    private const string FIGHT_TITLE = "ui_gift_fight_title";

    private const string FIGHT_BTNKEY = "ui_gift_fight_btnkey";

    private const string FIGHT_DESCRIBE = "ui_gift_fight_describe";

    private const string HERO_CONTENT = "ui_gift_hero_content";

    private const string HERO_TIME = "ui_gift_hero_time";

    private const string HERO_NOTICE = "ui_gift_hero_notice";

    private const string HERO_TITLE = "ui_gift_hero_title";

    private const string HERO_BTNKEY = "ui_gift_hero_btnkey";

    private const string HERO_DESCRIBE = "ui_gift_hero_describe";

    /// <summary>
    /// Only the id 1 entry receives a newContent key; every other TaskInfo leaves newContent unset.
    /// </summary>
    private const string FIRST_PAY_NEW_CONTENT = "ui_gift_first_pay_new_content";

    /// <summary>
    /// Backing field for the singleton; it stays null until instance is first read.
    /// </summary>
    private static GiftDefine _instance;

    /// <summary>
    /// Creates the shared GiftDefine on the first read with a plain null check and returns that
    /// same object on every later read.
    /// </summary>
    public static GiftDefine instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GiftDefine();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The built table; it is null until stringKeys is first read and is not rebuilt or cleared
    /// anywhere in this class.
    /// </summary>
    private Dictionary<int, TaskInfo> _stringKeys;

    /// <summary>
    /// Fills the table once with nineteen entries under ids 1 to 8, 10 to 15 and -1 to -5. Id 9 is
    /// not added, so findKeyById(9) logs an error and returns null. Dictionary.Add throws
    /// ArgumentException on a repeated id, so a new entry needs an id not already used below.
    /// </summary>
    private Dictionary<int, TaskInfo> stringKeys
    {
        get
        {
            if (_stringKeys == null)
            {
                _stringKeys = new Dictionary<int, TaskInfo>();
                // Each entry is a new TaskInfo, but later lookups return these same objects, so a
                // caller that changes a returned entry changes it for every later caller.
                TaskInfo info = new TaskInfo();
                info.time = FIRST_PAY_TIME;
                info.content = FIRST_PAY_CONTENT;
                info.newContent = FIRST_PAY_NEW_CONTENT;
                info.notice = FIRST_PAY_NOTICE;
                info.title = FIRST_PAY_TITLE;
                info.btnKey = FIRST_PAY_BTNKEY;
                info.describe = FIRST_PAY_DESCRIBE;
				// Ids 1 and 11 are the only entries marked hidden. The others set false
				// explicitly, except id 2 and the button-only ids -1 and -5, which keep whatever
				// default TaskInfo gives the field.
				info.hidden = true;
                _stringKeys.Add(1, info);

                TaskInfo level = new TaskInfo();
                level.time = LEVEL_TIME;
                level.content = LEVEL_CONTENT;
                level.notice = LEVEL_NOTICE;
                level.btnKey = LEVEL_BTNKEY;
                level.title = LEVEL_TITLE;
                level.describe = LEVEL_DESCRIBE;
                // The level entry never assigns hidden, unlike its neighbours.
                _stringKeys.Add(2, level);

                TaskInfo story = new TaskInfo();
                story.time = STORY_TIME;
                story.content = STORY_CONTENT;
                story.notice = STORY_NOTICE;
                story.btnKey = STORY_BTNKEY;
                story.title = STORY_TITLE;
                story.describe = STORY_DESCRIBE;
				story.hidden = false;
                _stringKeys.Add(3, story);

                TaskInfo dayLogin = new TaskInfo();
                dayLogin.time = DAY_LOGIN_TIME;
                dayLogin.content = DAY_LOGIN_CONTENT;
                dayLogin.notice = DAY_LOGIN_NOTICE;
                dayLogin.btnKey = DAY_LOGIN_BTNKEY;
                dayLogin.title = DAY_LOGIN_TITLE;
                dayLogin.describe = DAY_LOGIN_DESCRIBE;
				dayLogin.hidden = false;
                _stringKeys.Add(4, dayLogin);

                TaskInfo ranking = new TaskInfo();
                ranking.time = RANKING_TIME;
                ranking.content = RANKING_CONTENT;
                ranking.notice = RANKING_NOTICE;
                ranking.btnKey = RANKING_BTNKEY;
                ranking.title = RANKING_TITLE;
                ranking.describe = RANKING_DESCRIBE;
				ranking.hidden = false;
                _stringKeys.Add(5, ranking);

                TaskInfo groupRanking = new TaskInfo();
                groupRanking.time = GROUP_RANKING_TIME;
                groupRanking.content = GROUP_RANKING_CONTENT;
                groupRanking.notice = GROUP_RANKING_NOTICE;
                groupRanking.btnKey = GROUP_RANKING_BTNKEY;
                groupRanking.title = GROUP_RANKING_TITLE;
                groupRanking.describe = GROUP_RANKING_DESCRIBE;
				groupRanking.hidden = false;
                _stringKeys.Add(6, groupRanking);

                TaskInfo equipRanking = new TaskInfo();
                equipRanking.time = EQUIP_RANKING_TIME;
                equipRanking.content = EQUIP_RANKING_CONTENT;
                equipRanking.notice = EQUIP_RANKING_NOTICE;
                equipRanking.btnKey = EQUIP_RANKING_BTNKEY;
                equipRanking.title = EQUIP_RANKING_TITLE;
                equipRanking.describe = EQUIP_RANKING_DESCRIBE;
				equipRanking.hidden = false;
                _stringKeys.Add(7, equipRanking);

                TaskInfo fb = new TaskInfo();
                fb.time = FB_TIME;
                fb.content = FB_CONTENT;
                fb.notice = FB_NOTICE;
                fb.btnKey = FB_BTNKEY;
                fb.title = FB_TITLE;
                fb.describe = FB_DESCRIBE;
				fb.hidden = false;
                _stringKeys.Add(8, fb);

                TaskInfo spirit = new TaskInfo();
                spirit.time = SPIRIT_TIME;
                spirit.content = SPIRIT_CONTENT;
                spirit.notice = SPIRIT_NOTICE;
                spirit.btnKey = SPIRIT_BTNKEY;
                spirit.title = SPIRIT_TITLE;
                spirit.describe = SPIRIT_DESCRIBE;
				spirit.hidden = false;
                // Spirit is stored under id 10; the numbering skips 9.
                _stringKeys.Add(10, spirit);

                TaskInfo pay = new TaskInfo();
                pay.time = PAY_TIME;
                pay.content = PAY_CONTENT;
                pay.notice = PAY_NOTICE;
                pay.btnKey = PAY_BTNKEY;
                pay.title = PAY_TITLE;
                pay.describe = PAY_DESCRIBE;
                pay.hidden = true;
                _stringKeys.Add(11, pay);

                TaskInfo treasure = new TaskInfo();
                treasure.time = TREASURE_TIME;
                treasure.content = TREASURE_CONTENT;
                treasure.notice = TREASURE_NOTICE;
                treasure.btnKey = TREASURE_BTNKEY;
                treasure.title = TREASURE_TITLE;
                treasure.describe = TREASURE_DESCRIBE;
				treasure.hidden = false;
                _stringKeys.Add(12, treasure);

                TaskInfo v6 = new TaskInfo();
                v6.time = V6_TIME;
                v6.content = V6_CONTENT;
                v6.notice = V6_NOTICE;
                v6.btnKey = V6_BTNKEY;
                v6.title = V6_TITLE;
                v6.describe = V6_DESCRIBE;
				v6.hidden = false;
                _stringKeys.Add(13, v6);

                TaskInfo weekend = new TaskInfo();
                weekend.time = WEEKEND_TIME;
                weekend.content = WEEKEND_CONTENT;
                weekend.notice = WEEKEND_NOTICE;
                weekend.btnKey = WEEKEND_BTNKEY;
                weekend.title = WEEKEND_TITLE;
                weekend.describe = WEEKEND_DESCRIBE;
				weekend.hidden = false;
                _stringKeys.Add(14, weekend);

                // Id -1 only names a button. Time, content, notice, title and describe stay unset,
                // so code reading those fields for this id gets TaskInfo's defaults.
                TaskInfo bag = new TaskInfo();
                bag.btnKey = "ExchangeBagButton";
                _stringKeys.Add(-1, bag);

                TaskInfo payGem = new TaskInfo();
                payGem.time = PAYGEM_TIME;
                payGem.content = PAYGEM_CONTENT;
                payGem.notice = PAYGEM_NOTICE;
                payGem.btnKey = PAYGEM_BTNKEY;
                payGem.title = PAYGEM_TITLE;
                payGem.describe = PAYGEM_DESCRIBE;
				payGem.hidden = false;
                _stringKeys.Add(-2, payGem);

                TaskInfo dayGet = new TaskInfo();
                dayGet.time = DAYGET_TIME;
                dayGet.content = DAYGET_CONTENT;
                dayGet.notice = DAYGET_NOTICE;
                dayGet.btnKey = DAYGET_BTNKEY;
                dayGet.title = DAYGET_TITLE;
                dayGet.describe = DAYGET_DESCRIBE;
				dayGet.hidden = false;
                _stringKeys.Add(-3, dayGet);

                TaskInfo fight = new TaskInfo();
                fight.time = FIGHT_TIME;
                fight.content = FIGHT_CONTENT;
                fight.notice = FIGHT_NOTICE;
                fight.btnKey = FIGHT_BTNKEY;
                fight.title = FIGHT_TITLE;
                fight.describe = FIGHT_DESCRIBE;
				fight.hidden = false;
                _stringKeys.Add(-4, fight);

                TaskInfo heroTitle = new TaskInfo();
                heroTitle.time = HERO_TIME;
                heroTitle.content = HERO_CONTENT;
                heroTitle.notice = HERO_NOTICE;
                heroTitle.btnKey = HERO_BTNKEY;
                heroTitle.title = HERO_TITLE;
                heroTitle.describe = HERO_DESCRIBE;
				heroTitle.hidden = false;
                // Hero is added after the negative ids but uses id 15; insertion order has no
                // effect on lookups by id.
                _stringKeys.Add(15, heroTitle);

                // Id -5, like -1, carries only a literal button name and leaves every other field
                // unset.
                TaskInfo reCharge = new TaskInfo();
                reCharge.btnKey = "Btn_CumulativeRecharge";
                _stringKeys.Add(-5, reCharge);
            }
            return _stringKeys;
        }
    }

    /// <summary>
    /// Returns the entry for type, building the table first if needed. On a miss, TryGetValue
    /// leaves taski null, an error naming the id is logged, and null is returned, so callers must
    /// check the result. For example, type 9 logs "9 is not exist".
    /// </summary>
    public TaskInfo findKeyById(int type)
    {
        TaskInfo taski = null;
        stringKeys.TryGetValue(type, out taski);
        if (taski == null)
        {
            Debug.LogError(type + " is not exist");
        }
        return taski;
    }
}
