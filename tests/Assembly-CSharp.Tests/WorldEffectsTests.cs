/*
 * Checks the visible feedback components by placing them in a bare scene, running frames, and
 * reading their labels, colours, transforms and active flags. The label tests depend on a camera
 * tagged MainCamera with a 40° pitch, because each label is expected to take that camera's
 * rotation. Floating numbers come from the RealCommon resource, and timed effects go through
 * ObjectPool. The frame counts assume about 30 frames per second, the same rate behind
 * "Host.Run(61) after 2 s". Dispose resets the radar's list, the hero's map id and the hero
 * object.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // What the player sees over the world: name labels, floating numbers, hit flashes and timed effects.
    public class WorldEffectsTests : HostTest
    {
        /// <summary>
        /// mHeroObj is private, so it is cleared by reflection. The HP test sets it through
        /// heroObj, and because Hero.MyHero is static it would otherwise carry over into later
        /// tests.
        /// </summary>
        public override void Dispose()
        {
            RadarObject.Instance.Clear();
            Hero.MyHero.SceneMapId = 0;
            typeof(Hero).GetField("mHeroObj", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Hero.MyHero, null);
            base.Dispose();
        }

        /// <summary>
        /// Returns an inactive object so components added to it are configured before they wake.
        /// </summary>
        static GameObject Inactive(string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        static Camera MainCamera()
        {
            // The MainCamera tag is what Camera.main looks for. The 40° pitch is the rotation the
            // label tests then expect on each label.
            GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.transform.localRotation = Quaternion.Euler(40, 0, 0);
            return cam.AddComponent<Camera>();
        }

        [Fact]
        public void OverheadNameShowsTheNameInWhiteOrTheQualityColourAndFacesTheCamera()
        {
            MainCamera();
            GameLogicController world = Place<GameLogicController>();
            ShowName label = Place<ShowName>();
            // Placing ShowName after GameLogicController makes the label a child of the world's
            // transform.
            Assert.Same(world.transform, label.transform.parent);
            Host.Run(1);

            label.SetName("Goblin", false);
            Assert.Equal("Goblin", label.m_uilabel.text);
            Assert.Equal(Color.white, label.m_uilabel.color);
            Assert.Equal(Quaternion.Euler(40, 0, 0), label.transform.rotation);
            // Four frames are more than 0.1 s, so by then the label has disabled itself.
            Host.Run(4);
            Assert.False(label.enabled); // a still label stops turning after 0.1 s

            // Quality 2 switches the label from white to that quality's colour.
            label.SetColorByQuality(2);
            Assert.Equal(NGUIMath.HexToColor(0xebcd59ff), label.m_uilabel.color); // yellow
            label.SetIsLow(true);
            // A low label moves to (0, 1.5, -1.5) under its parent.
            Assert.Equal(new Vector3(0, 1.5f, -1.5f), label.m_uilabel.transform.localPosition);
        }

        [Fact]
        public void DroppedItemLabelShowsTheNameInItsQualityColour()
        {
            MainCamera();
            DropItemPanel panel = Place<DropItemPanel>();
            Host.Run(1);

            // Quality 3 picks the colour asserted below.
            panel.ShowItemName(3, "Iron Sword");

            Assert.Equal("Iron Sword", panel.m_uilabel.text);
            Assert.Equal(NGUIMath.HexToColor(0x6E1086ff), panel.m_uilabel.color); // violet
            Assert.Equal(Quaternion.Euler(40, 0, 0), panel.transform.rotation);
        }

        [Fact]
        public void HeroHpChangeFloatsTheNumberOverTheHero()
        {
            // Gives the hero a body for the floating number to be placed over.
            Hero.MyHero.heroObj = new GameObject("hero");
            RegisterScenes();
            Object.Instantiate(Resources.Load("RealCommon")); // its floating number's prefab

            // The second argument marks the change as critical, which the asserts below expect to
            // show in red.
            Hero.MyHero.SetHPWithEffect(-120, true);

            ExpEffect shown = Object.FindObjectOfType(typeof(ExpEffect)) as ExpEffect;
            Assert.Equal("-120", shown.m_Label.text);
            Assert.Equal(Color.red, shown.m_Label.color); // critical hit on the hero
        }

        [Fact]
        public void HitFlashLightsTheMonsterBodyAndFadesOut()
        {
            // Gives the monster a child named CH plus its own name, and under it another child of
            // the same name holding the renderer. HitFlash is expected to reach the renderer
            // through this nesting.
            GameObject monster = new GameObject("5009");
            GameObject outer = new GameObject("CH5009"), body = new GameObject("CH5009");
            outer.transform.parent = monster.transform;
            body.transform.parent = outer.transform;
            Renderer skin = body.AddComponent<Renderer>();
            skin.material = new Material();
            HitFlash flash = monster.AddComponent<HitFlash>();
            Host.Run(1);

            flash.Active(0, 1);
            // Three frames after Active the hit colour is at full strength (1, 0.2, 0, 0.8). Six
            // frames later its alpha has faded to 0.
            Host.Run(3);
            Color lit = skin.materials[0].GetColor("_HitColor");
            Assert.Equal(new Color(1f, 0.2f, 0f, 0.8f), lit);
            Host.Run(6);
            Assert.Equal(0f, skin.materials[0].GetColor("_HitColor").a);
        }

        [Fact]
        public void TimedEffectsGoBackToThePoolWhenTheirTimeIsUp()
        {
            EffectTimeMgr effects = Place<EffectTimeMgr>();
            GameObject parent = new GameObject("monster");
            // The pool copies a fresh object named ES49, matching effect id 49 below. The copy is
            // parented under a monster so that the return to the pool can be checked by the parent
            // being cleared.
            GameObject blast = ObjectPool.poolHandle.CreateObject(new GameObject("ES49"), Vector3.zero, Quaternion.identity);
            blast.transform.parent = parent.transform;

            effects.AddEffectTime(49, blast, 0.5f);
            // 12 frames is about 0.4 s, so the effect is still live. CheckHasEffect then renews it
            // for another 0.5 s, which puts the expiry near 0.9 s. At 24 frames (0.8 s) it is
            // still shown. At 36 frames (1.2 s) it has gone back to the pool: unparented and
            // inactive.
            Host.Run(12);
            Assert.True(effects.CheckHasEffect(49, 0.5f)); // renewed: 0.5 s more
            Host.Run(12);
            Assert.True(blast.activeSelf);
            Host.Run(12);
            Assert.False(effects.HasEffect(49));
            Assert.Null(blast.transform.parent);
            Assert.False(blast.activeSelf);
        }

        [Fact]
        public void EffectShowsItsPartsThenHidesAfterItsShowTime()
        {
            GameObject effect = Inactive("ES423");
            EffectLifeController life = effect.AddComponent<EffectLifeController>();
            GameObject spark = new GameObject("spark");
            spark.SetActive(false);
            life.ObjectData = new[] { spark };
            life.showtime = 0.2f;

            // Enabling the effect shows its parts at once. A show time of 0.2 s is about 6 frames,
            // so after 8 frames the effect hides itself.
            effect.SetActive(true);
            Assert.True(spark.activeSelf);
            Host.Run(8);
            Assert.False(effect.activeSelf);
        }

        [Fact]
        public void DisableInTimeHidesTheObjectAfterItsTime()
        {
            GameObject go = Inactive("fx");
            go.AddComponent<DisableInTime>().m_Time = 0.5f;
            go.SetActive(true);

            // 0.5 s is about 15 frames. After 14 frames the object is still active; after 16 it is
            // hidden.
            Host.Run(14);
            Assert.True(go.activeSelf);
            Host.Run(2);
            Assert.False(go.activeSelf);
        }

        [Fact]
        public void BigMapButtonShowsTheBigRadarWithBigIconsAndTheMapName()
        {
            // Map 201 is the map whose name appears once the big map opens.
            Hero.MyHero.SceneMapId = 201;
            Place<GameUIMiniMap>();
            GameUIMapRadar radarUi = Place<GameUIMapRadar>();
            RadarMap radar = Place<RadarMap>();
            radar.m_BigMap.AddComponent<Camera>();
            RadarObject.Instance.Clear();
            // Icons take the big size of 50 only while the big map shows. Until then they carry
            // the mini map's scale of 30.
            RadarObject.Instance.BigRadarMapIconSize = 50;
            GameObject icon = new GameObject("monsterIcon");
            RadarObject.Instance.AddRadarTransform(icon.transform);
            Host.Run(1);
            Assert.False(radarUi.m_bigMapUI.activeSelf);
            Assert.True(radar.m_MiniMap.activeSelf);
            Assert.Equal(new Vector3(30, 1, 30), icon.transform.localScale);

            // Opening the big map swaps which radar is active, rescales every registered icon and
            // shows the map's name.
            radarUi.SetBigMapShow(true);
            Assert.True(radar.m_BigMap.activeSelf);
            Assert.False(radar.m_MiniMap.activeSelf);
            Assert.Equal(new Vector3(50, 1, 50), icon.transform.localScale);
            Assert.Equal("Forest Road", radarUi.m_mapName.text);

            // Binding to the corners waits 2 s, about 60 frames, so 61 frames are run.
            Host.Run(61); // after 2 s the radar cameras are bound to the screen corners
            Assert.Same(GameUIMapRadar.Instance.m_mapRadarTopLeftPos, radar.m_bigmapCamera.GetComponent<UIViewport>().topLeft);
            Assert.True(radar.m_UiCamera.enabled);
        }
    }
}
