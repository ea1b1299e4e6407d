/*
 * Drives game 208, a fish table, through its message handler and engine clock. Enter resets the
 * engine, seats the player, feeds the 2006 config bytes and gives chairs 0 to 3 a balance of 1000
 * each. Each test then pushes more server messages with GameTable.Receive, advances time with
 * Engine.Step, and checks fish, seats, spawn pools and panels. Config and Trace build message
 * bodies by hand with BinaryWriter, Shot builds a shot at cannon level index 1, and Active counts
 * what a pool has on show. The ServerLog tests instead script the server's side and read back what
 * the client sent.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Game_208;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game208Tests
    {
        // cannon levels 10/50/100, 20 bullets a seat; kind k: multiple 2k, 60+4k wide, 30+2k high
        static byte[] Config()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            // Each cast fixes a field's width in the little-endian stream: a short count, ten int
            // levels, ten shorts, the int bullet limit, thirty 7-byte kind records, then a byte, a
            // long and an int. Widening any one of them shifts every field after it.
            w.Write((short)3);
            // Only the first three slots hold levels, so index 1 is 50, the level every Shot and
            // hit in these tests uses.
            foreach (int level in new[] { 10, 50, 100, 0, 0, 0, 0, 0, 0, 0 })
            {
                w.Write(level);
            }
            for (int i = 0; i < 10; i++)
            {
                w.Write((short)1);
            }
            w.Write(20);
            // Kind 4, the kind Trace uses, comes out as multiple 8, 76 wide and 38 high.
            for (int kind = 1; kind <= 30; kind++)
            {
                w.Write((byte)kind);
                w.Write((short)(kind * 2));
                w.Write((short)(60 + kind * 4));
                w.Write((short)(30 + kind * 2));
            }
            w.Write((byte)1);
            w.Write(0L);
            w.Write(0);
            return stream.ToArray();
        }

        // a fish of kind 4 from (x0,y0) to (x1,y1) in the server's 1440x900, speed in hundredths
        static byte[] Trace(uint id, short x0, short y0, short x1, short y1, short speed)
        {
            CMD_S_FishTrace trace = new CMD_S_FishTrace();
            trace.btFishKind = 4;
            trace.dwFishID = id;
            // A count of 2 matches the two points appended after the struct bytes.
            trace.nInitCount = 2;
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write(DataParse.StructToBytes(trace));
            // The points follow as shorts in the order x, y, speed, first for the start and then
            // for the end.
            foreach (short value in new[] { x0, y0, speed, x1, y1, speed })
            {
                w.Write(value);
            }
            return stream.ToArray();
        }

        static GameManager Enter(int seat)
        {
            // the hall seats the player (closing the last scene's connection unseats him)
            Engine.Reset();
            CommonBase.MyUserInfo.iDeskStation = seat;
            GameTable.Enter("208");
            GameManager game = GameManager.Instance;
            GameTable.Receive(game, 2006, Config());
            // These balances are the base for every money assertion. For example, a 50-level shot
            // followed by a 500 catch reads 1000 - 50 + 500 = 1450.
            for (byte chair = 0; chair < 4; chair++)
            {
                CMD_S_MONEY_NOTIFY money = new CMD_S_MONEY_NOTIFY();
                money.wChairID = chair;
                money.iMoney = 1000;
                GameTable.Receive(game, 2005, money);
            }
            return game;
        }

        static int Active(SpawnPool pool)
        {
            int count = 0;
            foreach (Transform child in pool.transform)
            {
                // Inactive children are skipped, so the count is only what the pool has showing.
                count += child.gameObject.activeSelf ? 1 : 0;
            }
            return count;
        }

        static CMD_S_UserShoot Shot(byte chair, short angle, byte cannonType)
        {
            CMD_S_UserShoot shoot = new CMD_S_UserShoot();
            shoot.wChairID = chair;
            shoot.fAngle = angle;
            // Level index 1 is 50 in Config. Whether those 50 are charged depends on
            // btCurCannonType.
            shoot.byCannonLevelIndex = 1;
            shoot.dwBulletID = 7;
            shoot.btCurCannonType = cannonType;
            return shoot;
        }

        [Fact]
        public void AFishSwimsItsPointsAShotNetsItAndACatchPaysTheSeat()
        {
            GameManager game = Enter(0);
            // Fish 103 starts at the server screen's centre and swims right fast, while fish 101
            // crawls and is the one chair 1 catches.
            GameTable.Receive(game, 2008, Trace(103, 720, 450, 1600, 450, 150));
            GameTable.Receive(game, 2008, Trace(101, 360, 600, 1080, 600, 10));
            GameTable.Receive(game, 2001, Shot(1, 90, 0));
            CMD_S_HitFish hit = new CMD_S_HitFish();
            hit.wChairID = 1;
            hit.dwFishID = 101;
            hit.btFishKind = 4;
            hit.iFishScore = 500;
            hit.byCannonLevelIndex = 1;
            GameTable.Receive(game, 2002, hit);

            Fish fish = FishManager.Instance.FishList[103];
            Engine.Step(20);
            // Server y 450 is the middle row and maps to real y 0, so a fish swimming straight
            // right keeps y at 0.
            Assert.Equal(0f, fish.transform.localPosition.y, 3);
            Assert.InRange(fish.transform.localPosition.x, 200f, 240f);
            UIPlayerGroup seat = GameUIManager.Instance.GetPlayerGroup(1);
            // Chair 1 paid 50 for its shot and got 500 for the catch: 1000 - 50 + 500 = 1450.
            Assert.Equal("1450", seat.UILbl_Money.text);
            // At 20 steps the bullet is still flying. By 30 steps it is gone and one net is out,
            // and by 60 steps the catch shows two gold coins.
            Assert.Equal(1, seat.BulletShotNotDestroyCount);
            Engine.Step(10);
            Assert.Equal(0, seat.BulletShotNotDestroyCount);
            Assert.Equal(1, Active(GamePoolManager.Instance.NetSpawnPool));
            Engine.Step(30);
            Assert.Equal(2, Active(GamePoolManager.Instance.GoldSpawnPool));
            // By 210 steps both fish are gone from the screen and from FishList, and no coin is
            // still showing.
            Engine.Step(150);
            Assert.Empty(GameUIManager.Instance.Parent_Fish.GetComponentsInChildren<Fish>());
            Assert.Equal(0, Active(GamePoolManager.Instance.GoldSpawnPool));
            Assert.Empty(FishManager.Instance.FishList);
        }

        [Theory]
        [InlineData(0, 720, 450, 0f, 0f)]
        [InlineData(0, 1440, 900, 568f, 320f)]
        [InlineData(1, 360, 225, -284f, -160f)]
        [InlineData(2, 360, 225, 284f, 160f)]
        [InlineData(3, 0, 900, 568f, -320f)]
        public void ServerPointsTurnForTheUpperSeatsAndComeBack(int seat, short x, short y, float realX, float realY)
        {
            GameManager game = Enter(seat);
            // For seat 0, the 1440x900 centre maps to (0, 0) and the corner (1440, 900) maps to
            // (568, 320), so x scales by 568/720 and y by 320/450. Seats 2 and 3 turn the result
            // half round: (360, 225) gives (-284, -160) at seat 1 but (284, 160) at seat 2.
            Vector3 real = game.ScreenPointToRealPoint(x, y, true);
            Assert.Equal(realX, real.x, 3);
            Assert.Equal(realY, real.y, 3);
            float backX = real.x;
            float backY = real.y;
            game.RealPointToScreenPoint(ref backX, ref backY);
            Assert.Equal(x, backX, 3);
            Assert.Equal(y, backY, 3);
        }

        [Theory]
        [InlineData(2, 0, 2)]
        [InlineData(2, 3, 1)]
        [InlineData(0, 3, 3)]
        public void ChairsAreSeenFromTheOwnSide(int seat, int chair, int view)
        {
            // Seat 0 sees each chair as it is. For seat 2 the rows fit (chair + 2) mod 4, so chair
            // 0 shows as 2 and chair 3 as 1.
            Assert.Equal(view, Enter(seat).GetFishPlayerDirection(chair));
        }

        [Theory]
        [InlineData(0, 950)]
        [InlineData(2, 950)]
        [InlineData(1, 1000)]
        [InlineData(3, 1000)]
        [InlineData(4, 1000)]
        public void AShotCostsItsCannonLevelUnlessTheGunIsFree(byte cannonType, long money)
        {
            GameManager game = Enter(0);
            GameTable.Receive(game, 2001, Shot(2, 270, cannonType));
            // Chair 2 fires at level 50 from 1000. Types 0 and 2 leave 950, while types 1, 3 and 4
            // leave the 1000 untouched.
            Assert.Equal(money, GameUIManager.Instance.GetPlayerGroup(2).Money);
        }

        [Fact]
        public void ASeatsLockTurnsItsBulletsAndLeavingTheScreenDropsTheOwnLock()
        {
            GameManager game = Enter(0);
            // Fish 103 crawls at speed 10 and stays on screen. Fish 104 starts near the right edge
            // at speed 150 and swims off it.
            GameTable.Receive(game, 2008, Trace(103, 1080, 450, 1600, 450, 10));
            GameTable.Receive(game, 2008, Trace(104, 1300, 800, 1600, 800, 150));
            CMD_S_LockFish lockFish = new CMD_S_LockFish();
            lockFish.wChairID = 3;
            lockFish.dwFishID = 103;
            GameTable.Receive(game, 2009, lockFish);
            // chair 3 (top left) shoots straight down, its bullet turns to the fish on the right
            GameTable.Receive(game, 2001, Shot(3, 270, 0));
            Fish mine = FishManager.Instance.FishList[104];
            Engine.Step(1);
            GameUIManager.Instance.Send_LockFish(true, 104, mine);
            Engine.Step(80);
            Assert.Equal(0, GameUIManager.Instance.GetPlayerGroup(3).BulletShotNotDestroyCount);
            Assert.Equal(1, Active(GamePoolManager.Instance.NetSpawnPool));
            // After 80 steps chair 3's bullet has become a net. Fish 104, gone from the screen,
            // can no longer be locked, and the own seat's follow target has been cleared.
            Assert.False(mine.IsCanLock);
            Assert.Null(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish);
        }

        [Fact]
        public void AFreezeHoldsTheFishOfItsStopIdForItsTime()
        {
            GameManager game = Enter(0);
            GameTable.Receive(game, 2008, Trace(103, 720, 450, 1600, 450, 100));
            GameTable.Receive(game, 2008, Trace(104, 720, 300, 1600, 300, 100));
            Fish frozen = FishManager.Instance.FishList[103];
            Fish free = FishManager.Instance.FishList[104];
            // Fish 103 keeps the default stop id, so the freeze holds it; setting 104's id to 1
            // keeps that fish out of the freeze.
            free.FishStopID = 1;
            GameUIManager.Instance.FishStopTime = 0.5f;
            // The first 20 steps fall inside the 0.5 freeze and the next 20 go past it. The held
            // fish stays at x 0 while the other passes 100, and only then moves beyond 50.
            Engine.Step(20);
            Assert.Equal(0f, frozen.transform.localPosition.x, 3);
            Assert.True(free.transform.localPosition.x > 100f);
            Engine.Step(20);
            Assert.True(frozen.transform.localPosition.x > 50f);
        }

        [Fact]
        public void LockingAFishShootsAtItAndTheServerGetsTheShotAndTheHit()
        {
            string text;
            // Each scripted line is main id 2000180, a sub id and a hex body: here the config, the
            // own seat's money and one slow fish trace.
            using (ServerLog server = new ServerLog(null,
                "2000180 2006 " + Convert.ToHexString(Config()),
                "2000180 2005 " + Convert.ToHexString(DataParse.StructToBytes(new CMD_S_MONEY_NOTIFY { wChairID = 0, iMoney = 1000 })),
                "2000180 2008 " + Convert.ToHexString(Trace(103, 500, 400, 1600, 400, 10))))
            {
                Engine.Reset();
                CommonBase.MyUserInfo.iDeskStation = 0;
                GameTable.Enter("208");
                server.Until(() => FishManager.Instance.FishList.ContainsKey(103), 300);
                Fish fish = FishManager.Instance.FishList[103];
                Engine.Step(5);
                // Turning lock mode on and pressing the fish should make the client lock it and
                // fire. The wait ends once a 1002 body of 10 bytes (20 hex digits) shows in the
                // log.
                UICamera.Click(GameUIManager.Instance.transform.Find("UIBtn_LockFish").gameObject);
                fish.SendMessage("OnPress", true);
                server.Until(() => Regex.IsMatch(server.Text, "sub 1002 body [0-9A-F]{20}"), 100);
                // The log is copied inside the using block, before the ServerLog is disposed.
                text = server.Text;
            }
            Assert.Contains("received main 2000180 sub 1009 body 6700000000", text);
            Assert.Contains("received main 2000180 sub 1001", text);
            // The captured 1002 body is parsed back as CMD_C_HitFish, so its 10 bytes must match
            // that struct's layout.
            CMD_C_HitFish hit = DataParse.BytesToStruct<CMD_C_HitFish>(Convert.FromHexString(Regex.Match(text, "sub 1002 body ([0-9A-F]{20})").Groups[1].Value));
            Assert.Equal(103u, hit.dwFishID);
            // where the fish was hit, on the server's 1440x900 screen: it swam right from (500, 400)
            Assert.InRange(hit.nCaptureNetX, 500, 600);
            Assert.Equal(400, hit.nCaptureNetY);
        }

        [Fact]
        public void AutoFireShootsWithoutAPressAndSwitchingTheLockOffUnlocksTheFish()
        {
            using (ServerLog server = new ServerLog(null, "2000180 2006 " + Convert.ToHexString(Config()),
                "2000180 2005 " + Convert.ToHexString(DataParse.StructToBytes(new CMD_S_MONEY_NOTIFY { wChairID = 0, iMoney = 1000 })),
                "2000180 2008 " + Convert.ToHexString(Trace(103, 720, 600, 1600, 600, 0))))
            {
                Engine.Reset();
                CommonBase.MyUserInfo.iDeskStation = 0;
                GameTable.Enter("208");
                server.Until(() => FishManager.Instance.FishList.ContainsKey(103), 300);
                GameUIManager ui = GameUIManager.Instance;
                GameObject lockSwitch = FishTable.LockAndAutoFire(server, ui, FishManager.Instance.FishList[103], 1001);

                Assert.NotNull(ui.MyPlayerGroup.FollowTargetFish);
                // The object returned by LockAndAutoFire is the lock switch, and clicking it turns
                // locking off.
                UICamera.Click(lockSwitch);
                Assert.Null(ui.MyPlayerGroup.FollowTargetFish);
                // Switching the lock off has to reach the server as a 1009 message as well.
                Assert.True(server.WaitFor("sub 1009 body 6700000001"));
            }
        }

        [Fact]
        public void TheServersMoneyOfTheOwnSeatShowsOnTheOpenSettlement()
        {
            GameManager game = Enter(0);
            // An empty bundle file is written at the settlement prefab's path under DataPath
            // before message 2003 opens the panel.
            string file = LuaFramework.Util.DataPath + "208/Phone/Prefab/Game/UISettlement.u3d";
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, new byte[0]);
            GameTable.Receive(game, 2003, new CMD_S_CptrFishInfo { iWinMoney = 500 });
            Engine.Step(2);
            UISettlement panel = GameUIManager.Instance.Parent_GameUI.GetComponentInChildren<UISettlement>();
            // The panel shows the seat's 1000 from Enter, not the 500 carried in iWinMoney.
            Assert.Equal("1000", panel.UILbl_MyMoney.text);

            // A money notice for the own chair updates the open panel, while chair 1's 99 must
            // leave it alone.
            GameTable.Receive(game, 2005, new CMD_S_MONEY_NOTIFY { wChairID = 0, iMoney = 4200 });
            GameTable.Receive(game, 2005, new CMD_S_MONEY_NOTIFY { wChairID = 1, iMoney = 99 });
            Assert.Equal("4200", panel.UILbl_MyMoney.text);
        }

        [Fact]
        public void AnUnfiredDrillCountsDownAndThenFiresByItself()
        {
            GameManager game = Enter(0);
            // The own chair catching kind 29 with cannon type 3 gives it a drill that has not been
            // fired.
            GameTable.Receive(game, 2002, new CMD_S_HitFish { wChairID = 0, dwFishID = 9, btFishKind = 29, byCannonLevelIndex = 1, btCurCannonType = 3 });
            // After 310 steps the tip's countdown shows 9 and no drill bullet exists. Another 520
            // steps let the countdown run out, and the tip fires the bullet by itself.
            Engine.Step(50 + 260);
            ZTPEffectTip tip = GameUIManager.Instance.MyPlayerGroup.GetComponentInChildren<ZTPEffectTip>();
            Assert.True(tip.countDownTS.gameObject.activeSelf);
            Assert.Equal("9", tip.countDownTxt.text);
            Assert.Null(GameUIManager.Instance.MyPlayerGroup.ZTPBullet);
            Engine.Step(520);
            Assert.True(tip.isShot);
            Assert.NotNull(GameUIManager.Instance.MyPlayerGroup.ZTPBullet);
        }

        [Fact]
        public void ABombOfOneFormationBlowsItUpAndPaysTheOwnSeat()
        {
            GameManager game = Enter(0);
            // The formation holds forty fish of kind 2 with ids 201 to 240.
            stLhzdxZhenItem zhen = new stLhzdxZhenItem { btArrFishKind = new byte[40], dwArrFishID = new uint[40], btKilledByBomb = new byte[40] };
            for (int i = 0; i < 40; i++)
            {
                zhen.btArrFishKind[i] = 2;
                zhen.dwArrFishID[i] = (uint)(201 + i);
            }
            CMD_S_HitLhzdxFish hit = new CMD_S_HitLhzdxFish { btChairID = 0, dwFishID = 9, btFishKind = 27, iFishScore = 600, btCannonLevelIndex = 1, nBombCount = 1 };
            // FishTable.Body puts the formation after the hit struct in a single message body.
            GameTable.Receive(game, 2020, FishTable.Body(hit, zhen));
            Engine.Step(300);
            // Seat 0 ends on 1000 + 600 = 1600; no shot was fired, so nothing was charged.
            Assert.Equal(1600, GameUIManager.Instance.MyPlayerGroup.Money);
        }

        [Theory]
        [InlineData(1, -284f)]
        [InlineData(0, 284f)]
        public void ASceneSwitchPutsItsTraceFilesFishOnTheirPointsAfterTheWave(byte leftToRight, float startX)
        {
            GameManager game = Enter(0);
            CMD_S_ChangeScene change = GameTable.Blank<CMD_S_ChangeScene>();
            change.CureSeaSceneKind = 1;
            change.bLToR = leftToRight;
            change.szTraceFile = FishTable.TraceFile("208");
            change.szFileVersion = 2;
            GameTable.Receive(game, 2007, change);

            // The trace file yields fish 41, 51 and 52, in that key order.
            Assert.Equal(new uint[] { 41, 51, 52 }, FishManager.Instance.FishList.Keys);
            Fish fish = FishManager.Instance.FishList[41];
            // The first point of fish 41 follows the direction: -284 when going left to right, and
            // 284 otherwise.
            Assert.Equal(startX, fish.FishPointList[0].MovePoint.x, 3);
            Assert.False(fish.isReadyInYuZhen);
            // Before the wave passes, the fish is not ready in its formation. After 200 steps it
            // is, and it sits within 200 of the centre on its own side.
            Engine.Step(200);
            Assert.True(fish.isReadyInYuZhen);
            Assert.InRange(fish.transform.localPosition.x * Mathf.Sign(startX), -200f, 200f);
            // the circle turns a second at 90 degrees a second, the other way round when mirrored
            Transform circle = FishManager.Instance.FishList[51].transform.parent;
            Assert.InRange(circle.localEulerAngles.z, startX < 0 ? 85f : 265f, startX < 0 ? 95f : 275f);
        }
    }
}
