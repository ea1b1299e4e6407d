/*
 * Parses one fish-trace XML of five traces through FishXmlParse and checks, for each trace kind,
 * where the fish routes start and end, how fast they move and how long they stop. The XML is
 * written in a 1440x900 design space, and the expected numbers show how it is mapped: the centre
 * (720, 450) becomes (0, 0), x scales by 568/720 ≈ 0.789 and y by about 0.711, every point gets z
 * 500, and speeds are the v value divided by 100.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using _BuYu;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BuYuTests
    {
        // one trace of each kind, in the 1440x900 design space: a group on a path (1), a line (2),
        // a circle (3), one route a fish (4), and an unknown kind
        const string TraceXml =
            "<FishTrace version=\"3\">" +
            "<Trace typeid=\"1\"><TracePoint StartPtPyDis=\"100\">" +
            "<Point x=\"0\" y=\"450\" v=\"150\" stopTime=\"0\"/><Point x=\"720\" y=\"450\" v=\"150\" stopTime=\"2\"/></TracePoint>" +
            "<PMFishCfg><Fish kind=\"1\" id=\"11\" kindGroup1=\"0\" kindGroup2=\"0\" InitX=\"100\" InitY=\"200\"/>" +
            "<Fish kind=\"2\" id=\"12\" kindGroup1=\"0\" kindGroup2=\"0\" InitX=\"130\" InitY=\"180\"/></PMFishCfg></Trace>" +
            "<Trace typeid=\"2\"><TracePoint StartPtPyDis=\"0\">" +
            "<Point x=\"0\" y=\"450\" v=\"100\" stopTime=\"0\"/><Point x=\"720\" y=\"450\" v=\"100\" stopTime=\"0\"/></TracePoint>" +
            "<LMFishCfg><Fish kind=\"3\" id=\"21\" kindGroup1=\"0\" kindGroup2=\"0\" Distance=\"100\"/>" +
            "<Fish kind=\"3\" id=\"22\" kindGroup1=\"0\" kindGroup2=\"0\" Distance=\"100\"/></LMFishCfg></Trace>" +
            "<Trace typeid=\"3\"><Circle radius=\"100\" centerPTx=\"720\" centerPTy=\"450\" direction=\"0\" RoundSpeed=\"30\" RoundTimes=\"2\" LeaveSpeed=\"150\">" +
            "<Fish kind=\"4\" id=\"31\" kindGroup1=\"0\" kindGroup2=\"0\"/><Fish kind=\"4\" id=\"32\" kindGroup1=\"0\" kindGroup2=\"0\"/>" +
            "<Fish kind=\"4\" id=\"33\" kindGroup1=\"0\" kindGroup2=\"0\"/><Fish kind=\"4\" id=\"34\" kindGroup1=\"0\" kindGroup2=\"0\"/></Circle></Trace>" +
            "<Trace typeid=\"4\"><Fish kind=\"5\" id=\"41\" kindGroup1=\"0\" kindGroup2=\"0\" StartPtPyDis=\"50\">" +
            "<Point x=\"1440\" y=\"450\" v=\"200\" stopTime=\"0\"/><Point x=\"720\" y=\"450\" v=\"200\" stopTime=\"0\"/><Point x=\"0\" y=\"450\" v=\"50\" stopTime=\"3\"/></Fish>" +
            "<Fish kind=\"5\" id=\"42\" kindGroup1=\"0\" kindGroup2=\"0\" StartPtPyDis=\"50\"><Point x=\"0\" y=\"0\" v=\"100\" stopTime=\"0\"/></Fish></Trace>" +
            "<Trace typeid=\"9\"/>" +
            "</FishTrace>";

        /// <summary>
        /// Finds a fish's route by its id in a trace's fish dictionary. First throws when no fish
        /// has that id, which fails the test.
        /// </summary>
        static List<FishPoint> Route(Dictionary<CMD_S_FishTrace, List<FishPoint>> fish, uint id)
        {
            return fish.First(pair => pair.Key.dwFishID == id).Value;
        }

        /// <summary>
        /// Compares x and y to two decimal places, since the expected values are rounded
        /// conversions. z must be exactly 500.
        /// </summary>
        static void AssertPoint(float x, float y, FishPoint point)
        {
            Assert.Equal(x, point.MovePoint.x, 2);
            Assert.Equal(y, point.MovePoint.y, 2);
            Assert.Equal(500f, point.MovePoint.z);
        }

        [Fact]
        public void ATraceFileParsesIntoThePointsOfEachTraceKind()
        {
            List<TraceBase> traces = new FishXmlParse(3, FishXmlParse.ToElement(XElement.Parse(TraceXml))).TraceList;
            // Traces keep the file's order, and the unknown typeid 9 still gives an entry whose
            // Type reads 0.
            Assert.Equal(new[] { 1, 2, 3, 4, 0 }, traces.Select(t => t.Type));

            // the group starts 100 before its path; the second fish is moved by (+30, -20)
            Dictionary<CMD_S_FishTrace, List<FishPoint>> group = ((TracePoint)traces[0]).FishDic;
            // The path's first point, x 0, maps to -568, and the start lies a further 100 × 0.789
            // = 78.89 back: -646.89.
            AssertPoint(-646.89f, 0f, Route(group, 11)[0]);
            AssertPoint(0f, 0f, Route(group, 11)[1]);
            // Fish 12 lies (+30, -20) from fish 11 by InitX and InitY, so its x is -646.89 + 30 ×
            // 0.789 = -623.22 and its y is -20 × 0.711 = -14.22.
            AssertPoint(-623.22f, -14.22f, Route(group, 12)[0]);
            // v 150 becomes 1.5, and the second point's stopTime carries over as 2.
            Assert.Equal(1.5f, Route(group, 12)[1].MoveSpeed, 3);
            Assert.Equal(2f, Route(group, 12)[1].StopTime);

            // the line queues its fish behind the start, 100 design units (78.89) apart
            Dictionary<CMD_S_FishTrace, List<FishPoint>> line = ((TraceLine)traces[1]).FishDic;
            // With StartPtPyDis 0 the path starts at -568, and each listed fish waits one more
            // Distance behind it: fish 21 at -568 - 78.89 and fish 22 at -568 - 157.78 = -725.78.
            AssertPoint(-646.89f, 0f, Route(line, 21)[0]);
            AssertPoint(-725.78f, 0f, Route(line, 22)[0]);
            // Both line fish end at the path's second point, which is the screen centre.
            AssertPoint(0f, 0f, Route(line, 22)[1]);

            // four fish a quarter turn apart on the circle, each starting 10 outside it
            RoundCircle circle = ((TraceCircle)traces[2]).CircleList[0];
            // direction 0 in the XML reads back as 1.
            Assert.Equal(1, circle.direction);
            Assert.Equal(1.5f, circle.leaveSpeed, 3);
            // The radius and the extra 10 are not scaled: fish 31's route[0] lies on the circle at
            // (-100, 0) and route[1] lies 10 farther out.
            AssertPoint(-100f, 0f, Route(circle.fish_dic, 31)[0]);
            AssertPoint(-110f, 0f, Route(circle.fish_dic, 31)[1]);
            // Fish 32, a quarter turn on from fish 31, starts at (0, -100).
            AssertPoint(0f, -100f, Route(circle.fish_dic, 32)[0]);

            // a route of its own, starting 50 before its first point; a route of one point is left out
            Dictionary<CMD_S_FishTrace, List<FishPoint>> path = ((TracePointPath)traces[3]).FishDic;
            List<FishPoint> route = Route(path, 41);
            Assert.Equal(3, route.Count);
            // The first point, x 1440, maps to 568, and the start lies 50 × 0.789 = 39.44 beyond
            // it, away from the next point: 607.44.
            AssertPoint(607.44f, 0f, route[0]);
            AssertPoint(-568f, 0f, route[2]);
            // The last point's v 50 gives 0.5, and its stopTime of 3 stays 3.
            Assert.Equal(0.5f, route[2].MoveSpeed, 3);
            Assert.Equal(3f, route[2].StopTime);
            // Fish 42 has a single point, so it gets no route and only fish 41 is in the
            // dictionary.
            Assert.Single(path);

            // The same text parsed with 4 as the first argument, while the root says version 3,
            // gives no traces at all.
            Assert.Empty(new FishXmlParse(4, FishXmlParse.ToElement(XElement.Parse(TraceXml))).TraceList);
        }
    }
}
