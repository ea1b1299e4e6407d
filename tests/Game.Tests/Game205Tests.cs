/*
 * Drives the game "205" scene with scripted server messages and engine steps, then checks fish and
 * bullet positions, seat labels, pooled coins and effects, and the messages the client sends back.
 * Each test first calls Enter, which seats the local player, sets the scene status and feeds a
 * binary config of cannon rates and fish kinds. Trace then adds a fish from a raw trajectory
 * message and returns it from FishManager. Messages go in through GameTable.Receive by sub id, and
 * Engine.Step advances frames so timed effects, payouts and destruction can be seen. Tests that
 * check outgoing traffic run inside a ServerLog and search its text.
 */
using System;
using System.IO;
using System.Linq;
using _205;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game205Tests
    {
        /// <summary>
        /// Builds the table state every test starts from; the desk station decides which chair is
        /// the local seat and whether server points are turned. The config bytes follow the
        /// message's field order and sizes: a short rate count, ten int rate slots, 20 zero bytes,
        /// the int bullet limit, per kind a byte id and three shorts, then 13 closing zero bytes.
        /// </summary>
        static GameManager Enter(int deskStation)
        {
            GameTable.Enter("205");
            CommonBase.MyUserInfo.iDeskStation = deskStation;
            // One engine step runs after the seat is set and before GameManager.Instance is read.
            Engine.Step(1);
            GameManager game = GameManager.Instance;
            GameTable.Receive(game, 1000, new CMD_GM_CurrentGameScene { btStatus = 3 });
            // cannon rates 10, 50, 100; 20 bullets on the screen; 33 kinds, 100 wide
            MemoryStream config = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(config);
            writer.Write((short)3);
            // Only the first three slots are real rates, as the count of 3 above says, so gun rate
            // index 0, 1 and 2 mean 10, 50 and 100.
            foreach (int rate in new[] { 10, 50, 100, 0, 0, 0, 0, 0, 0, 0 })
            {
                writer.Write(rate);
            }
            writer.Write(new byte[20]);
            writer.Write(20);
            // Kind k gets the short 2k, so kind 5 carries 10 and kind 33 carries 66.
            for (int kind = 1; kind <= 33; kind++)
            {
                writer.Write((byte)kind);
                writer.Write((short)(kind * 2));
                writer.Write((short)100);
                writer.Write((short)60);
            }
            writer.Write(new byte[13]);
            GameTable.Receive(game, 1010, config.ToArray());
            return game;
        }

        /// <summary>
        /// Sends a trajectory message made of the header struct followed by the given shorts, three
        /// per point, whose first two are server x and y on a 1440 by 900 field centred at (720,
        /// 450). The new fish is then looked up by its id in FishManager.
        /// </summary>
        static Fish Trace(GameManager game, uint fishID, byte kind, params short[] points)
        {
            byte[] head = DataParse.StructToBytes(new CMD_GM_S_FishTrajectory { btFishKind = kind, dwFishID = fishID });
            byte[] body = new byte[head.Length + points.Length * 2];
            head.CopyTo(body, 0);
            // BlockCopy copies the shorts as raw bytes in memory order, two bytes each, straight
            // after the header.
            Buffer.BlockCopy(points, 0, body, head.Length, points.Length * 2);
            GameTable.Receive(game, 1012, body);
            return FishManager.Instance.FishList[fishID];
        }

        /// <summary>
        /// Player groups are indexed by screen direction, not by chair; in these tests chair 3
        /// shows at direction 3 on desk 0 and at direction 1 on desk 2.
        /// </summary>
        static UIPlayerGroup Seat(int direction)
        {
            return GameUIManager.Instance.PlayerGroups[direction];
        }

        /// <summary>
        /// Builds the kill record nested in the drum death message, with gun rate index 1 fixed.
        /// </summary>
        static CommomFishKill Kill(byte chair, uint fishID, long score)
        {
            return new CommomFishKill { btChairID = chair, dwFishID = fishID, iFishScore = score, btCannonLevelIndex = 1 };
        }

        [Fact]
        public void ARoundMakesFishBulletsCoinsAndPaysTheSeat()
        {
            GameManager game = Enter(0);
            // Kind 5 swims from server (0, 450) to (1440, 450), so it starts at local (-568, 0),
            // the left edge on the centre line.
            Fish fish = Trace(game, 1, 5, 0, 450, 60, 1440, 450, 60);
            GameTable.Receive(game, 1009, new CMD_GM_S_MoneyUpdate { wChairID = 1, iMoney = 5000 });
            // Seat 1 fires bullet 7 at 90 degrees, which the checks below expect to rise with x
            // staying near 0.
            GameTable.Receive(game, 1002, new CMD_GM_S_ShootCannon { wChairID = 1, fAngle = 90, byCannonLevelIndex = 1, dwBulletID = 7 });
            // Assert.Single fails unless exactly one bullet sits in the pool.
            Transform bullet = Assert.Single(GamePoolManager.Instance.BulletSpawnPool.transform.GetComponentsInChildren<Bullet>()).transform;
            Engine.Step(25);
            // Being more than 50 units right of -568 shows the fish has swum right.
            Assert.True(fish.transform.localPosition.x > -568 + 50);
            Assert.True(bullet.localPosition.y > 100 && Mathf.Abs(bullet.localPosition.x) < 1);

            // The catch adds 1000 to the 5000 set above for 6000, and rate index 1 shows the gun
            // rate 50.
            GameTable.Receive(game, 1004, new CMD_GM_S_ShootFish { wChairID = 1, dwBulletID = 7, dwFishID = 1, iFishScore = 1000, byCannonLevelIndex = 1 });
            Assert.True(fish.IsDead);
            Assert.Equal("6000", Seat(1).UILbl_Money.text);
            Assert.Equal("50", Seat(1).UILbl_GunRate.text);
            Engine.Step(30);
            Transform gold = GamePoolManager.Instance.GoldSpawnPool.transform;
            // 1000 divided by ten times the rate of 50 gives 2 coins.
            Assert.Equal(2, gold.childCount);
            Engine.Step(150);
            // Unity's bool test on an object is false once it is destroyed, so the dead fish is
            // gone after 150 steps.
            Assert.False(fish);
            // The coin stays in the pool as an inactive child rather than being removed.
            Assert.False(gold.GetChild(0).gameObject.activeSelf);

            Fish other = Trace(game, 2, 3, 200, 300, 50, 900, 600, 50);
            // The scene switch moves to the settlement state at once and to the formation state
            // after 160 steps; the fish already swimming is gone only after a further 600.
            GameTable.Receive(game, 1011, new CMD_GM_S_SwitchScene { szTraceFile = new byte[30] });
            Assert.Equal(GameState.GameState_Jiesuan, game.CurrentGameState);
            Engine.Step(160);
            Assert.Equal(GameState.GameState_FishZhen, game.CurrentGameState);
            Engine.Step(600);
            Assert.False(other);
        }

        [Theory]
        [InlineData(0, 720, 450, 0, 0)]
        [InlineData(1, 1440, 900, 568, 320)]
        [InlineData(2, 1440, 900, -568, -320)]
        [InlineData(3, 360, 225, 284, 160)]
        public void ServerPointsTurnForTheUpperSeatsAndComeBack(int deskStation, short x, short y, float localX, float localY)
        {
            // The cases follow local = (server - (720, 450)) scaled by 568/720 and 320/450,
            // negated on desks 2 and 3: desk 3 turns (360, 225) into (-284, -160) and then into
            // (284, 160).
            GameManager game = Enter(deskStation);
            Fish fish = Trace(game, 1, 5, x, y, 60, 720, 450, 60);
            Assert.True(fish.transform.localPosition == new Vector3(localX, localY, 0));

            float serverX = localX;
            float serverY = localY;
            // RealPointToScreenPoint reverses the mapping in place, so the local point must come
            // back to the sent server point within three decimals.
            game.RealPointToScreenPoint(ref serverX, ref serverY);
            Assert.Equal(x, serverX, 3);
            Assert.Equal(y, serverY, 3);
        }

        [Theory]
        [InlineData(1000, 1, 2)]
        [InlineData(80, 0, 1)]
        [InlineData(100000, 2, 10)]
        public void ACatchPaysItsScoreAndSendsACoinForEachTenTimesTheGun(long score, byte rateIndex, int coins)
        {
            // The cases expect score / (10 × rate) coins, at least one and at most ten: 1000 at
            // rate 50 gives 2, 80 at rate 10 gives 0.8 yet 1, and 100000 at rate 100 gives 100 yet
            // 10.
            GameManager game = Enter(0);
            Trace(game, 1, 5, 0, 450, 60, 1440, 450, 60);
            GameTable.Receive(game, 1004, new CMD_GM_S_ShootFish { wChairID = 0, dwFishID = 1, iFishScore = score, byCannonLevelIndex = rateIndex });
            Engine.Step(30);
            Assert.Equal(coins, GamePoolManager.Instance.GoldSpawnPool.transform.childCount);
            // The label equals the score alone, so the local seat starts from zero money.
            Assert.Equal(score.ToString(), GameUIManager.Instance.MyPlayerGroup.UILbl_Money.text);
        }

        [Fact]
        public void TheDrumHoldsTheGunAndTheServerMoneyUntilItEnds()
        {
            // Desk 2 with chair 2 makes the drum seat the local group.
            GameManager game = Enter(2);
            GameUIManager ui = GameUIManager.Instance;
            GameTable.Receive(game, 1009, new CMD_GM_S_MoneyUpdate { wChairID = 2, iMoney = 5000 });
            Fish drum = Trace(game, 1, 26, 200, 300, 30, 1200, 600, 30);
            // The drum kill's 2000 and the 9000 update below are held back while the drum runs, so
            // the label stays at 5000 and the beat's 500 shows only on the gun effect.
            GameTable.Receive(game, 1029, new CMD_GM_S_DrumFish_Death { commmonFishKill = Kill(2, 1, 2000), nContinueTime = 10, nMaxMul = 30 });
            Assert.True(drum.IsDead);
            // The mouse is held down, yet no bullet is counted while the drum lasts.
            ui.IsPressMouse = true;
            GameTable.Receive(game, 1009, new CMD_GM_S_MoneyUpdate { wChairID = 2, iMoney = 9000 });
            GameTable.Receive(game, 1031, new CMD_GM_S_BeatDrum { nChairID = 2, nFinalScore = 500 });
            Engine.Step(10);
            Assert.Equal(0, ui.MyPlayerGroup.BulletShotNotDestroyCount);
            Assert.Equal("5000", ui.MyPlayerGroup.UILbl_Money.text);
            Assert.Equal("500", ui.MyPlayerGroup.GetComponentInChildren<Fish26GunEffect>().ScoreTxt.text);

            // After the finish, 160 steps add the final 1500 to the held 5000 for 6500; 80 more
            // apply the held server money of 9000, destroy the drum, and the held mouse fires
            // again.
            GameTable.Receive(game, 1032, new CMD_GM_S_BeatDrum_Finish { nChairID = 2, nFinalScore = 1500 });
            Engine.Step(160);
            Assert.Equal("6500", ui.MyPlayerGroup.UILbl_Money.text);
            Engine.Step(80);
            Assert.Equal("9000", ui.MyPlayerGroup.UILbl_Money.text);
            Assert.False(drum);
            Assert.True(ui.MyPlayerGroup.BulletShotNotDestroyCount > 0);
        }

        [Theory]
        [InlineData(0, 3, 3)]
        [InlineData(2, 3, 1)]
        public void TheLuckySeatPaysTheChairItStopsOn(int deskStation, byte chair, int direction)
        {
            // Chair 3 lands at direction 3 on desk 0 and at direction 1 on desk 2; after 250 steps
            // the award shows on that seat and the LuckChairControl object is gone.
            GameManager game = Enter(deskStation);
            GameTable.Receive(game, 1037, new CMD_GM_S_LuckySeat_Prize { btChairID = chair, nAwardScore = 300 });
            Engine.Step(250);
            Assert.Equal("300", Seat(direction).GetComponentInChildren<UIMoneyEffect>().UILbl_Money.text);
            Assert.Null(GameObject.Find("LuckChairControl"));
        }

        [Fact]
        public void PressingAFishLocksItOnlyWhileLockingMayBeUsed()
        {
            GameManager game = Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            Fish fish = Trace(game, 1, 5, 1000, 800, 100, 1500, 800, 100);
            ui.transform.Find("Button_LockFish").SendMessage("OnClick");
            // The button turns locking on, but it is then disabled, so the press below must not
            // lock.
            ui.DisableCanUseLockFish();
            Engine.Step(1);
            fish.SendMessage("OnPress", true);
            Assert.Null(ui.MyPlayerGroup.FollowTargetFish);
            fish.SendMessage("OnPress", false);

            ui.EnableCanUseLockFish();
            fish.SendMessage("OnPress", true);
            Assert.Same(fish, ui.MyPlayerGroup.FollowTargetFish);
            // Twelve steps with a locked target fire exactly one bullet without a mouse press, and
            // a second click of the button clears the lock.
            Engine.Step(12);
            Assert.Equal(1, ui.MyPlayerGroup.BulletShotNotDestroyCount);
            ui.transform.Find("Button_LockFish").SendMessage("OnClick");
            Assert.Null(ui.MyPlayerGroup.FollowTargetFish);
        }

        [Fact]
        public void TheAutoFireButtonShootsWithoutAPress()
        {
            Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            // After 25 steps three bullets are out; turning auto fire off stops new shots while
            // the three stay counted 25 steps later.
            ui.transform.Find("Button_AutoShot").SendMessage("OnClick");
            Engine.Step(25);
            Assert.Equal(3, ui.MyPlayerGroup.BulletShotNotDestroyCount);
            ui.transform.Find("Button_AutoShot").SendMessage("OnClick");
            Engine.Step(25);
            Assert.Equal(3, ui.MyPlayerGroup.BulletShotNotDestroyCount);
        }

        [Fact]
        public void TheSpecialCatchesShowTheirEffects()
        {
            GameManager game = Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            Trace(game, 1, 28, 0, 450, 60, 1440, 450, 60);
            Trace(game, 2, 31, 0, 300, 60, 1440, 300, 60);
            Trace(game, 3, 5, 0, 200, 60, 1440, 200, 60);
            // The local kind 28 catch with cannon type 3 opens the bomb with its countdown and
            // sets GunStatus 3; chair 1's kind 31 catch with prop mark 2 and one extra fish adds
            // its own effect and a Fish30ZDX effect.
            GameTable.Receive(game, 1004, new CMD_GM_S_ShootFish { wChairID = 0, dwFishID = 1, btFishKind = 28, btCurCannonType = 3 });
            GameTable.Receive(game, 1004, FishTable.Body(new CMD_GM_S_ShootFish { wChairID = 1, dwFishID = 2, btFishKind = 31, btPropMark = 2, nFloatFishCount = 1 }, new CMD_GM_S_ShootFishItem { dwFishID = 3 }));
            Transform effects = ui.Parent_FirstUI;
            // Effects are checked by name in the order they were added under Parent_FirstUI.
            Assert.Equal(new[] { "Fish28DeadBombPrefab(Clone)", "Fish31DeadEffectPrefab(Clone)", "Fish30ZDXEffectPrefab(Clone)" }, Enumerable.Range(0, effects.childCount).Select(i => effects.GetChild(i).name));
            Assert.Equal("十", effects.GetChild(0).GetComponent<Fish28DeadBombControl>().countDownTimeTxt.text);
            Assert.Equal(3, ui.MyPlayerGroup.GunStatus);
            Fish30DeadRailgunGunTip tip = ui.MyPlayerGroup.GetComponentInChildren<Fish30DeadRailgunGunTip>();
            // By 560 steps the railgun tip is destroyed and auto fire is on.
            Engine.Step(560);
            Assert.False(tip);
            Assert.True(ui.IsAutoShot);
        }

        [Fact]
        public void ATapSetsTheOwnBombOffBeforeItsCountdownEnds()
        {
            using (ServerLog server = new ServerLog(null, "2000180 1000 0003"))
            {
                GameManager game = Enter(0);
                server.WaitFor("NetworkManager: connected");
                Trace(game, 1, 28, 0, 450, 60, 1440, 450, 60);
                // Both points of fish 3 are the centre with a zero third value, so it stays at
                // local (0, 0).
                Trace(game, 3, 5, 720, 450, 0, 720, 450, 0);
                GameTable.Receive(game, 1004, new CMD_GM_S_ShootFish { wChairID = 0, dwFishID = 1, btFishKind = 28 });
                // One step lets the bomb prefab appear before its tipTrans child is tapped by
                // path.
                Engine.Step(1);
                Start.Program.Touch("click", "gamegroup(Clone)/Parent_FirstUI/Fish28DeadBombPrefab(Clone)/tipTrans");

                // bomb 1 (kind 28) kills one fish: 3
                Assert.True(server.WaitFor("sub 1018 body 1C01000000010003000000", 50));
            }
        }

        [Fact]
        public void FrozenFishWaitWhileOthersSwimOn()
        {
            GameManager game = Enter(0);
            GameUIManager ui = GameUIManager.Instance;
            Fish frozen = Trace(game, 1, 5, 0, 450, 60, 1440, 450, 60);
            Fish free = Trace(game, 2, 6, 0, 300, 60, 1440, 300, 60);
            // The fish and the UI share stop id 3, and a stop time of 0.5 holds only the matching
            // fish: still at its start of -568 after 20 steps while fish 2 swims, moving again
            // after 40.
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
        public void ASceneSwitchPutsTheFishOfItsTraceFileOnTheirTraces()
        {
            GameManager game = Enter(0);
            GameTable.Receive(game, 1011, new CMD_GM_S_SwitchScene { szTraceFile = FishTable.TraceFile("205"), szFileVersion = 2 });
            Engine.Step(155);
            // right to left: the route is turned round and swims from (284, 0) to the left
            Transform fish = FishManager.Instance.FishList[41].transform;
            Assert.InRange(fish.localPosition.x, 200f, 283f);
            Assert.Equal(0f, fish.localPosition.y, 2);
            // Fish 51's parent is a ring holding two fish, placed at the centre.
            Transform ring = FishManager.Instance.FishList[51].transform.parent;
            Assert.Equal(2, ring.GetComponent<RoundFishControl>().MyFishList.Count);
            Assert.True(ring.localPosition == Vector3.zero);
        }

        [Fact]
        public void AtAnUpperSeatTheFishOfATraceFileAreTurnedAsTheServersFish()
        {
            // Desk 2 turns the route as it turns server points.
            GameManager game = Enter(2);
            GameTable.Receive(game, 1011, new CMD_GM_S_SwitchScene { szTraceFile = FishTable.TraceFile("205"), szFileVersion = 2, bLToR = 1 });
            Engine.Step(155);
            Vector3 fish = FishManager.Instance.FishList[41].FishPointList[0].MovePoint;
            // Converting the first route point back gives server (360, 450), as a server-sent fish
            // at that point would on desk 2.
            game.RealPointToScreenPoint(ref fish.x, ref fish.y);
            Assert.Equal(new Vector3(360, 450, 0), fish);
        }

        [Fact]
        public void TheBombCrabSendsEachKillListWhereAHopEnds()
        {
            using (ServerLog server = new ServerLog())
            {
                GameManager game = Enter(0);
                server.WaitFor("NetworkManager: connected");
                // Kind 9 at the centre, caught with prop mark 2, starts the crab effect.
                Trace(game, 9, 9, 720, 450, 0, 720, 450, 0);
                GameTable.Receive(game, 1004, new CMD_GM_S_ShootFish { wChairID = 0, dwFishID = 9, btFishKind = 9, btPropMark = 2 });
                Fish30DeadZDXEffect crab = GameUIManager.Instance.Parent_FirstUI.GetComponentInChildren<Fish30DeadZDXEffect>();
                // the first hop starts at 3 s and takes 1 s
                Engine.Step(190);
                // No kill list comes within the first short wait, then one arrives as the hop
                // ends; the counter shows 1 and the crab sits at z -2000.
                Assert.False(server.WaitFor(" sub 1018 ", 5));
                Assert.True(server.WaitFor(" sub 1018 "));
                Assert.Equal("1", crab.countTxt.text);
                Assert.Equal(-2000f, crab.transform.localPosition.z);
                // Until polls until the crab is destroyed with exactly two kill lists sent.
                Assert.True(server.Until(() => !crab && server.Count(" sub 1018 ") == 2));
            }
        }

        [Fact]
        public void TheCatchListShowsTheSettlement()
        {
            GameManager game = Enter(0);
            // The body is the header followed by iListCount items, here one.
            byte[] head = DataParse.StructToBytes(new CMD_GM_S_CatchFishInfo { iWinMoney = 1200, iListCount = 1 });
            byte[] item = DataParse.StructToBytes(new CMD_GM_S_CatchFishItem { btFishKind = 12, wFishCount = 1 });
            byte[] body = new byte[head.Length + item.Length];
            head.CopyTo(body, 0);
            item.CopyTo(body, head.Length);
            GameTable.Receive(game, 1006, body);
            // Two steps let the settlement panel open.
            Engine.Step(2);
            UISettlement settlement = GameUIManager.Instance.Parent_GameUI.GetComponentInChildren<UISettlement>();
            Assert.Equal("1200", settlement.UILbl_WinMoney.text);
        }

        [Fact]
        public void TheOwnShotAndItsHitReachTheServer()
        {
            using (ServerLog server = new ServerLog(null, "2000180 1000 0003"))
            {
                GameManager game = Enter(0);
                server.WaitFor("NetworkManager: connected");
                // The fish sits at server x 720, local x 0, straight in the path of a 90 degree
                // shot.
                Fish fish = Trace(game, 9, 5, 720, 700, 0, 720, 800, 0);
                // The fish gets a UISprite in its sprite array before the hit, which is then sent
                // to the bullet by hand.
                fish.UISpriteFishArray = new UIWidget[] { fish.gameObject.AddComponent<UISprite>() };
                Engine.Step(1);
                // Holding the mouse for one step fires a single bullet.
                GameUIManager.Instance.IsPressMouse = true;
                Engine.Step(1);
                GameUIManager.Instance.IsPressMouse = false;
                Bullet bullet = GamePoolManager.Instance.BulletSpawnPool.GetComponentInChildren<Bullet>();
                bullet.SendMessage("OnTriggerEnter", fish.GetComponent<Collider>());
                server.WaitFor("sub 1003");
                // bullet 1 at 90 degrees, gun rate index 0, normal gun; then bullet 1 on fish 9
                Assert.Contains("received main 2000180 sub 1001 body 01005A000000", server.Text);
                Assert.Contains("received main 2000180 sub 1003 body 010009000000", server.Text);
            }
        }
    }
}
