using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Message bodies of the fish games that DataParse does not pack by itself.
    /// </summary>
    public static class FishTable
    {
        /// <summary>
        /// The fish config: cannons 10 to 100, 20 bullets on screen, kind k pays k × 20 and is 80
        /// wide. Its item array is not one that DataParse packs: its bytes are put together here.
        /// </summary>
        public static byte[] Config(int kinds)
        {
            List<byte> config = new List<byte>(BitConverter.GetBytes((short)10));
            config.AddRange(Enumerable.Range(1, 10).SelectMany(i => BitConverter.GetBytes(i * 10)));
            config.AddRange(new short[] { 1, 1, 1, 2, 2, 2, 3, 3, 3, 3 }.SelectMany(n => BitConverter.GetBytes(n)));
            config.AddRange(BitConverter.GetBytes(20));
            config.AddRange(Enumerable.Range(1, kinds).SelectMany(k => DataParse.StructToBytes(new CMD_GM_FishConfigItem { btFishKind = (byte)k, nBaseMultiple = (short)(k * 20), nFishWidth = 80, nFishHeight = 60 })));
            config.AddRange(new byte[13]);
            return config.ToArray();
        }

        /// <summary>
        /// One fish on a route from (360, 450) to the right of the 1440×900 design space, and a ring of
        /// two fish around its centre, in a trace file of version 2.
        /// </summary>
        public const string TraceXml = "<FishTrace version=\"2\"><Trace typeid=\"4\"><Fish kind=\"5\" id=\"41\" kindGroup1=\"0\" kindGroup2=\"0\" StartPtPyDis=\"0\">" +
            "<Point x=\"360\" y=\"450\" v=\"100\" stopTime=\"0\"/><Point x=\"1440\" y=\"450\" v=\"100\" stopTime=\"0\"/></Fish></Trace>" +
            "<Trace typeid=\"3\"><Circle radius=\"100\" centerPTx=\"720\" centerPTy=\"450\" direction=\"0\" RoundSpeed=\"90\" RoundTimes=\"1\" LeaveSpeed=\"100\">" +
            "<Fish kind=\"4\" id=\"51\" kindGroup1=\"0\" kindGroup2=\"0\"/><Fish kind=\"4\" id=\"52\" kindGroup1=\"0\" kindGroup2=\"0\"/></Circle></Trace></FishTrace>";

        /// <summary>
        /// TraceXml in the game's folder of the data folder, and its name as a scene switch carries it.
        /// </summary>
        public static byte[] TraceFile(string game)
        {
            Directory.CreateDirectory(LuaFramework.Util.DataPath + game);
            File.WriteAllText(LuaFramework.Util.DataPath + game + "/t.xml", TraceXml);
            byte[] name = new byte[30];
            Encoding.ASCII.GetBytes("t.xml").CopyTo(name, 0);
            return name;
        }

        /// <summary>
        /// A record followed by more records or by little-endian numbers.
        /// </summary>
        public static byte[] Body(object head, params object[] rest)
        {
            List<byte> body = new List<byte>(DataParse.StructToBytes(head));
            foreach (object part in rest)
            {
                body.AddRange(part is uint id ? BitConverter.GetBytes(id) : DataParse.StructToBytes(part));
            }
            return body.ToArray();
        }

        /// <summary>
        /// Clicks the game's lock and auto-fire switches, then the fish; the own shots (sub) go out
        /// without a press. Gives the lock switch.
        /// </summary>
        public static GameObject LockAndAutoFire(ServerLog server, Component ui, Component fish, int shotSub)
        {
            GameObject lockSwitch = ui.transform.Find("UIBtn_LockFish").gameObject;
            UICamera.Click(lockSwitch);
            UICamera.Click(ui.transform.Find("UIBtn_AutoShot").gameObject);
            Engine.Step(2);
            UICamera.Click(fish.gameObject);
            Assert.True(server.Until(() => server.Count(" sub " + shotSub + " ") >= 3));
            return lockSwitch;
        }
    }
}
