/*
 * Tests for the small NGUI helper components that the screens share. Each test places components
 * through the host, runs frames with Host.Run and then checks widget state, sprite names, colours
 * and transforms. The display helpers in the internal Tools class are called through reflection.
 * Dispose puts the static screen size back to 1280x720, because the input and iPad test changes
 * it.
 */
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The small NGUI helpers the screens share: buttons, groups, icons, colours, input checks, scaling.
    public class HudMoreHelpersTests : HostTest
    {
        /// <summary>
        /// Screen.width and Screen.height are static, so the 1024x768 set by the iPad check would
        /// otherwise carry into the next test.
        /// </summary>
        public override void Dispose()
        {
            Screen.width = 1280;
            Screen.height = 720;
            base.Dispose();
        }

        [Fact]
        public void GenericButtonsGreyOutIgnoreClicksWhileDisabledAndSwapSpritesAndColliders()
        {
            UIButtonEvent button = Place<UIButtonEvent>();
            button.m_background.color = Color.white;
            int clicks = 0;
            button.onClickHandler += () => clicks++;
            button.SetDisable(true);
            Assert.Equal(button.disableColor, button.m_background.color);
            Assert.Equal(button.disableColor, button.m_lblText.color);
            // The click sent while disabled must not reach the handler, and the one after
            // SetDisable(false) must, which is why the count ends at 1.
            button.SendMessage("OnClick");
            button.SetDisable(false);
            button.SendMessage("OnClick");
            Assert.Equal(1, clicks);

            EnableButton enable = Place<EnableButton>();
            enable.m_EnableName = "btn_on";
            enable.m_DisableName = "btn_off";
            // The collider is added before Disable so that Disable has a collider to switch off
            // and Enable has one to switch back on.
            BoxCollider box = enable.gameObject.AddComponent<BoxCollider>();
            enable.Disable();
            Assert.Equal("btn_off", enable.m_BackImage.spriteName);
            Assert.False(box.enabled);
            Assert.False(enable.IsEnable());
            enable.Enable();
            Assert.True(box.enabled);
            Assert.True(enable.IsEnable());

            CHECKBOX_WHITE check = Place<CHECKBOX_WHITE>();
            Host.Run(1); // starts disabled
            Assert.Equal(check.disableColor, check.m_lines.color);
            check.SetDisable(false);
            Assert.Equal(Color.white, check.m_lblText.color);

            UIButtonGroup group = Place<UIButtonGroup>();
            // Each array holds one fresh sprite, so SetSelected(true) can be seen to enable the
            // selected widgets and disable the normal ones.
            group.selected = new UIWidget[] { new GameObject("lit").AddComponent<UISprite>() };
            group.normal = new UIWidget[] { new GameObject("plain").AddComponent<UISprite>() };
            group.SetSelected(true);
            Assert.True(group.selected[0].enabled);
            Assert.False(group.normal[0].enabled);
        }

        [Fact]
        public void ScrollBarFillsItsSpriteWithTheScrollValue()
        {
            UIScrollToSprite scroll = Place<UIScrollToSprite>();
            UIScrollBar bar = scroll.gameObject.AddComponent<UIScrollBar>();
            // One frame lets the placed components start before the bar's value is changed. The
            // fill amount then follows the scroll value exactly.
            Host.Run(1);
            bar.scrollValue = 0.4f;
            Assert.Equal(0.4f, scroll.m_barInside.fillAmount);
        }

        [Fact]
        public void ChooseIconLightsOnlyTheChosenTab()
        {
            GameUIChooseIcon icons = Place<GameUIChooseIcon>();
            // Eight icons are given. The asserts show that Talent lights index 5 and BackPack
            // lights index 0, with the other icons switched off.
            icons.chooseIcon = new GameObject[8];
            for (int i = 0; i < 8; i++) icons.chooseIcon[i] = new GameObject("icon" + i);
            Host.Run(1);

            GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.Talent);
            Assert.True(icons.chooseIcon[5].activeSelf);
            Assert.False(icons.chooseIcon[0].activeSelf);
            GameUIChooseIcon.instance.setChooseIconType(GameUIChooseIconType.BackPack);
            Assert.True(icons.chooseIcon[0].activeSelf);
            Assert.False(icons.chooseIcon[5].activeSelf);
        }

        // the game's display helpers (an internal static class)
        static T Tools<T>(string method, params object[] args)
        {
            // Tools is looked up by name in the game's assembly and its public static method is
            // invoked with a null target. The result is cast to T, and a void method gives null,
            // so Tools<object> suits SetGuangqColor.
            return (T)typeof(GameUIScore).Assembly.GetType("Tools").GetMethod(method).Invoke(null, args);
        }

        [Fact]
        public void DisplayHelpersColourByQualityClassAndDifficulty()
        {
            // Violet gives the same hex value as an NGUI colour tag and as a Color.
            Assert.Equal("[6e1086]", Tools<string>("GetColorReturnString", (int)EQuality.EQ_Violet));
            Assert.Equal(NGUIMath.HexToColor(0x6E1086ff), Tools<Color>("GetColorByQuality", (int)EQuality.EQ_Violet));
            Assert.Equal("[31ddef]【Ann】[-]", Tools<string>("GetFriendColorName", "Ann"));
            Assert.Equal("ladder-ranger-icon", Tools<string>("GetRoleImgNameByStyle", 3));
            // Style 5 has no role image, so the result is an empty string rather than null.
            Assert.Equal(string.Empty, Tools<string>("GetRoleImgNameByStyle", 5));
            Assert.Equal("[FF5A00]", Tools<string>("GetColorByDifficulty", 2));

            GameObject weapon = new GameObject("weapon");
            // SetGuangqColor is handed the weapon, and the asserted result shows the start colour
            // reaching the particles on the child named guangq_01.
            GameObject glow = new GameObject("guangq_01");
            glow.transform.parent = weapon.transform;
            ParticleSystem particles = glow.AddComponent<ParticleSystem>();
            Tools<object>("SetGuangqColor", Color.red, weapon);
            Assert.Equal(Color.red, particles.startColor);
        }

        [Fact]
        public void DigitsOnlyInputRefusesLettersAndIPadScreensShrinkTheUi()
        {
            InputState input = Place<InputState>();
            Assert.True(InputState.instance.IsGetChar("12a")); // any text by default
            input.setInputType(INPUT_TYPE.OnlyNumber);
            // With OnlyNumber set, the backspace character (8) passes along with the digits, while
            // the letter in "12a" fails the check.
            Assert.True(input.IsGetChar("120" + (char)8));
            Assert.False(input.IsGetChar("12a"));

            // A 4:3 screen shrinks the root to 0.9. Two frames let the component apply the scale
            // and remove itself.
            Screen.width = 1024;
            Screen.height = 768;
            iPadScale scale = Place<iPadScale>();
            Host.Run(2);
            Assert.Equal(new Vector3(0.9f, 0.9f, 1f), scale.transform.localScale);
            Assert.Null(scale.GetComponent<iPadScale>()); // done once, then gone

            Screen.width = 1280;
            Screen.height = 720;
            // A 16:9 screen leaves the scale at one.
            GameObject wide = Host.Place(typeof(iPadScale));
            Host.Run(2);
            Assert.Equal(Vector3.one, wide.transform.localScale);
        }

        [Fact]
        public void UnfinishedFeatureButtonSaysItIsNotAvailable()
        {
            // The message box is placed and started before the click, so the button has a box in
            // which to show its notice.
            GameUIMessageBox box = PlaceMessageBox();
            Host.Run(1);
            Place<BTN_WASH_DANGZHU>().SendMessage("OnClick");
            Assert.True(box.m_MsgOkBox.activeSelf);
            Assert.Equal(GameConfig.GetString("UI_NOFUNCTION"), box.m_txtOkBox.text);
        }
    }
}
