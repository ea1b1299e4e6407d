/*
 * Drives the game "206" scene with scripted server messages and engine steps, checking fish,
 * bullets, coins, seat labels, formations and outgoing messages. Enter seats the local player and
 * feeds a binary config of three cannon rates and 30 kinds; Trace adds a fish from a raw
 * trajectory message and returns it from GameUIManager.FishList. Catches go in as sub 1005 through
 * ShootFish or hand-built bodies of a header plus items, and Engine.Step advances frames for timed
 * effects. Seats are read by screen direction, which the desk station decides.
 */
using System;
using System.IO;
using _206;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game206Tests
    {
        /// <summary>
        /// Builds the table state every test starts from. The config carries a short rate count,
        /// ten int rate slots with only the first three used, 20 zero bytes, the int bullet limit,
        /// 30 kind records of an int 2k followed by the byte k, and 9 closing zero bytes.
        /// </summary>
        static GameManager Enter(int deskStation)
        {
            GameTable.Enter("206");
            CommonBase.MyUserInfo.iDeskStation = deskStation;
            Engine.Step(1);
            GameManager game = GameManager.Instance;
            GameTable.Receive(game, 1000, new CMD_GM_CurrentGameScene { btStatus = 3 });
            // cannon rates 10, 50, 100; 20 bullets on the screen; kind k has multiple 2k
            MemoryStream config = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(config);
            writer.Write((short)3);
            // With a count of 3, gun rate index 0, 1 and 2 mean 10, 50 and 100.
            foreach (int rate in new[] { 10, 50, 100, 0, 0, 0, 0, 0, 0, 0 })
            {
                writer.Write(rate);
            }
            writer.Write(new byte[20]);
            writer.Write(20);
            for (int kind = 1; kind <= 30; kind++)
            {
                writer.Write(kind * 2);
                writer.Write((byte)kind);
            }
            writer.Write(new byte[9]);
            GameTable.Receive(game, 1010, config.ToArray());
            return game;
        }

        /// <summary>
        /// Sends the header struct followed by raw shorts, three per point with server x and y
        /// first, then looks the new fish up in GameUIManager.FishList by id.
        /// </summary>
        static Fish Trace(GameManager game, uint fishID, byte kind, params short[] points)
        {
            byte[] head = DataParse.StructToBytes(new CMD_GM_S_FishTrajectory { btFishKind = kind, dwFishID = fishID });
            byte[] body = new byte[head.Length + points.Length * 2];
            head.CopyTo(body, 0);
            Buffer.BlockCopy(points, 0, body, head.Length, points.Length * 2);
            GameTable.Receive(game, 1012, body);
            return GameUIManager.Instance.FishList[fishID];
        }

        /// <summary>
        /// Sends a plain catch for one seat with its bullet id, score and gun rate index.
        /// </summary>
        static void ShootFish(GameManager game, byte chair, ushort bulletID, uint fishID, long score, byte rateIndex)
        {
            GameTable.Receive(game, 1005, new CMD_GM_S_ShootFish { wChairID = chair, dwBulletID = bulletID, dwFishID = fishID, iFishScore = score, byCannonLevelIndex = rateIndex });
        }

        [Fact]
        public void ARoundMakesFishBulletsCoinsAndPaysTheSeat()
        {
            GameManager game = Enter(0);
            Fish fish = Trace(game, 1, 5, 0, 450, 60, 1440, 450, 60);
            // Server (0, 450) maps to local (-568, 0) on desk 0.
            Assert.True(fish.transform.localPosition == new Vector3(-568, 0, 0));
            GameTable.Receive(game, 1009, new CMD_GM_S_MoneyUpdate { wChairID = 1, iMoney = 5000 });
            // Angle 60 from seat 1 sends bullet 7 up and to the right, as the x and y checks after
            // 25 steps expect.
            GameTable.Receive(game, 1003, new CMD_GM_S_ShootCannon { wChairID = 1, fAngle = 60, byCannonLevelIndex = 1, dwBulletID = 7 });
            UIPlayerGroup seat = GameObject.Find("PlayerGroup_1").GetComponent<UIPlayerGroup>();
            // Bullets are kept per seat in DicBullets by id.
            Transform bullet = seat.DicBullets[7].transform;
            Engine.Step(25);
            Assert.True(fish.transform.localPosition.x > -568 + 50);
            Assert.True(bullet.localPosition.y > 50 && bullet.localPosition.x > 25);

            // Catching with bullet 7 retires the bullet at once, pays 1000 onto 5000 and puts out
            // 1000 / (10 × 50) = 2 coins without a step.
            ShootFish(game, 1, 7, 1, 1000, 1);
            Assert.True(fish.IsDead);
            Assert.False(bullet.gameObject.activeSelf);
            Assert.Equal("6000", seat.UILbl_Money.text);
            Assert.Equal("50", seat.UILbl_GunRate.text);
            Transform gold = GamePoolManager.Instance.GoldSpawnPool.transform;
            Assert.Equal(2, gold.childCount);
            Engine.Step(150);
            Assert.False(fish);
            // The dead fish leaves FishList once it is destroyed.
            Assert.Empty(GameUIManager.Instance.FishList);
            Assert.False(gold.GetChild(0).gameObject.activeSelf);

            Fish other = Trace(game, 2, 3, 200, 0, 50, 900, 900, 50);
            // The fish already swimming is gone within the 160 steps that also bring the formation
            // state.
            GameTable.Receive(game, 1011, new CMD_GM_S_SwitchScene { szTraceFile = new byte[30] });
            Assert.Equal(GameState.GameState_Jiesuan, game.CurrentGameState);
            Engine.Step(160);
            Assert.False(other);
            Assert.Equal(GameState.GameState_FishZhen, game.CurrentGameState);
        }

        [Theory]
        [InlineData(0, 720, 450, 0, 0)]
        [InlineData(1, 1440, 900, 568, 320)]
        [InlineData(2, 1440, 900, -568, -320)]
        [InlineData(3, 360, 225, 284, 160)]
        public void ServerPointsTurnForTheUpperSeatsAndComeBack(int deskStation, short x, short y, float localX, float localY)
        {
            // Local = (server - (720, 450)) × (568/720, 320/450), negated on desks 2 and 3: (1440,
            // 900) gives (568, 320) on desk 1 and (-568, -320) on desk 2.
            GameManager game = Enter(deskStation);
            Fish fish = Trace(game, 1, 5, x, y, 60, 720, 450, 60);
            Assert.True(fish.transform.localPosition == new Vector3(localX, localY, 0));

            float serverX = localX;
            float serverY = localY;
            game.RealPointToScreenPoint(ref serverX, ref serverY);
            Assert.Equal(x, serverX, 3);
            Assert.Equal(y, serverY, 3);
        }

        [Theory]
        [InlineData(0, 2, 2)]
        [InlineData(2, 2, 0)]
        [InlineData(3, 0, 2)]
        [InlineData(3, 3, 1)]
        public void ASeatIsShownWhereTheViewOfTheTablePutsIt(int deskStation, byte chair, int direction)
        {
            // Chair c shows at direction c on desk 0 and at (c + 2) % 4 on desks 2 and 3: desk 3
            // puts chair 0 at 2 and chair 3 at 1, and the local seat at desk % 2.
            GameManager game = Enter(deskStation);
            GameTable.Receive(game, 1009, new CMD_GM_S_MoneyUpdate { wChairID = chair, iMoney = 777 });
            Assert.Equal("777", GameObject.Find("PlayerGroup_" + direction).GetComponent<UIPlayerGroup>().UILbl_Money.text);
            Assert.Equal(deskStation % 2, GameUIManager.Instance.MyPlayerGroup.Direction);
        }

        [Theory]
        [InlineData(1000, 1, 2)]
        [InlineData(80, 0, 1)]
        [InlineData(100000, 2, 10)]
        public void ACatchPaysItsScoreAndSendsACoinForEachTenTimesTheGun(long score, byte rateIndex, int coins)
        {
            // The cases expect score / (10 × rate) coins, at least one and at most ten: 80 at rate
            // 10 gives 0.8 yet 1, and 100000 at rate 100 gives 100 yet 10.
            GameManager game = Enter(0);
            Trace(game, 1, 5, 0, 450, 60, 1440, 450, 60);
            // Fish 2 stays in FishList, so a catch removes only the fish it names.
            Trace(game, 2, 6, 0, 300, 60, 1440, 300, 60);
            ShootFish(game, 0, 1, 1, score, rateIndex);
            Assert.Equal(coins, GamePoolManager.Instance.GoldSpawnPool.transform.childCount);
            Assert.Equal(score.ToString(), GameUIManager.Instance.MyPlayerGroup.UILbl_Money.text);
            Assert.True(GameUIManager.Instance.FishList.ContainsKey(2));
        }

        [Fact]
        public void ABombCatchTakesTheFishItReachesWithALightning()
        {
            GameManager game = Enter(0);
            Trace(game, 1, 5, 0, 450, 60, 1440, 450, 60);
            Fish reached = Trace(game, 2, 6, 0, 300, 60, 1440, 300, 60);
            // nFloatFishCount 1 announces the one item after the header; that fish dies too and
            // one lightning comes from the thunder pool.
            byte[] head = DataParse.StructToBytes(new CMD_GM_S_ShootFish { wChairID = 0, dwFishID = 1, iFishScore = 500, nFloatFishCount = 1 });
            byte[] item = DataParse.StructToBytes(new CMD_GM_S_ShootFishItem { dwFishID = 2, btFishKind = 6 });
            byte[] body = new byte[head.Length + item.Length];
            head.CopyTo(body, 0);
            item.CopyTo(body, head.Length);
            GameTable.Receive(game, 1005, body);
            Assert.True(reached.IsDead);
            Assert.Empty(GameUIManager.Instance.FishList);
            Assert.Equal(1, GamePoolManager.Instance.ThunderSpawnPool.transform.childCount);
        }

        [Fact]
        public void PressingAFishLocksItAndTheGunShootsAtItUntilTheLockIsOffOrItLeaves()
        {
            GameManager game = Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            // The route runs from server (1000, 800) to (1500, 800), past the 1440 right edge, so
            // the fish leaves within 50 steps.
            Fish fish = Trace(game, 1, 5, 1000, 800, 300, 1500, 800, 300);
            ui.transform.Find("Button_LockFish").SendMessage("OnClick");
            Engine.Step(1);
            fish.SendMessage("OnPress", true);
            Assert.Same(fish, ui.MyPlayerGroup.FollowTargetFish);
            // The press locks the fish without holding the mouse; 12 steps later the gun is firing
            // on its own.
            Assert.False(ui.IsPressMouse);
            Engine.Step(12);
            Assert.True(ui.IsPressMouse);
            Bullet bullet = Assert.Single(ui.MyPlayerGroup.DicBullets).Value;
            // The fish lies up and to the right of the single bullet, so the shot heads toward it.
            Vector3 toFish = fish.GetFishLocalPosition() - bullet.transform.localPosition;
            Assert.True(toFish.x > 0 && toFish.y > 0);

            ui.transform.Find("Button_LockFish").SendMessage("OnClick");
            Assert.Null(ui.MyPlayerGroup.FollowTargetFish);
            // Switching the lock off clears the target; switched on and pressed again, the lock
            // drops by itself once the fish has left and can no longer be hit.
            ui.transform.Find("Button_LockFish").SendMessage("OnClick");
            fish.SendMessage("OnPress", true);
            Engine.Step(50);
            Assert.Null(ui.MyPlayerGroup.FollowTargetFish);
            Assert.False(fish.IsCanHit);
        }

        [Fact]
        public void TheAutoFireButtonShootsWithoutAPress()
        {
            Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            // After 25 steps three bullets are out; turning auto fire off stops new shots while
            // the three stay 25 steps later.
            ui.transform.Find("Button_AutoShot").SendMessage("OnClick");
            Engine.Step(25);
            Assert.Equal(3, ui.MyPlayerGroup.DicBullets.Count);
            ui.transform.Find("Button_AutoShot").SendMessage("OnClick");
            Engine.Step(25);
            Assert.Equal(3, ui.MyPlayerGroup.DicBullets.Count);
        }

        [Fact]
        public void TheFormationsSwimInALineAndRoundTheirCircles()
        {
            GameManager game = Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            // Three kind 3 fish, ids 10 to 12, queue on one route, each gap 100 × 568/720 = 78.89
            // local units, so fish 12, two gaps back, starts at -568 - 157.78 = -725.78; the
            // circle message makes two rings of four kind 4 fish, ids 20 to 27, round server (720,
            // 450).
            GameTable.Receive(game, 1015, FishTable.Body(new CMD_GM_S_SpecialFishTrajectory_O { btFishKind = 3, dwStartFishID = 10, nFishCount = 3, nFishDistance = 100 },
                new CMD_GM_FishTrajectoryPoint { nInitX = 0, nInitY = 450, nSpead = 100 }, new CMD_GM_FishTrajectoryPoint { nInitX = 1440, nInitY = 450, nSpead = 100 }));
            GameTable.Receive(game, 1016, new CMD_GM_S_SpecialFishTrajectory_T { btFishKind = 4, dwStartFishID = 20, nFishCountEveryCircle = 4, btTotalCircleCount = 2, nCenterPX = 720, nCenterPY = 450, nSpead = 90 });
            // the line queues 100 design units apart behind its first point
            Assert.Equal(-568f - 2 * 78.89f, ui.FishList[12].transform.localPosition.x, 1);
            // two rings of four, the outer one 200 from the centre
            Transform ring = ui.FishList[20].transform.parent;
            Assert.Equal(8, ring.GetComponent<RoundFishControl>().MyFishList.Count);
            // The centre maps to local (0, 0), so this length is the radius of fish 24, the first
            // of the outer ring.
            Assert.Equal(200f, ui.FishList[24].transform.localPosition.magnitude, 2);
            // After 100 steps the line has moved right and the ring has turned with its fish still
            // on it; 150 steps later fish 20 is back under Parent_Fish.
            Engine.Step(100);
            Assert.True(ui.FishList[12].transform.localPosition.x > -568f);
            Assert.Same(ring, ui.FishList[20].transform.parent);
            Assert.NotEqual(0f, ring.localEulerAngles.z);
            Engine.Step(150);
            Assert.Same(ui.Parent_Fish, ui.FishList[20].transform.parent);
        }

        [Fact]
        public void AChestBallBlastTakesTheFishOfItsList()
        {
            GameManager game = Enter(0);
            Fish ball = Trace(game, 1, 5, 0, 450, 60, 1440, 450, 60);
            Fish reached = Trace(game, 2, 6, 0, 300, 60, 1440, 300, 60);
            // The ball and its one listed fish both die, and the blast's 300 is paid to the local
            // seat.
            GameTable.Receive(game, 1026, FishTable.Body(new CMD_GM_S_ChestBall_Blast { wChairID = 0, dwFishID = 1, iFishScore = 300, nFishCount = 1 }, new CMD_GM_S_ShootFishItem { dwFishID = 2 }));
            Assert.True(ball.IsDead && reached.IsDead);
            Assert.Equal("300", GameUIManager.Instance.MyPlayerGroup.UILbl_Money.text);
        }

        [Fact]
        public void AnEnergyChargeColoursTheNetsOfTheSeat()
        {
            GameManager game = Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            // Flag 2 charges the local seat, so its next net comes from the red prefab.
            GameTable.Receive(game, 1017, new CMD_GM_S_EnergyGravityCannon { wChairID = 0, btFlag = 2 });
            ui.IsPressMouse = true;
            Engine.Step(1);
            // Destroying the one bullet by hand casts its net.
            Assert.Single(ui.MyPlayerGroup.DicBullets).Value.DestroyBullet();
            Assert.Equal("Trans_NetRed_3(Clone)", GamePoolManager.Instance.NetSpawnPool.transform.GetChild(0).name);
        }

        [Fact]
        public void ASceneSwitchPutsTheFishOfItsTraceFileOnTheirTraces()
        {
            GameManager game = Enter(0);
            GameTable.Receive(game, 1011, new CMD_GM_S_SwitchScene { szTraceFile = FishTable.TraceFile("206"), szFileVersion = 2, bLToR = 1 });
            Engine.Step(152);
            // left to right: the route swims from (-284, 0) to the right
            Transform fish = GameUIManager.Instance.FishList[41].transform;
            Assert.InRange(fish.localPosition.x, -283f, -150f);
            Assert.Equal(0f, fish.localPosition.y, 2);
            Transform ring = GameUIManager.Instance.FishList[51].transform.parent;
            Assert.Equal(2, ring.GetComponent<RoundFishControl>().MyFishList.Count);
            Assert.True(ring.localPosition == Vector3.zero);
        }

        [Fact]
        public void ADrillCatchPullsEachFishBackToTheGun()
        {
            GameManager game = Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            // Kind 5 starts at the centre with a zero third value, and the drill message lists it
            // with btIsEnd 1.
            Fish fish = Trace(game, 1, 5, 720, 450, 0, 1440, 450, 0);
            GameTable.Receive(game, 1024, FishTable.Body(new CMD_GM_S_DHND_DO_Catch_Fish { btChairID = 0, iCurTotalCaptureMoney = 900, btIsEnd = 1, btFishCount = 1 }, new CMD_GM_DHND_CatchFishInfoItem { dwFishIDList = 1, btFishKind = 5 }));
            // The fish leaves FishList at once, dies within 80 steps under the
            // Trans_LongXiaoJiuTian effect and is destroyed 100 steps later.
            Assert.Empty(ui.FishList);
            Engine.Step(80);
            Assert.True(fish.IsDead);
            Assert.Equal("Trans_LongXiaoJiuTian(Clone)", fish.transform.parent.name);
            Engine.Step(100);
            Assert.False(fish);
        }

        [Fact]
        public void FrozenFishWaitWhileOthersSwimOn()
        {
            GameManager game = Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            Fish frozen = Trace(game, 1, 5, 0, 450, 60, 1440, 450, 60);
            Fish free = Trace(game, 2, 6, 0, 300, 60, 1440, 300, 60);
            // The fish and the UI share stop id 3, and a stop time of 0.5 holds only the matching
            // fish: still at -568 after 20 steps while fish 2 swims, moving again after 40.
            frozen.FishStopID = 3;
            ui.FishStopID = 3;
            ui.FishStopTime = 0.5f;
            Engine.Step(20);
            Assert.Equal(-568f, frozen.transform.localPosition.x, 2);
            Assert.True(free.transform.localPosition.x > -568f);
            Engine.Step(20);
            Assert.True(frozen.transform.localPosition.x > -568f);
        }

        [Fact]
        public void ChangingTheGunGoesRoundTheRatesOfTheConfig()
        {
            Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            // The rates are 10, 50 and 100 from index 0; going back from index 0 wraps to 100, and
            // two steps forward go 100 to 10 to 50.
            ui.ChangGunCode(false);
            Assert.Equal("100", ui.MyPlayerGroup.UILbl_GunRate.text);
            ui.ChangGunCode(true);
            ui.ChangGunCode(true);
            Assert.Equal("50", ui.MyPlayerGroup.UILbl_GunRate.text);
        }

        [Fact]
        public void TheOwnShotReachesTheServer()
        {
            using (ServerLog server = new ServerLog(null, "2000180 1000 0003"))
            {
                GameManager game = Enter(0);
                server.WaitFor("NetworkManager: connected");
                // Holding the mouse fires the first bullet, and its shot message is awaited before
                // the log is checked.
                GameUIManager.Instance.IsPressMouse = true;
                server.WaitFor("sub 1002");
                // bullet 1 at 90 degrees, gun rate index 0
                Assert.Contains("received main 2000180 sub 1002 body 01005A0000", server.Text);
            }
        }
    }
}
