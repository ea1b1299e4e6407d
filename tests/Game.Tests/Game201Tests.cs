/*
 * Tests fish-shooting game 201 by sending server messages and reading fish, bullets, seats and
 * pools back. Enter sets my station, then sends the config from FishTable.Config(22) and the
 * scene. Trace sends one trajectory and returns the fish it spawns, and Catch builds a shoot-fish
 * result. Server points are centred on 720, 450, and each seat sees them turned into its own view,
 * which the muzzle and angle checks rely on. Locking, auto fire and touches are checked through
 * what ServerLog records, with Engine.Step driving time.
 */
using System.Collections.Generic;
using System.Linq;
using _201;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game201Tests
    {
        static GameManager Enter(int seat)
        {
            GameTable.Enter("201");
            // The seat is written into the shared MyUserInfo before the config arrives, and it
            // stays there after the test.
            CommonBase.MyUserInfo.iDeskStation = seat;
            GameTable.Receive(GameManager.Instance, 1010, FishTable.Config(22));
            GameTable.Receive(GameManager.Instance, 1000, new CMD_GM_CurrentGameScene { btCureSeaSceneKind = 1 });
            return GameManager.Instance;
        }

        static Fish Trace(byte kind, uint id, params short[] xys)
        {
            // xys is read in triples of x, y and speed. Integer division drops a trailing partial
            // triple, so seven values make two points.
            object[] points = new object[xys.Length / 3];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new CMD_GM_FishTrajectoryPoint { nInitX = xys[3 * i], nInitY = xys[3 * i + 1], nSpead = xys[3 * i + 2] };
            }
            GameTable.Receive(GameManager.Instance, 1012, FishTable.Body(new CMD_GM_S_FishTrajectory { btFishKind = kind, dwFishID = id, nInitCount = (short)points.Length }, points));
            Transform fishes = GameUIManager.Instance.Parent_Fish;
            // The newest fish is the last child of Parent_Fish.
            return fishes.GetChild(fishes.childCount - 1).GetComponent<Fish>();
        }

        static UIPlayerGroup Seat(int view)
        {
            return GameUIManager.Instance.Parent_FirstUI.Find("PlayerGroup" + view).GetComponent<UIPlayerGroup>();
        }

        static CMD_GM_S_ShootFish Catch(byte chair, ushort bullet, uint fish, byte kind, long score, short more)
        {
            return new CMD_GM_S_ShootFish { wChairID = chair, dwBulletID = bullet, dwFishID = fish, btFishKind = kind, iFishScore = score, nFloatFishCount = more };
        }

        [Fact]
        public void AnotherSeatShootsAndCatchesAFishThatSwamItsTrace()
        {
            GameManager game = Enter(0);
            // Seat 1 starts with 1000 and shows 970 after one shot; the catch of 400 below brings
            // it to 1370.
            GameTable.Receive(game, 1009, new CMD_GM_S_MoneyUpdate { wChairID = 1, iMoney = 1000 });
            Fish fish = Trace(4, 77, 0, 450, 50, 720, 450, 50);
            GameTable.Receive(game, 1003, new CMD_GM_S_ShootCannon { wChairID = 1, fAngle = -120, byCannonLevelIndex = 2, dwBulletID = 9 });
            Bullet bullet = Seat(1).DicBullets[9];
            Vector3 bulletFrom = bullet.transform.localPosition;
            Engine.Step(50);

            // The fish starts at server x 0, which is view x -568, and at speed 50 it has moved
            // between 100 and 200 after 50 steps.
            Assert.InRange(fish.transform.localPosition.x, -568 + 100, -568 + 200);
            // The bullet fired at -120 travels at 120 degrees in this view, measured from where it
            // started.
            Assert.Equal(120f, Mathf.Atan2(bullet.transform.localPosition.y - bulletFrom.y, bullet.transform.localPosition.x - bulletFrom.x) * Mathf.Rad2Deg, 1);
            Assert.Equal("970", Seat(1).UILbl_Money.text);

            // The catch names bullet 9 and fish 77, so both are taken out and a net and a gold
            // come from their pools.
            GameTable.Receive(game, 1005, Catch(1, 9, 77, 4, 400, 0));
            Assert.True(fish.IsDead);
            Assert.False(bullet.gameObject.activeSelf);
            Transform net = GamePoolManager.Instance.NetSpawnPool.transform.GetChild(0);
            Assert.True(net.gameObject.activeSelf);
            Transform gold = GamePoolManager.Instance.GoldSpawnPool.transform.GetChild(0);
            Assert.True(gold.gameObject.activeSelf);
            // The 250 steps let the pools take back the net and the gold and destroy the fish.
            // Assert.False(fish) relies on Unity treating a destroyed object as false.
            Engine.Step(250);

            Assert.False(fish);
            Assert.False(net.gameObject.activeSelf);
            Assert.False(gold.gameObject.activeSelf);
            Assert.Equal("1370", Seat(1).UILbl_Money.text);
        }

        /// <summary>
        /// Seats 0 and 1 scale the offset from 720, 450 by 568/720 in x and 320/450 in y, and seats
        /// 2 and 3 also negate both. For seat 3, (360, 675) gives (-360 * 568/720, 225 * 320/450) =
        /// (-284, 160), which is negated to (284, -160); RealPointToScreenPoint must undo this to
        /// three decimals.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, -568, -320)]
        [InlineData(1, 720, 450, 0, 0)]
        [InlineData(1, 1440, 0, 568, -320)]
        [InlineData(2, 0, 0, 568, 320)]
        [InlineData(3, 360, 675, 284, -160)]
        public void TracePointsTurnFromTheServersScreenToTheSeatsView(int seat, short x, short y, float viewX, float viewY)
        {
            GameManager game = Enter(seat);
            Fish fish = Trace(1, 5, x, y, 0, 720, 450, 0);

            Assert.Equal(new Vector3(viewX, viewY, 0), fish.transform.localPosition);
            float backX = fish.transform.localPosition.x;
            float backY = fish.transform.localPosition.y;
            game.RealPointToScreenPoint(ref backX, ref backY);
            Assert.Equal(x, backX, 3);
            Assert.Equal(y, backY, 3);
        }

        /// <summary>
        /// The bomb also catches fish 2 and pays 300 + 20 = 320 on a single stack at seat view 2.
        /// The stack rises 6 per step of the kind, so kind 2 with 8 steps is 48 high.
        /// </summary>
        [Theory]
        [InlineData(2, 8)]
        [InlineData(5, 15)]
        [InlineData(22, 30)]
        public void ABombCatchPaysAllItsFishOnOneStackAsHighAsTheKindsMultiple(byte kind, int steps)
        {
            GameManager game = Enter(0);
            Fish bomb = Trace(kind, 1, 700, 450, 0, 720, 450, 0);
            Fish near = Trace(1, 2, 900, 300, 0, 720, 450, 0);
            GameTable.Receive(game, 1005, FishTable.Body(Catch(2, 1, 1, kind, 300, 1), new CMD_GM_S_ShootFishItem { dwFishID = 2, btFishKind = 1, iFishScore = 20 }));

            Assert.True(bomb.IsDead && near.IsDead);
            Assert.True(GamePoolManager.Instance.ThunderSpawnPool.transform.GetChild(0).gameObject.activeSelf);
            UIMoneyEffect stack = Seat(2).GetComponentInChildren<UIMoneyEffect>();
            Engine.Step(60);
            Assert.Equal("320", stack.UILbl_Money.text);
            Assert.Equal(steps * 6, stack.UISprite_Money.height);
            // The seat's own label stays empty while the stack plays, and reads 320 after 100 more
            // steps.
            Assert.Equal("", Seat(2).UILbl_Money.text);
            Engine.Step(100);
            Assert.Equal("320", Seat(2).UILbl_Money.text);
        }

        /// <summary>
        /// Seat 0 with 100 to shoot, and fish 40 (kind 3) of the trace given.
        /// </summary>
        static Fish Seated(ServerLog server, params short[] trace)
        {
            GameManager game = Enter(0);
            // WaitFor(1, 1) must find main 1 sub 1 sent before the seat gets money.
            Assert.NotNull(server.WaitFor(1, 1));
            GameTable.Receive(game, 1009, new CMD_GM_S_MoneyUpdate { wChairID = 0, iMoney = 100 });
            return Trace(3, 40, trace);
        }

        /// <summary>
        /// Seat 0 with 100 to shoot, locking on, presses fish 40 (kind 3) of the trace given.
        /// </summary>
        static Fish Pressed(ServerLog server, params short[] trace)
        {
            Fish fish = Seated(server, trace);
            // The lock button is clicked and one step run, so the lock is on when the fish is
            // pressed.
            UICamera.Click(GameUIManager.Instance.transform.Find("UIBtn_LockFish").gameObject);
            Engine.Step(1);
            fish.SendMessage("OnPress", true);
            return fish;
        }

        [Fact]
        public void APressOnAFishLocksItAndFiresAtItUntilItSwimsOff()
        {
            using (ServerLog server = new ServerLog())
            {
                // This fish runs along y 700 to x 1440 at speed 80. It swims off, and the 300
                // steps below end the lock.
                Fish fish = Pressed(server, 720, 700, 80, 1440, 700, 80);
                GameUIManager ui = GameUIManager.Instance;

                Assert.Same(fish, ui.MyPlayerGroup.FollowTargetFish);
                // The lock on fish 40 goes out as sub 1013, and a shot follows as sub 1002.
                Assert.Equal("2800000001", server.WaitFor(2000180, 1013));
                Assert.NotNull(server.WaitFor(2000180, 1002));
                Bullet bullet = ui.MyPlayerGroup.DicBullets.Values.First();
                Engine.Step(5);
                // Seat 0's muzzle sits at (-284, -320). A cross product with z near zero means the
                // bullet flies along the line to the fish.
                Vector3 muzzle = new Vector3(-284, -320, 0);
                Vector3 toFish = (fish.GetFishLocalPosition() - muzzle).normalized;
                Assert.Equal(0f, Vector3.Cross(toFish, (bullet.transform.localPosition - muzzle).normalized).z, 2);
                // Shooting takes money, so the seat holds less than the 100 it was given.
                Assert.True(ui.MyPlayerGroup.Money < 100);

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
                // The switch returned here is clicked again to turn the lock off, which clears the
                // target and sends another 1013.
                GameObject lockSwitch = FishTable.LockAndAutoFire(server, ui, fish, 1002);

                Assert.Same(fish, ui.MyPlayerGroup.FollowTargetFish);
                UICamera.Click(lockSwitch);
                Assert.Null(ui.MyPlayerGroup.FollowTargetFish);
                Assert.True(server.WaitFor("sub 1013 body 2800000000"));
            }
        }

        [Fact]
        public void ATouchOnAFishOffTheMiddleAimsTheGunAtIt()
        {
            using (ServerLog server = new ServerLog())
            {
                Fish fish = Seated(server, 100, 450, 0, 100, 450, 0);
                // Program.Touch presses the fish through its collider, as a touch would.
                Start.Program.Touch("press", "gamegroup(Clone)/Parent_Fish/" + fish.name);

                // The angle is the Int16 at byte offset 2 of the shot body, read little-endian by
                // BitConverter. It must be the negative of the angle from the muzzle to the fish,
                // within one degree.
                short angle = System.BitConverter.ToInt16(System.Convert.FromHexString(server.WaitFor(2000180, 1002)), 2);
                Vector3 toFish = fish.GetFishLocalPosition() - new Vector3(-284, -320, 0);
                Assert.InRange(angle, -Vector3.Angle(toFish, Vector3.right) - 1, -Vector3.Angle(toFish, Vector3.right) + 1);
            }
        }

        [Fact]
        public void AnOwnBulletThatMeetsAFishSendsTheHit()
        {
            using (ServerLog server = new ServerLog())
            {
                Pressed(server, 720, 450, 0, 720, 450, 0);
                // The fish stays at the centre, so the bullet fired on the press meets it and the
                // hit goes out as sub 1004.
                Assert.Equal("010028000000D002C201", server.WaitFor(2000180, 1004));
            }
        }

        [Fact]
        public void ARobotsBulletThatMeetsAFishSendsTheHitWithTheRobotsChair()
        {
            using (ServerLog server = new ServerLog())
            {
                GameManager game = Enter(3);
                Assert.NotNull(server.WaitFor(1, 1));
                Trace(3, 40, 720, 450, 0, 720, 450, 0);
                // the robot at chair 1 shoots bullet 20 at -132 degrees, at the fish; chair 3 reports its hits
                GameTable.Receive(game, 1018, System.Convert.FromHexString("017CFF00140003"));
                Assert.StartsWith("011400" + "28000000", server.WaitFor(2000180, 1019));
            }
        }

        [Fact]
        public void PlayersWhoSitShowOnTheirSeatsAndLeaveThem()
        {
            GameManager game = Enter(0);
            game.Action_UserSit(GameTable.User(7, 1, "Ann", 300));
            game.Action_UserSit(GameTable.User(8, 3, "Bo", 500));
            // Bo sits at 3 and leaves again, so only Ann remains in UserBaseInfo and seat view 3
            // shows blank labels.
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
            // With FishStopTime set to 1 the fish starting at the centre holds x 0 through 25
            // steps, and it has passed -100 after 50 more.
            GameUIManager.Instance.FishStopTime = 1f;
            Engine.Step(25);
            Assert.Equal(0f, fish.transform.localPosition.x);
            Engine.Step(50);
            Assert.True(fish.transform.localPosition.x < -100);
        }

        [Fact]
        public void ACircleWithARedFishTurnsRoundItsCentreAndThenItsFishSwimOff()
        {
            GameManager game = Enter(0);
            // There are six fish per circle in one circle, starting at id 200, so the red id 202
            // is RoundFish's third child, at index 2.
            GameTable.Receive(game, 1016, new CMD_GM_S_SpecialFishTrajectory2 { dwFishID = 200, btFishKind = 2, dwStartFishID = 200, nFishCountEveryCircle = 6, btTotalCircleCount = 1, dwRedFishID = 202, nCenterPX = 720, nCenterPY = 450, nSpead = 180 });
            Transform round = GameUIManager.Instance.Parent_Fish.Find("RoundFish");
            Fish red = round.GetChild(2).GetComponent<Fish>();
            Assert.Equal(new Color(255, 0, 0), red.UISprite_Fishs[0].color);
            Engine.Step(50);
            Assert.Equal(180f, round.localEulerAngles.z, 0);

            Engine.Step(80);
            // After 80 more steps RoundFish is destroyed and its fish sit under Parent_Fish. From
            // there they swim away from the centre until they are destroyed too.
            Assert.False(round);
            Assert.Same(GameUIManager.Instance.Parent_Fish, red.transform.parent);
            float off = red.transform.localPosition.magnitude;
            Engine.Step(1);
            Assert.True(red.transform.localPosition.magnitude > off);
            Engine.Step(50);
            Assert.False(red);
        }
    }
}
