using System.Linq;
using _202;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game202Tests
    {
        static GameManager Enter(int seat)
        {
            // Message 1010 must come before 1000: the config carries the 27 fish kinds and the ten
            // cannon prices (10, 20, ... 100) that later messages rely on.
            GameTable.Enter("202");
            CommonBase.MyUserInfo.iDeskStation = seat;
            GameTable.Receive(GameManager.Instance, 1010, FishTable.Config(27));
            GameTable.Receive(GameManager.Instance, 1000, new CMD_GM_CurrentGameScene { btCureSeaSceneKind = 1 });
            return GameManager.Instance;
        }

        static Fish Trace(byte kind, uint id, params short[] xys)
        {
            // xys comes in triples of x, y and speed in the server's 1440×900 space; a trailing
            // one or two numbers is dropped by the integer division.
            object[] points = new object[xys.Length / 3];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new CMD_GM_FishTrajectoryPoint { nInitX = xys[3 * i], nInitY = xys[3 * i + 1], nSpead = xys[3 * i + 2] };
            }
            // The head record is followed by the point records; nInitCount has to match their
            // number.
            GameTable.Receive(GameManager.Instance, 1012, FishTable.Body(new CMD_GM_S_FishTrajectory { btFishKind = kind, dwFishID = id, nInitCount = (short)points.Length }, points));
            Transform fishes = GameUIManager.Instance.Parent_Fish;
            // The fish made by the message is taken as the last child of Parent_Fish, so every
            // call must create exactly one new fish.
            return fishes.GetChild(fishes.childCount - 1).GetComponent<Fish>();
        }

        static UIPlayerGroup Seat(int view)
        {
            return GameUIManager.Instance.Parent_FirstUI.Find("PlayerGroup" + view).GetComponent<UIPlayerGroup>();
        }

        [Fact]
        public void AnotherSeatShootsAndCatchesAFishThatSwamItsTrace()
        {
            GameManager game = Enter(0);
            GameTable.Receive(game, 1009, new CMD_GM_S_MoneyUpdate { wChairID = 1, iMoney = 1000 });
            Fish fish = Trace(4, 77, 0, 450, 50, 720, 450, 50);
            // Cannon index 2 is the third price in the config, 30, so chair 1's money drops from
            // 1000 to the "970" checked below.
            GameTable.Receive(game, 1003, new CMD_GM_S_ShootCannon { wChairID = 1, fAngle = -120, byCannonLevelIndex = 2, dwBulletID = 9 });
            Bullet bullet = Seat(1).DicBullets[9];
            Vector3 bulletFrom = bullet.transform.localPosition;
            Engine.Step(50);

            // Server x 0 shows at -568 for seat 0; at speed 50 the fish has moved 100 to 200 units
            // right after 50 steps.
            Assert.InRange(fish.transform.localPosition.x, -568 + 100, -568 + 200);
            Assert.Equal(120f, Mathf.Atan2(bullet.transform.localPosition.y - bulletFrom.y, bullet.transform.localPosition.x - bulletFrom.x) * Mathf.Rad2Deg, 1);
            Assert.Equal("970", Seat(1).UILbl_Money.text);

            // The catch adds iFishScore to the seat: 970 + 400 = "1370". It kills the fish, hides
            // the bullet and takes one net and one gold piece from the pools.
            GameTable.Receive(game, 1005, new CMD_GM_S_ShootFish { wChairID = 1, dwBulletID = 9, dwFishID = 77, btFishKind = 4, iFishScore = 400 });
            Assert.True(fish.IsDead);
            Assert.False(bullet.gameObject.activeSelf);
            Transform net = GamePoolManager.Instance.NetSpawnPool.transform.GetChild(0);
            Transform gold = GamePoolManager.Instance.GoldSpawnPool.transform.GetChild(0);
            Assert.True(net.gameObject.activeSelf && gold.gameObject.activeSelf);
            Assert.Equal("1370", Seat(1).UILbl_Money.text);
            Engine.Step(150);

            // After 150 more steps the fish object is destroyed, so Unity's bool test on it is
            // false, and the net and gold are back in their pools.
            Assert.False(fish);
            Assert.False(net.gameObject.activeSelf);
            Assert.False(gold.gameObject.activeSelf);
        }

        /// <summary>
        /// Seat 0 sees the server's screen as it is; seats 2 and 3 see it turned half a turn. For
        /// seat 3, server x 360 lies 360 left of the centre 720 and shows 360 × 568 / 720 = 284 to
        /// the right, while y 675 shows at -160.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, -568, -320)]
        [InlineData(2, 0, 0, 568, 320)]
        [InlineData(3, 360, 675, 284, -160)]
        public void TracePointsTurnFromTheServersScreenToTheSeatsView(int seat, short x, short y, float viewX, float viewY)
        {
            GameManager game = Enter(seat);
            // Speed 0 keeps the fish on its first point, so its position can be compared exactly
            // and then turned back into server coordinates.
            Fish fish = Trace(1, 5, x, y, 0, 720, 450, 0);

            Assert.Equal(new Vector3(viewX, viewY, 0), fish.transform.localPosition);
            float backX = fish.transform.localPosition.x;
            float backY = fish.transform.localPosition.y;
            game.RealPointToScreenPoint(ref backX, ref backY);
            Assert.Equal(x, backX, 3);
            Assert.Equal(y, backY, 3);
        }

        [Fact]
        public void TheOwnCatchOfAChainFishReportsTheFishOfItsKindsOnTheScreen()
        {
            using (ServerLog server = new ServerLog())
            {
                GameManager game = Enter(0);
                Assert.NotNull(server.WaitFor(1, 1));
                Trace(5, 1, 700, 450, 0, 720, 450, 0);
                Trace(2, 2, 300, 300, 0, 720, 450, 0);
                Trace(2, 3, -300, 300, 0, 720, 450, 0);
                Trace(3, 4, 900, 300, 0, 720, 450, 0);
                Engine.Step(1);
                // Catching chain fish 1 with FishKindGroup1 2 makes the client report the fish of
                // kind 2 on the server's screen. Fish 3 at x -300 is off it and fish 4 is kind 3,
                // so the body holds fish 1, a count of 1, then fish 2.
                GameTable.Receive(game, 1005, new CMD_GM_S_ShootFish { wChairID = 0, dwFishID = 1, btFishKind = 5, FishKindGroup1 = 2, iFishScore = 100 });

                Assert.Equal("01000000" + "0100" + "02000000", server.WaitFor(2000180, 1018));
            }
        }

        [Theory]
        [InlineData(1, 20)]
        [InlineData(3, 28)]
        [InlineData(27, 45)]
        public void AChainKillPaysItsFishOnOneStackAsHighAsTheKindsMultiple(byte kind, int steps)
        {
            GameManager game = Enter(0);
            Fish one = Trace(2, 2, 300, 300, 0, 720, 450, 0);
            Fish two = Trace(2, 3, 900, 300, 0, 720, 450, 0);
            // chair 2, bullet 0, the kind, bomb fish 1, score 300, net (0, 0), cannon 0, two fish: 2 and 3
            GameTable.Receive(game, 1019, System.Convert.FromHexString("02" + "0000" + kind.ToString("x2") + "01000000" + "2c01000000000000" + "00000000" + "00" + "0200" + "02000000" + "03000000"));

            Assert.True(one.IsDead && two.IsDead);
            // The chain kill pays its score of 300 to chair 2, which had no money before.
            Assert.Equal("300", Seat(2).UILbl_Money.text);
            UIMoneyEffect stack = Seat(2).GetComponentInChildren<UIMoneyEffect>();
            Engine.Step(100);
            Assert.Equal("300", stack.UILbl_Money.text);
            // After 100 steps the coin stack holds the kill's total, and its height is 6 per step,
            // where steps comes from the case's fish kind.
            Assert.Equal(steps * 6, stack.UISprite_Money.height);
        }

        [Fact]
        public void APressOnAFishLocksItAndFiresAtItUntilItSwimsOff()
        {
            using (ServerLog server = new ServerLog())
            {
                GameManager game = Enter(0);
                Assert.NotNull(server.WaitFor(1, 1));
                GameTable.Receive(game, 1009, new CMD_GM_S_MoneyUpdate { wChairID = 0, iMoney = 100 });
                Fish fish = Trace(3, 40, 720, 700, 80, 1440, 700, 80);
                GameUIManager ui = GameUIManager.Instance;
                // The lock switch has to be on, and a step has to pass, before a press on a fish
                // locks it.
                UICamera.Click(ui.transform.Find("UIBtn_LockFish").gameObject);
                Engine.Step(1);
                fish.SendMessage("OnPress", true);

                Assert.Same(fish, ui.MyPlayerGroup.FollowTargetFish);
                // The lock message carries fish id 40 (0x28) as four bytes and then 01 for locked;
                // the switch-off test expects 00 for the same fish.
                Assert.Equal("2800000001", server.WaitFor(2000180, 1013));
                Assert.NotNull(server.WaitFor(2000180, 1002));
                Bullet bullet = ui.MyPlayerGroup.DicBullets.Values.First();
                Engine.Step(5);
                // The muzzle is seat 0's gun in view space. A cross product near 0 puts the bullet
                // on the line from the muzzle to the fish.
                Vector3 muzzle = new Vector3(-284, -320, 0);
                Vector3 toFish = (fish.GetFishLocalPosition() - muzzle).normalized;
                Assert.Equal(0f, Vector3.Cross(toFish, (bullet.transform.localPosition - muzzle).normalized).z, 2);
                Assert.True(ui.MyPlayerGroup.Money < 100);

                // At speed 80 the fish leaves the screen within 300 steps; the lock is cleared
                // when it goes.
                Engine.Step(300);
                Assert.Null(ui.MyPlayerGroup.FollowTargetFish);
                Assert.False(fish);
            }
        }

        [Fact]
        public void AutoFireShootsWithoutAPressAndSwitchingTheLockOffUnlocksTheFish()
        {
            using (ServerLog server = new ServerLog())
            {
                GameManager game = Enter(0);
                Assert.NotNull(server.WaitFor(1, 1));
                GameTable.Receive(game, 1009, new CMD_GM_S_MoneyUpdate { wChairID = 0, iMoney = 1000 });
                Fish fish = Trace(3, 40, 720, 600, 0, 1440, 600, 0);
                GameUIManager ui = GameUIManager.Instance;
                // With auto-fire on, three shots (sub 1002) go out without any press on the fish.
                GameObject lockSwitch = FishTable.LockAndAutoFire(server, ui, fish, 1002);

                Assert.Same(fish, ui.MyPlayerGroup.FollowTargetFish);
                // A second click turns the lock off, and the unlock for fish 40 goes out.
                UICamera.Click(lockSwitch);
                Assert.Null(ui.MyPlayerGroup.FollowTargetFish);
                Assert.True(server.WaitFor("sub 1013 body 2800000000"));
            }
        }

        [Fact]
        public void ARobotsBulletThatMeetsAFishSendsTheHitOnTheServersScreen()
        {
            using (ServerLog server = new ServerLog())
            {
                GameManager game = Enter(0);
                Assert.NotNull(server.WaitFor(1, 1));
                // a fish stays on the server's (1080, 450), straight above the gun of chair 1
                Trace(3, 40, 1080, 450, 0, 1080, 450, 0);
                // the robot at chair 1 shoots bullet 20 straight up; chair 0 reports its hits
                GameTable.Receive(game, 1020, System.Convert.FromHexString("01A6FF00140000"));
                // Chair 0 reports the hit on the robot's behalf: chair 01, bullet 20, fish 40,
                // then the point in server coordinates, 1080 (0x0438) and 450 (0x01C2).
                Assert.Equal("011400" + "28000000" + "3804" + "C201", server.WaitFor(2000180, 1021));
            }
        }

        [Fact]
        public void PlayersWhoSitShowOnTheirSeatsAndLeaveThem()
        {
            GameManager game = Enter(0);
            game.Action_UserSit(GameTable.User(7, 1, "Ann", 300));
            game.Action_UserSit(GameTable.User(8, 3, "Bo", 500));
            // After the leave only user 7 is listed, and seat 3's labels are empty again.
            game.Action_UserLeft(GameTable.User(8, 3, "Bo", 500));

            Assert.Equal(new[] { 7 }, game.UserBaseInfo.Select(u => u.uiUserID));
            Assert.Equal("Ann 300", Seat(1).UILbl_Name.text + " " + Seat(1).UILbl_Money.text);
            Assert.Equal("", Seat(3).UILbl_Name.text + Seat(3).UILbl_Money.text);
        }

        [Fact]
        public void FrozenFishStayWhileTheStopTimeRunsAndSwimOnAfter()
        {
            Enter(0);
            Fish fish = Trace(2, 3, 720, 450, 100, 0, 450, 100);
            // The stop time is set after the fish is made, so the fish is held at the centre (view
            // x 0) for the first 25 steps and swims left after that.
            GameUIManager.Instance.FishStopTime = 1f;
            Engine.Step(25);
            Assert.Equal(0f, fish.transform.localPosition.x);
            Engine.Step(50);
            Assert.True(fish.transform.localPosition.x < -100);
        }

        [Fact]
        public void TheSettingsPanelsMusicOffButtonSwitchesTheMusicOff()
        {
            GameTable.Enter("202");
            UIGameSet panel = new GameObject("UIGameSet").AddComponent<UIGameSet>();
            panel.btn_music_close = new GameObject("btn_music_close").AddComponent<UIButton>();
            bool music = true;
            System.Action<EventParams> seen = e => music = (bool)e[0];
            // The handler goes on the shared EventManager, so the finally block removes it to keep
            // it out of later tests.
            EventManager.Instance.Regist(AUDIOMANAGER.BGSOURCESWITCH, seen);
            try
            {
                Engine.Step(2);
                UICamera.Click(panel.btn_music_close.gameObject);
                Assert.False(music);
            }
            finally
            {
                EventManager.Instance.UnRegist(AUDIOMANAGER.BGSOURCESWITCH, seen);
            }
        }
    }
}
