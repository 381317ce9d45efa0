using System.IO;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Scene changes, the loading screen, resource roots, pools and the font switch.
    public class StartLoadingTests : HostTest
    {
        // an object of the old scene that asked to hear of the change
        public class SceneProbe : MonoBehaviour
        {
            public bool told;
            void BeforeLoadNewScene() { told = true; }
        }

        readonly System.Collections.Generic.List<string> bundles = new System.Collections.Generic.List<string>();

        public override void Dispose()
        {
            foreach (string bundle in bundles) File.Delete(bundle);
            GameSceneManager.ms_isAddScene = false;
            GameSceneManager.m_CurrentWWW = GameSceneManager.m_preWWW = null;
            ObjectPool.poolHandle.ClearAllObject();
            LocalizationManager.curLanguageIndex = 0;
            Hero.MyHero.GameMapId = 0;
            base.Dispose();
        }

        // a bundle file under the PC resource root, as the updater leaves it
        void WriteBundle(string relativePath)
        {
            string bundle = Path.Combine(Application.dataPath, "RaltezoResource", "PC", relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(bundle));
            File.WriteAllBytes(bundle, new byte[] { 1 });
            bundles.Add(bundle);
        }

        [Fact]
        public void SceneChangeTellsReceiversAndGoesThroughTheLoadingScene()
        {
            Host.RegisterScene("Loading", typeof(LoadingController));
            Host.RegisterScene("landingroom");
            SceneProbe probe = new GameObject("Old").AddComponent<SceneProbe>();
            GameSceneManager.AddReceiver(probe.gameObject);

            GameSceneManager.LoadScene("landingroom", true);
            Assert.True(probe.told);
            Host.Run(1);
            Assert.Equal("Loading", Application.loadedLevelName);

            Assert.True(RunUntil(() => Application.loadedLevelName == "landingroom", 10));
            Assert.False(GameSceneManager.ms_isAddScene);
        }

        [Fact]
        public void LoadingScreenLoadsTheMapsSceneBundleThenTheScene()
        {
            GameConfig.CreateInstance();
            RegisterScenes(); // the map's scene as the start has it, not one left empty for the tests after
            WriteBundle("SC/SC003_B.unity3d");

            GameSceneManager.GoToSceneByMapID(201); // story map: scene 201, SC003_B
            Assert.Equal(201, Hero.MyHero.SceneMapId);
            Assert.True(GameSceneManager.ms_isAddScene);
            Host.Run(1);
            Assert.Equal("Loading", Application.loadedLevelName);

            Assert.True(RunUntil(() => Application.loadedLevelName == "SC003_B", 10));
            Assert.EndsWith("/RaltezoResource/PC/SC/SC003_B.unity3d", GameSceneManager.m_CurrentWWW.url);
        }

        [Fact]
        public void LoadingOverlayPicksAPictureAndFadesInAndOut()
        {
            GameObject go = new GameObject("UILoadingRoot");
            go.SetActive(false);
            UILoadingRoot overlay = Host.FillSceneReferences(go.AddComponent<UILoadingRoot>());
            UIAtlas atlas = new GameObject("Loading_Atlas").AddComponent<UIAtlas>();
            atlas.spriteList.Add(new UIAtlas.Sprite { name = "loadingTemp" });
            atlas.spriteList.Add(new UIAtlas.Sprite { name = "loading01" });
            UISprite picture = new GameObject("Picture").AddComponent<UISprite>();
            picture.atlas = atlas;
            overlay.m_loadingSprites = new[] { picture };
            go.SetActive(true);
            Assert.Equal("loading01", picture.spriteName); // never the template picture

            bool finished = false;
            overlay.onEffectFinish = () => finished = true;
            overlay.StartShowEffect();
            Assert.True(overlay.m_root.activeSelf);
            Host.Run(30);
            Assert.True(picture.alpha > 0f && picture.alpha < 1f);
            Assert.True(RunUntil(() => finished, 60));
            Assert.Equal(1f, overlay.m_tips.alpha);

            overlay.StartHideEffect();
            Assert.True(RunUntil(() => !overlay.m_root.activeSelf, 100)); // 1/60 every 0.05 s: three seconds
            Assert.Equal(0f, picture.alpha);
        }

        [Fact]
        public void ObjectPoolReusesReleasedAndExpiredObjects()
        {
            GameObject prefab = new GameObject("Spark");
            GameObject holder = new GameObject("Pre");
            holder.SetActive(false);
            PreCreateObject pre = holder.AddComponent<PreCreateObject>();
            pre.m_Data = new[] { new PreCreateObject.PrefabData { m_number = 1, m_prefab = prefab } };
            holder.SetActive(true);

            GameObject first = ObjectPool.poolHandle.CreateObject(prefab, Vector3.one, Quaternion.identity, 0.5f);
            Assert.True(first.activeSelf);
            Assert.Equal("Spark", first.name);
            GameObject second = ObjectPool.poolHandle.CreateObject(prefab, Vector3.zero, Quaternion.identity);
            Assert.NotSame(first, second); // the first is still playing

            Host.Run(20); // past half a second: the first has expired
            Assert.Same(first, ObjectPool.poolHandle.CreateObject(prefab, Vector3.zero, Quaternion.identity));

            Assert.True(ObjectPool.poolHandle.DestroyObject(second));
            Assert.False(second.activeSelf);
            Assert.Same(second, ObjectPool.poolHandle.CreateObject(prefab, Vector3.zero, Quaternion.identity));
        }

        [Fact]
        public void FontSwitchRepointsTheFontsToTheSavedLanguage()
        {
            UIFont system = new GameObject("Sys_Font").AddComponent<UIFont>();
            system.spriteName = "sysfont";
            UIFont title = new GameObject("Title_Font").AddComponent<UIFont>();
            PlayerPrefs.SetInt("SAV_LANG", LocalizationManager.Lan_JP);

            LocalizationManager manager = Place<LocalizationManager>();
            Host.Run(1);
            Assert.Equal("Sys_Font_JP", system.replacement.name);
            Assert.Equal("Font_Atlas_JP", system.atlas.name);
            Assert.Equal("Font_Atlas_JP", title.atlas.name);

            manager.targetLanguage = LocalizationManager.Lan_CHN;
            manager.RefreshNow = true;
            Host.Run(1);
            Assert.Equal("Font_Atlas", title.atlas.name);
            Assert.Equal("Sys_Font_CHN", system.replacement.name);
            Assert.Equal(LocalizationManager.Lan_CHN, PlayerPrefs.GetInt("SAV_LANG"));
        }

        [Fact]
        public void ResourceRootsAndCachedMaterialsOnPc()
        {
            DontDeotroyInstance.m_Instance = new DontDeotroyInstance(); // nothing cached yet
            string root = "file://" + Application.dataPath + "/RaltezoResource/PC/";
            Assert.Equal(root, ResourcePath.GetPath());
            Assert.Equal(root + "RO/", DontDeotroyInstance.m_Instance.GetRolePath);
            Assert.Equal(root + "Materials/", DontDeotroyInstance.m_Instance.GetMtlPath);

            DontDeotroyInstance.m_Instance.AddDontDestroyObject("501", new Material { name = "501" });
            Object cached = DontDeotroyInstance.m_Instance.GetDontDestroyObject("501");
            GameObject wall = new GameObject("Wall");
            MeshRenderer renderer = wall.AddComponent<MeshRenderer>();
            wall.AddComponent<AssetLoader>().m_AssetID = 501;
            Host.Run(1);
            Assert.Same(cached, renderer.material);
        }

        [Fact]
        public void UiRootLoadsItsPanelsUnderTheUiCameraAndAnnouncesIt()
        {
            MultiplayManager.Instance.UpdateEvent();
            bool announced = false;
            MultiplayManager.OnEventHandler listen = args => { if (args.Type == MPETypes.UI_PRE_LOAD_FINISH) announced = true; };
            MultiplayManager.Instance.onMPEvent += listen;
            try
            {
                GameObject uiCamera = new GameObject("UICamera");
                uiCamera.AddComponent<Camera>();
                uiCamera.AddComponent<UICamera>();
                GameUIRoot root = Place<GameUIRoot>();
                root.loadUI = new[] { "GameUIStartTestPanel" };
                UIAnchor anchor = new GameObject("Anchor").AddComponent<UIAnchor>();
                anchor.transform.parent = root.uiRootCamera.transform;

                Host.Run(1);
                Assert.NotNull(uiCamera.transform.Find("GameUIStartTestPanel(Clone)") ?? uiCamera.transform.Find("GameUIStartTestPanel"));
                Assert.NotNull(DontDeotroyInstance.m_Instance.GetDontDestroyObject("GameUIStartTestPanel"));
                Assert.Same(root.uiRootCamera, anchor.uiCamera);
                MultiplayManager.Instance.UpdateEvent();
                Assert.True(announced);
            }
            finally
            {
                MultiplayManager.Instance.onMPEvent -= listen;
            }
        }

        [Fact]
        public void GameSceneBootstrapInstantiatesTheHudNpcsAndPrepoolsLabels()
        {
            RegisterScenes();
            Connect();
            MultiplayManager.Instance.IsPubZone = false;
            Hero.MyHero.GameMapId = 401;
            WriteBundle("NPCPOS/NPC_401.assetBundle");

            Place<LoadGameScene>();
            Assert.True(RunUntil(() => LoadGameScene.ms_loadStatus, 20));
            GameLogicController logic = GameLogicController.Instance;
            Assert.True(RunUntil(() => LastSent(174) != null, 10)); // a room map: loaded
            Assert.Equal((byte)CODE_STORY_ROOM_TYPE.LOAD_FINISH, LastSent(174).Parameters[1]);

            Assert.NotNull(GameObject.Find("RealCommon(Clone)"));
            Assert.NotNull(GameObject.Find("UIRootHUD(Clone)")); // not the public zone
            Assert.NotNull(GameObject.Find("NPC_401(Clone)"));
            GameObject label = ObjectPool.poolHandle.CreateObject(logic.TextStylePre, Vector3.zero, Quaternion.identity);
            Assert.NotSame(logic.TextStylePre, label);
            Assert.Equal("TextStylePre", label.name); // one of the ten made ahead
        }

        [Fact]
        public void AssetHolderLoadsBundlesAndFreesThemOnSceneChange()
        {
            Host.RegisterScene("landingroom");
            WriteBundle("NPC/NPC7.assetBundle");
            AssetHolder holder = Place<AssetHolder>();
            holder.PrepareNPCAsset(7);
            Host.Run(3);

            Assert.True(holder.HasNPCPre(7));
            Assert.Equal("NPC7", holder.GetNPCPre(7).name);
            Assert.Equal("DP101", holder.GetDropObject(1).name); // not on this machine: a blank placeholder
            Assert.False(AssetHolder.IsLoadFinish()); // held four seconds
            Host.Run(30 * 4);
            Assert.True(AssetHolder.IsLoadFinish());

            GameObject pooled = ObjectPool.poolHandle.CreateObject(new GameObject("Spark"), Vector3.zero, Quaternion.identity);
            GameSceneManager.LoadScene("landingroom", false);
            Host.Run(1);
            Assert.True(pooled == null); // the pool was emptied before the change
        }
    }
}
