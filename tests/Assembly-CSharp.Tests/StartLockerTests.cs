using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The locker room of the login scene: role slots, the face strip and the role dummies.
    public class StartLockerTests : HostTest
    {
        /// <summary>
        /// Hero.MyHero outlives each test, so the map IDs set by the enter-game test go back to
        /// zero before the next test starts.
        /// </summary>
        public override void Dispose()
        {
            Hero.MyHero.LastLoginMapID = Hero.MyHero.LoginPublicMapID = 0;
            base.Dispose();
        }

        // The login scene as the start holds it (the role-slot template a dummy, the face strip with its face-button template,
        // the asset holder, the message box's buttons); one role on the account.
        static CharacterFacegrids PlaceLockerRoom()
        {
            // Five host frames let the loaded scene's components start up before the connection is
            // made and the role data filled in.
            RegisterScenes();
            Application.LoadLevel("Ayala");
            Host.Run(5);
            Connect();
            // The outer key 0 is the first role slot, and the inner keys are ROLE_INFO bytes. With
            // one role on the account, slot 1 stays empty and slot 2 stays locked.
            RoleLoginDataHandle.Instance.SetLoginData(new Hashtable
            {
                { 0, new Hashtable
                    {
                        { (byte)ROLE_INFO.ROLEID, 55 }, { (byte)ROLE_INFO.ROLENAME, "Ann" }, { (byte)ROLE_INFO.ROLETYPE, 2 },
                        { (byte)ROLE_INFO.ROLESEX, 1 }, { (byte)ROLE_INFO.ROLELEVEL, 7 }
                    } }
            });
            return CharacterFacegrids.Instance;
        }

        /// <summary>
        /// Slots are found by a child name equal to their index. A missing child makes Find return
        /// null, and the GetComponent call then throws.
        /// </summary>
        static LockerRoleDummy Slot(int index)
        {
            return GameUICharacter.Instance.m_charGrid.transform.Find(index.ToString()).GetComponent<LockerRoleDummy>();
        }

        [Fact]
        public void RoleSlotsShowTheRoleAnEmptyAndALockedSlotWithTheirFaces()
        {
            CharacterFacegrids faces = PlaceLockerRoom();

            GameUICharacter.Instance.SetShow(true); // a role on the account: the select panel
            Assert.True(GameUICharacter.Instance.m_panelSelectRole.activeSelf);

            Assert.Equal("Ann", Slot(0).m_lblName.text);
            Assert.Equal("Lv.7", Slot(0).m_lblLevel.text);
            // The shown slot sits at the origin and the others are parked at y = 2000, out of
            // view.
            Assert.Equal(Vector3.zero, Slot(0).transform.localPosition); // the saved role is shown
            Assert.Equal(2000f, Slot(1).transform.localPosition.y);
            Assert.Equal(GameConfig.GetString("DUMMY_EMPTY"), Slot(1).m_lblName.text);
            Assert.Equal(GameConfig.GetString("DUMMY_UNLOCK"), Slot(2).m_lblName.text);
            Assert.True(Slot(2).m_locked.enabled);

            // The strip holds three faces for one role: the role's own face, an unlocked empty
            // face and a locked one, matching the three slots.
            Assert.Equal(3, faces.faceCount);
            Assert.Equal(1, faces.characterNum);
            temp_face_btn first = faces.facess[0].GetComponent<temp_face_btn>();
            Assert.Equal("Mage_Girl_1", first.face.spriteName);
            Assert.True(first.check.enabled);
            Assert.False(faces.facess[1].GetComponent<temp_face_btn>().m_imgLock.enabled);
            Assert.True(faces.facess[2].GetComponent<temp_face_btn>().m_imgLock.enabled);
            Assert.Equal("0", GameUICharacter.Instance.m_VIPGOLD.text);
        }

        [Fact]
        public void RoleDummiesDeleteAfterTwoConfirmationsAndOpenCreationWhenEmpty()
        {
            PlaceLockerRoom();
            GameUICharacter.Instance.SetShow(true);
            // 30 * 4 + 1 = 121 frames, which is four seconds at thirty frames a second plus one
            // frame.
            Host.Run(30 * 4 + 1); // the asset holder's four seconds

            // A locked slot ignores the click, so the status stays on select.
            Slot(2).OnClick(); // locked: nothing
            Assert.Equal(GameUICharacter.E_UISTATUS.E_STATUS_SELECT, GameUICharacter.Instance.mCurStatus);

            Slot(0).HandleOnDelete();
            Assert.Equal("Delete the role Ann?", GameUIMessageBox.Instance.m_txtContent.text);
            // Sending OnClick to the box's buttons drives their own handlers, the way a tap would.
            GameUIMessageBox.Instance.m_No.SendMessage("OnClick"); // the box's own buttons answer no, then yes
            Assert.False(GameUIMessageBox.Instance.m_MsgBoxPanel.activeSelf);
            Slot(0).HandleOnDelete();
            GameUIMessageBox.Instance.m_Yes.SendMessage("OnClick");
            Assert.StartsWith(GameConfig.GetString("LBL_FINALCOMFIRM"), GameUIMessageBox.Instance.m_txtContent.text);
            // One yes only brings up the final confirmation. Op 228 goes out only after the second
            // yes.
            Assert.Null(LastSent(228));
            GameUIMessageBox.Instance.m_Yes.SendMessage("OnClick");
            Assert.True(RunUntil(() => LastSent(228) != null));
            // Parameter 0 of op 228 carries the id of the role being deleted, 55.
            Assert.Equal(55, LastSent(228).Parameters[0]);
            // With no roles left, the next click on the empty slot opens creation.
            Assert.Equal(0, RoleLoginDataHandle.Instance.LoginDataCount);

            Slot(1).OnClick(); // an empty, unlocked slot
            Assert.Equal(GameUICharacter.E_UISTATUS.E_STATUS_CREATE, GameUICharacter.Instance.mCurStatus);
            Assert.True(GameUICharacter.Instance.m_panelCreateRole.activeSelf);
        }

        // The create-role screen loads the eight locker models under its role panel: the first role's male model stands in its
        // place, the others wait out of sight, and the first role's button is the one selected. The face chosen is sent.
        [Fact]
        public void CreateRoleScreenLoadsTheLockerModelsShowsTheFirstRoleAndSendsTheFaceChosen()
        {
            PlaceLockerRoom();
            GameUICharacter.Instance.SetCurStatue(GameUICharacter.E_UISTATUS.E_STATUS_CREATE);
            Assert.True(RunUntil(() => GameUICharacter.Instance.IsFinish, 30));

            LockerAnimation[] models = GameUICharacter.Instance.m_RolePanel.GetComponentsInChildren<LockerAnimation>();
            // Enumerable.Range(1031, 8) yields RO1031 to RO1038. GetComponentsInChildren returns
            // them in hierarchy order, so this also checks the load order.
            Assert.Equal(Enumerable.Range(1031, 8).Select(n => "RO" + n + "(Clone)"), models.Select(m => m.name));
            Assert.Equal(Vector3.zero, models[0].transform.localPosition);
            // (99, 99, -99) is where the models not chosen are kept out of sight.
            Assert.All(models.Skip(1), m => Assert.Equal(new Vector3(99, 99, -99), m.transform.localPosition));
            Assert.True(LockerRoomButtonRoleType.m_allSlots[1].m_selected.activeSelf);

            GameUICharacter screen = GameUICharacter.Instance;
            Assert.Equal("Warrior_Boy_3", screen.herofaces[2].spriteName);
            screen.herofaces[2].SendMessage("OnClick");
            Assert.True(screen.face_check[2].enabled);
            Assert.False(screen.face_check[0].enabled);
            screen.mRoleName.text = "Bob";
            screen.OnBtnCreateRole();
            Assert.True(RunUntil(() => LastSent(246) != null));
            // Parameter 24 of op 246 carries the index of the face clicked, 2.
            Assert.Equal(2, LastSent(246).Parameters[24]);
        }

        [Fact]
        public void LockerModelPlaysItsShowPoseThenStandsAndStopsWhenPutAway()
        {
            // The model is built inactive so its LockerAnimation wakes only on activation, after
            // both clips have been assigned.
            GameObject model = new GameObject("RO1033");
            model.SetActive(false);
            Animation animation = model.AddComponent<Animation>();
            LockerAnimation locker = Host.FillSceneReferences(model.AddComponent<LockerAnimation>());
            locker.m_ShowPose = new AnimationClip { name = "show" };
            locker.m_Stand = new AnimationClip { name = "stand" };

            model.SetActive(true);
            Host.Run(1);
            Assert.Equal("show", animation.playing);
            Assert.Equal(WrapMode.Once, animation["show"].wrapMode);
            Assert.Equal(WrapMode.Loop, animation["stand"].wrapMode);
            // The show pose plays once on a higher layer than the looping stand, so it takes
            // precedence until it ends.
            Assert.True(animation["show"].layer > animation["stand"].layer);
            Assert.True(locker.m_particleSystem.isPlaying);

            locker.PlayAnimationDisable(); // another role chosen
            Assert.False(animation.isPlaying);
            Assert.False(locker.m_particleSystem.isPlaying);

            locker.PlayAnimationAgain();
            Assert.Equal("show", animation.playing);
            // Deactivating the object stops the particles as well, not only PlayAnimationDisable.
            model.SetActive(false);
            Assert.False(locker.m_particleSystem.isPlaying);
        }

        [Fact]
        public void CreateRoleAnswersShowTheReasonOrTheNewRole()
        {
            PlaceLockerRoom();
            GameUICharacter.Instance.SetShow(true);

            // Return code 3 maps to the name-taken message and 4 to the illegal-name message.
            Peer.ServerRespond(new OperationResponse { OperationCode = 246, ReturnCode = 3 });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == GameConfig.GetString("CREATEROLE_NAMEEXISTED")));
            Peer.ServerRespond(new OperationResponse { OperationCode = 246, ReturnCode = 4 });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == GameConfig.GetString("CREATEROLE_ILLEGAL")));

            GameUICharacter.Instance.mRoleName.text = "Bob";
            GameUICharacter.Instance.OnBtnCreateRole();
            Assert.True(RunUntil(() => LastSent(246) != null));
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 246, ReturnCode = 1,
                Parameters = new Dictionary<byte, object> { { 0, 56 }, { 8, new Hashtable() } }
            });
            // The new role, id 56, joins Ann, so the count reaches 2 and Bob lands in slot 1.
            Assert.True(RunUntil(() => RoleLoginDataHandle.Instance.LoginDataCount == 2));
            // Two frames let the slots refresh before their positions are read.
            Host.Run(2);
            Assert.Equal("Bob", Slot(1).m_lblName.text);
            Assert.Equal(Vector3.zero, Slot(1).transform.localPosition); // the new role is the one shown
            Assert.Equal(2000f, Slot(0).transform.localPosition.y);
        }

        [Fact]
        public void EnteringTheGameGoesToTheLastMapOrFirstToTheTown()
        {
            PlaceLockerRoom();

            Hero.MyHero.LastLoginMapID = 201;
            Hero.MyHero.LoginPublicMapID = 102;
            MultiplayManager.Instance.AddNewEvent(MPETypes.LOAD_ROLE_INFO);
            MultiplayManager.Instance.UpdateEvent();
            // After the first load, op 179 carries the last map 201, and the public map 102
            // becomes the last map for next time.
            Assert.Equal(102, Hero.MyHero.LastLoginMapID); // next time: back to the public map
            Assert.Equal(0, Hero.MyHero.LoginPublicMapID);

            // With no last map the role goes to the town, so the second op 179 carries 101.
            Hero.MyHero.LastLoginMapID = 0; // a role that never played
            MultiplayManager.Instance.AddNewEvent(MPETypes.LOAD_ROLE_INFO);
            MultiplayManager.Instance.UpdateEvent();

            // Both sends of op 179 are counted, in order: 201 first, then 101.
            Assert.True(RunUntil(() => Peer.SentOperations.Count(o => o.OperationCode == 179) == 2));
            Assert.Equal(new object[] { 201, 101 }, Peer.SentOperations.Where(o => o.OperationCode == 179).Select(o => o.Parameters[1]).ToArray());
        }
    }
}
