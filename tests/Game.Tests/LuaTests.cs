/*
 * Checks the bridge between Lua and the game's C# types: each test writes Lua files to a temporary
 * folder, boots the program on it and reads back the globals the scripts leave in the LuaState.
 * The scripts build and read wrapped structs, pack and unpack message bodies with DataParseLua,
 * catch wrapper errors with pcall, and get messages, component life calls and physics contacts
 * from C# components. Values that reach C# as Lua numbers are compared as doubles.
 */
using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LuaTests
    {
        // Boots the program with a Lua folder holding these files; LuaManager runs Main.lua and calls Main.
        static LuaState Boot(params string[] files)
        {
            // Files come as path, content pairs, so their count must be even; a path such as
            // ui/Panel.lua gets its subfolder made before the file is written.
            string lua = Directory.CreateTempSubdirectory("lua").FullName;
            for (int i = 0; i < files.Length; i += 2)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(lua, files[i])));
                File.WriteAllText(Path.Combine(lua, files[i]), files[i + 1]);
            }
            // One frame is stepped before the LuaState is handed back, and the tests read globals
            // that Main sets as soon as Boot returns.
            Start.Program.Boot(Directory.CreateTempSubdirectory("game").FullName, lua);
            Engine.Step(1);
            return AppFacade.Instance.GetManager<LuaFramework.LuaManager>(LuaFramework.ManagerName.Lua).GetLua;
        }

        [Fact]
        public void LuaFillsAPlayerRecordAndDecodesABody()
        {
            // 123456789012 is past the 32-bit range, so iMoney checks a 64-bit field; arrShowID[2]
            // gives 9, not 8, so the wrapped array is indexed from zero in Lua. The packed body is
            // five bytes, '<i4B' being a little-endian signed 32-bit integer and then one byte,
            // and the descriptor names the fields they decode into.
            LuaState lua = Boot("Main.lua",
                "function Main()\n" +
                "  user = SUserBaseInfo.New()\n" +
                "  user.uiUserID = 1001\n" +
                "  user.iMoney = 123456789012\n" +
                "  user.arrShowID = { 7, 8, 9 }\n" +
                "  shown = tostring(user) .. ' ' .. user.uiUserID .. ' ' .. user.iMoney .. ' ' .. user.arrShowID[2]\n" +
                "  msg = DataParseLua.BytesToStruct(string.pack('<i4B', -5, 2), { { names = 'iUserID', types = 'Int32' }, { names = 'bSeat', types = 'Byte' } })\n" +
                "end\n");

            SUserBaseInfo user = (SUserBaseInfo)lua["user"];
            Assert.Equal(1001, user.uiUserID);
            Assert.Equal(123456789012, user.iMoney);
            Assert.Equal(new[] { 7, 8, 9 }, user.arrShowID);
            Assert.Equal("SUserBaseInfo 1001 123456789012 9", lua["shown"]);
            // Decoded fields come back as Lua numbers, so C# sees -5.0 and 2.0; the dotted key
            // reads a field of the global table msg.
            Assert.Equal(-5.0, lua["msg.iUserID"]);
            Assert.Equal(2.0, lua["msg.bSeat"]);
        }

        [Fact]
        public void AnErrorInsideAWrapIsALuaErrorThatPcallCatches()
        {
            // Each pcall wraps a different failure: a constructor given an argument, a string put
            // into an integer field, and an audio lookup with no GameSouresData component in the
            // scene; the after global shows Main ran on past all three.
            LuaState lua = Boot("Main.lua",
                "function Main()\n" +
                "  local user = SUserBaseInfo.New()\n" +
                "  ok1, err1 = pcall(SUserBaseInfo.New, 1)\n" +
                "  ok2, err2 = pcall(function() user.uiUserID = 'many' end)\n" +
                "  ok3, err3 = pcall(GameSouresData.GetAudioClipByName, 'click')\n" +
                "  after = 'went on'\n" +
                "end\n");

            Assert.Equal(false, lua["ok1"]);
            Assert.Equal("invalid arguments to ctor method: SUserBaseInfo.New", lua["err1"]);
            Assert.StartsWith("bad argument #2 (number expected", (string)lua["err2"]);
            Assert.Equal("GameSouresData is null, 没有挂载GameSouresData组件!", lua["err3"]);
            Assert.Equal("went on", lua["after"]);
        }

        [Fact]
        public void LuaGameBaseHandsMessagesToLuaOnceItsFunctionIsThere()
        {
            // The component is added from Lua, so the test gets it back through the game global.
            LuaState lua = Boot("Main.lua", "function Main() game = UnityEngine.GameObject.New('game'):AddComponent(typeof(LuaGameBase)) end\n");
            LuaGameBase game = (LuaGameBase)lua["game"];
            // no LuaGameBase.HandleData yet: the message is skipped
            GameTable.Receive(game, GameTable.GameMain, 7, BitConverter.GetBytes(42));

            // Defining the handler at run time is enough for the next message: it gets a table
            // whose headStruct holds the head and whose mainMsg holds the body, here the four
            // BitConverter bytes of 43 read back as an Int32.
            lua.DoString(
                "function LuaGameBase.HandleData(data)\n" +
                "  got = data.headStruct.dwAssistantID .. ' ' .. DataParseLua.BytesToStruct(data.mainMsg, { { names = 'v', types = 'Int32' } }).v\n" +
                "end\n");
            GameTable.Receive(game, GameTable.GameMain, 8, BitConverter.GetBytes(43));
            // "8 43" shows the handler saw the sub id and body of the second Receive.
            Assert.Equal("8 43", lua["got"]);
        }

        [Fact]
        public void TemLuaBehaviourRunsTheLuaClassLifeWithItsTransform()
        {
            // The object is inactive when TemLuaBehaviour is added, so classpath is set before
            // Awake runs on SetActive(true); ui/Panel.lua's table records each call with the name
            // of the transform it was given.
            LuaState lua = Boot("Main.lua",
                "function Main()\n" +
                "  panel = UnityEngine.GameObject.New('panel')\n" +
                "  panel:SetActive(false)\n" +
                "  panel:AddComponent(typeof(TemLuaBehaviour)).classpath = 'ui.Panel'\n" +
                "  panel:SetActive(true)\n" +
                "end\n",
                "ui/Panel.lua",
                "Panel = { calls = '' }\n" +
                "for _, name in ipairs({ 'Awake', 'Start', 'OnEnable', 'OnDisable', 'OnDestroy' }) do\n" +
                "  Panel[name] = function() Panel.calls = Panel.calls .. name .. ':' .. Panel.transform.name .. ' ' end\n" +
                "end\n");
            // One frame is needed for Start, which comes after Awake and OnEnable in the expected
            // order.
            Engine.Step(1);
            // Deactivating first gives OnDisable before OnDestroy; the frame after lets the
            // destroy take place.
            lua.DoString("panel:SetActive(false) UnityEngine.GameObject.Destroy(panel)");
            Engine.Step(1);

            Assert.Equal("Awake:panel OnEnable:panel Start:panel OnDisable:panel OnDestroy:panel ", lua["Panel.calls"]);
            // After OnDestroy the Lua table no longer holds the transform.
            Assert.Null(lua["Panel.transform"]);
        }

        [Fact]
        public void TemLuaClollisionHandsLuaTheContactsOfTwoBoxesThatMeetAndPart()
        {
            // The six phase names serve as Lua global function names and, with Fun appended, as
            // the TemLuaClollision fields that reflection fills.
            string[] phases = { "TriggerEnter", "TriggerStay", "TriggerExit", "CollisionEnter", "CollisionStay", "CollisionExit" };
            LuaState lua = Boot("Main.lua", "seen = ''\nfunction Main() end\n" +
                "for _, phase in ipairs({ '" + string.Join("', '", phases) + "' }) do\n" +
                "  _G[phase] = function(other) seen = seen .. phase .. ':' .. other.gameObject.name .. ' ' end\n" +
                "end\n");
            TemLuaClollision forward = new GameObject("box").AddComponent<TemLuaClollision>();
            forward.gameObject.AddComponent<BoxCollider>();
            foreach (string phase in phases)
            {
                typeof(TemLuaClollision).GetField(phase + "Fun").SetValue(forward, lua.GetFunction(phase));
            }
            // A trigger box and then a solid one are made at the origin, overlapping the box: two
            // frames give Enter then Stay, and moving it to x = 5 parts the unit boxes so two more
            // frames give Exit.
            foreach (bool trigger in new[] { true, false })
            {
                BoxCollider other = new GameObject(trigger ? "trigger" : "wall").AddComponent<BoxCollider>();
                other.isTrigger = trigger;
                Engine.Step(2);
                other.transform.position = new Vector3(5, 0, 0);
                Engine.Step(2);
            }

            // Exactly one Stay per box is expected within each two-frame stretch.
            Assert.Equal("TriggerEnter:trigger TriggerStay:trigger TriggerExit:trigger CollisionEnter:wall CollisionStay:wall CollisionExit:wall ", lua["seen"]);
        }

        [Fact]
        public void LuaSendsARecordWithEightByteFieldsAndAListAndReadsItBack()
        {
            // Sizes: long and UInt64 take 8 bytes each, the TableArray of length 3 takes 3 × 4
            // bytes though only entries 2 and 3 are given, and the two Int32 take 4 each, 36 bytes
            // in all.
            LuaState lua = Boot("Main.lua",
                "function Main()\n" +
                "  local item = function(v) return { { types = 'Int32', data = v } } end\n" +
                "  local record = { { types = 'long', data = -7 }, { types = 'UInt64', data = 9 },\n" +
                "    { types = 'TableArray', data = { [2] = item(20), [3] = item(30) }, length = 3 }, { types = 'Int32', data = 5 } }\n" +
                "  sent = DataParseLua.StructToBytes({ { types = 'Table', data = record }, { types = 'Int32', data = 6 } })\n" +
                "  local desc = { { names = 'a', types = 'long' }, { names = 'b', types = 'UInt64' },\n" +
                "    { names = 'list', types = 'TableArray', data = { { names = 'v', types = 'Int32' } }, length = 3 }, { names = 'c', types = 'Int32' } }\n" +
                "  local got = DataParseLua.BytesToStruct(sent, { { names = 'r', types = 'Table', data = desc }, { names = 'after', types = 'Int32' } })\n" +
                "  read = string.format('%d %d %d %d %d', got.r.a, got.r.b, got.r.c, got.after, #got.r.list)\n" +
                "  for _, e in ipairs(got.r.list) do read = read .. ' ' .. e.v end\n" +
                "end\n");

            Assert.Equal(8 + 8 + 3 * 4 + 4 + 4, ((byte[])lua["sent"]).Length);
            // The missing first entry reads back as 0, so the list is 0 20 30 and #got.r.list is
            // 3; a, b, c and after give -7 9 5 6.
            Assert.Equal("-7 9 5 6 3 0 20 30", lua["read"]);
        }
    }
}
