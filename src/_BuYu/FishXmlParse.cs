/*
 * Reads a fish-formation XML file into a list of trace objects. Load resolves the file path,
 * converts the LINQ XML tree to SecurityElement nodes with ToElement, and hands the root to the
 * FishXmlParse constructor. The constructor checks the version and picks a TraceBase subclass for
 * each child by its typeid. Each subclass's ParseXml fills a dictionary mapping each fish to its
 * own list of FishPoint entries. It uses shared TraceBase helpers that map file coordinates from a
 * 1440x900 space into a 1136x640 design space centred on the origin. GetFishDic and GetPoint let
 * callers read those results uniformly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;

namespace _BuYu
{
    /// <summary>
    /// Waypoint filled by the parsers below: a position in design space (raw file units for
    /// point-trace templates), a speed equal to the file's v times 0.01, and a stop time as read.
    /// Circle traces leave speed and stop time at zero.
    /// </summary>
    public class FishPoint
    {
        public UnityEngine.Vector3 MovePoint;
        public float MoveSpeed;
        public float StopTime;
    }


    /// <summary>
    /// 鱼阵xml解析
    /// </summary>
    public class FishXmlParse
    {
        /// <summary>
        /// Filled by the constructor in file order, one entry per child of the root; it stays empty
        /// when the version check fails.
        /// </summary>
        private List<TraceBase> _trace_list = new List<TraceBase>();//鱼阵关系列表


        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<TraceBase> TraceList
        {
            get { return _trace_list; }
        }

        /// <summary>
        /// 读游戏目录（数据目录下的游戏号）里的轨迹文件，文件名以 0 结尾；没有这个文件时返回 null
        /// </summary>
        public static FishXmlParse Load(uint gameId, byte[] traceFile, int fileVersion)
        {
            // The file name is the byte array read as ASCII and cut at the first NUL byte, so
            // trailing padding is dropped; with no NUL the whole array is used. Example: game 7
            // with bytes for a.xml followed by zeros gives DataPath + 7/a.xml.
            string path = LuaFramework.Util.DataPath + gameId + "/" + System.Text.Encoding.ASCII.GetString(traceFile).Split('\0')[0];
            // A missing file logs a warning and yields null, so callers must check the result
            // before reading TraceList.
            if (!System.IO.File.Exists(path))
            {
                UnityEngine.Debug.LogWarning("no trace file " + path);
                return null;
            }
            // .NET 的 SecurityElement.FromString 返回 null，元素由 XElement 建
            return new FishXmlParse(fileVersion, ToElement(System.Xml.Linq.XElement.Load(path)));
        }

        public static SecurityElement ToElement(System.Xml.Linq.XElement xml)
        {
            // Only local names are copied, so XML namespaces are dropped. Text content is not
            // carried over, only attributes and child elements, recursively and in document order.
            SecurityElement element = new SecurityElement(xml.Name.LocalName);
            foreach (System.Xml.Linq.XAttribute attribute in xml.Attributes())
            {
                element.AddAttribute(attribute.Name.LocalName, attribute.Value);
            }
            foreach (System.Xml.Linq.XElement child in xml.Elements())
            {
                element.AddChild(ToElement(child));
            }
            return element;
        }

        /// <summary>
        /// 文件的点相对 origin 的位置（在屏幕平面上），文件从右向左时左右翻转
        /// </summary>
        public static UnityEngine.Vector3 GetPoint(UnityEngine.Vector3 point, UnityEngine.Vector3 origin, bool isLToR)
        {
            // Example: point (30,40,5), origin (10,10,0), right-to-left gives (-20,30,0); z is
            // always zeroed.
            UnityEngine.Vector3 offset = point - origin;
            return new UnityEngine.Vector3(isLToR ? offset.x : -offset.x, offset.y, 0);
        }

        /// <summary>
        /// 文件里的每条鱼和它的点（圆上的鱼除外）
        /// </summary>
        public static Dictionary<CMD_S_FishTrace, List<FishPoint>> GetFishDic(TraceBase trace)
        {
            // Only point, line and path traces carry a fish dictionary. For circles, whose fish
            // live in each RoundCircle, or for unknown types, a new empty dictionary is returned,
            // so adding to it stores nothing.
            if (trace is TracePoint)
            {
                return ((TracePoint)trace).FishDic;
            }
            if (trace is TraceLine)
            {
                return ((TraceLine)trace).FishDic;
            }
            return trace is TracePointPath ? ((TracePointPath)trace).FishDic : new Dictionary<CMD_S_FishTrace, List<FishPoint>>();
        }


        /// <summary>
        /// Version read from the root element, compared against the version the caller expects.
        /// </summary>
        private int version;


        public FishXmlParse(int _file_version, SecurityElement _se)
        {
            // A missing version attribute or a non-numeric value throws here; surrounding
            // whitespace is tolerated.
            version = int.Parse(_se.Attribute("version").Trim());
            if (version != _file_version)
            {
                UnityEngine.Debug.LogError("  version!=fileVersion  version:" + version + "  fileVersion:" + _file_version);
                // On a mismatch the object is still returned, just with an empty trace list, so
                // callers see no traces rather than an exception.
                return;
            }
            IEnumerator trace_list_enum = _se.Children.GetEnumerator();
            while (trace_list_enum.MoveNext())
            {
                SecurityElement s = (SecurityElement)trace_list_enum.Current;
                // Every child needs a numeric typeid attribute or int.Parse throws.
                int typeID = int.Parse(s.Attribute("typeid"));
                TraceBase _trace;
                switch (typeID)
                {
                    case 1://点
                        _trace = new TracePoint(typeID);
                        break;
                    case 2://线
                        _trace = new TraceLine(typeID);
                        break;
                    case 3://圆
                        _trace = new TraceCircle(typeID);
                        break;
                    case 4://路径
                        _trace = new TracePointPath(typeID);
                        break;
                    default:
                        // Any other typeid becomes a TraceBase of type 0 whose ParseXml reads
                        // nothing, yet it is still added to the list.
                        _trace = new TraceBase(0);
                        break;
                }
                _trace.ParseXml(s);
                _trace_list.Add(_trace);
            }
        }

    }

    /// <summary>
    /// 点
    /// </summary>
    public class TracePoint : TraceBase
    {
        /// <summary>
        /// Template path read from the TracePoint child in raw file coordinates; every fish copies
        /// it and shifts it by its own offset.
        /// </summary>
        private List<FishPoint> startFishPointList;
        private Dictionary<CMD_S_FishTrace, List<FishPoint>> fish_dic = new Dictionary<CMD_S_FishTrace, List<FishPoint>>();

        public Dictionary<CMD_S_FishTrace, List<FishPoint>> FishDic
        {
            get { return fish_dic; }
        }

        public TracePoint(int _type) : base(_type)
        {

        }

        public override void ParseXml(SecurityElement traceItem)
        {
            // Reset on each parse, so a PMFishCfg child that comes before any TracePoint child
            // gives fish empty lists instead of hitting a null list.
            startFishPointList = new List<FishPoint>();
            IEnumerator _tracePoint_enum = traceItem.Children.GetEnumerator();
            while (_tracePoint_enum.MoveNext())
            {
                SecurityElement _point = (SecurityElement)_tracePoint_enum.Current;
                if (_point.Tag.Equals("TracePoint"))
                {
                    // False keeps the points in file units, so the per-fish offsets below can be
                    // added before the single conversion to design space.
                    startFishPointList = GetStartFishPointList(_point, int.Parse(_point.Attribute("StartPtPyDis")), false);
                }
                else if (_point.Tag.Equals("PMFishCfg"))
                {
                    int baseX = 0;
                    int baseY = 0;
                    // The first fish sets the base position, and each later fish is offset by its
                    // difference from that base.
                    for (int i = 0; i < _point.Children.Count; i++)
                    {
                        SecurityElement fish_point = _point.Children[i] as SecurityElement;
                        CMD_S_FishTrace fish = new CMD_S_FishTrace();
                        fish.btFishKind = byte.Parse(fish_point.Attribute("kind"));
                        fish.dwFishID = uint.Parse(fish_point.Attribute("id"));
                        fish.FishKindGroup1 = byte.Parse(fish_point.Attribute("kindGroup1"));
                        fish.FishKindGroup2 = byte.Parse(fish_point.Attribute("kindGroup2"));
                        // Each fish gets fresh FishPoint objects because FishPoint is a reference
                        // type; sharing the template entries would let one fish's conversion
                        // overwrite another's and the template itself.
                        List<FishPoint> list = new List<FishPoint>();
                        for (int j = 0; j < startFishPointList.Count; j++)
                        {
                            FishPoint fishTemp = new FishPoint();
                            fishTemp.MovePoint = startFishPointList[j].MovePoint;
                            fishTemp.MoveSpeed = startFishPointList[j].MoveSpeed;
                            fishTemp.StopTime = startFishPointList[j].StopTime;
                            list.Add(fishTemp);
                        }
                        if (i == 0)
                        {
                            // The first fish keeps the template positions unchanged. Example: a
                            // first fish at InitX/InitY 100,200 and a later one at 130,180 shift
                            // the later fish's points by (30,-20) file units before conversion.
                            baseX = int.Parse(fish_point.Attribute("InitX"));
                            baseY = int.Parse(fish_point.Attribute("InitY"));

                            for (int j = 0; j < list.Count; j++)
                            {
                                list[j].MovePoint = ScreenPointToRealPoint(list[j].MovePoint.x, list[j].MovePoint.y);
                            }
                        }
                        else
                        {
                            int _x = int.Parse(fish_point.Attribute("InitX"));
                            int _y = int.Parse(fish_point.Attribute("InitY"));
                            for (int j = 0; j < list.Count; j++)
                            {
                                list[j].MovePoint = ScreenPointToRealPoint(list[j].MovePoint.x + (_x - baseX), list[j].MovePoint.y + (_y - baseY));
                            }
                        }
                        // Dictionary.Add throws if an equal key is already present.
                        fish_dic.Add(fish, list);
                    }
                }


            }
        }
    }

    /// <summary>
    /// 线
    /// </summary>
    public class TraceLine : TraceBase
    {
        /// <summary>
        /// Template read from the TracePoint child, already converted to design space.
        /// </summary>
        private List<FishPoint> startFishPointList;
        private Dictionary<CMD_S_FishTrace, List<FishPoint>> fish_dic = new Dictionary<CMD_S_FishTrace, List<FishPoint>>();
        public Dictionary<CMD_S_FishTrace, List<FishPoint>> FishDic
        {
            get { return fish_dic; }
        }
        public TraceLine(int _type)
            : base(_type)
        {

        }



        public override void ParseXml(SecurityElement traceItem)
        {
            UnityEngine.Vector3 direction = UnityEngine.Vector3.zero;
            IEnumerator _tracePoint_enum = traceItem.Children.GetEnumerator();
            while (_tracePoint_enum.MoveNext())
            {
                SecurityElement _point = (SecurityElement)_tracePoint_enum.Current;
                if (_point.Tag.Equals("TracePoint"))
                {
                    // The TracePoint child must come before LMFishCfg and hold at least two
                    // points, since the direction reads entries 0 and 1.
                    startFishPointList = GetStartFishPointList(_point, int.Parse(_point.Attribute("StartPtPyDis")), true);
                    // Points from the second template point back through the first, so offsets
                    // along it place fish behind the start rather than along the path.
                    direction = (startFishPointList[0].MovePoint - startFishPointList[1].MovePoint).normalized;
                }
                else if (_point.Tag.Equals("LMFishCfg"))
                {
                    // Running total: each fish's distance is added to all the earlier ones, so
                    // fish line up one behind another.
                    float distance = 0;
                    for (int i = 0; i < _point.Children.Count; i++)
                    {
                        SecurityElement fish_point = _point.Children[i] as SecurityElement;
                        CMD_S_FishTrace fish = new CMD_S_FishTrace();
                        fish.btFishKind = byte.Parse(fish_point.Attribute("kind"));
                        fish.dwFishID = uint.Parse(fish_point.Attribute("id"));
                        fish.FishKindGroup1 = byte.Parse(fish_point.Attribute("kindGroup1"));
                        fish.FishKindGroup2 = byte.Parse(fish_point.Attribute("kindGroup2"));
                        int startDistance = int.Parse(fish_point.Attribute("Distance"));
                        // The file distance is scaled by the width ratio. With the default 1136
                        // width, a Distance of 100 adds about 78.9, so two such fish sit about
                        // 78.9 and 157.8 units behind the start.
                        distance += startDistance * (ResolutionWidth / 1440);
                        UnityEngine.Vector3 startPoint = direction * distance + startFishPointList[0].MovePoint;
                        List<FishPoint> list = new List<FishPoint>();
                        for (int j = 0; j < startFishPointList.Count; j++)
                        {
                            FishPoint fishTemp = new FishPoint();
                            fishTemp.MovePoint = startFishPointList[j].MovePoint;
                            fishTemp.MoveSpeed = startFishPointList[j].MoveSpeed;
                            fishTemp.StopTime = startFishPointList[j].StopTime;
                            list.Add(fishTemp);
                        }
                        // Only the first point differs per fish; the rest of each copy keeps the
                        // shared template positions.
                        list[0].MovePoint = startPoint;
                        fish_dic.Add(fish, list);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 圆
    /// </summary>
    public class TraceCircle : TraceBase
    {
        private List<RoundCircle> circle_list = new List<RoundCircle>();

        public List<RoundCircle> CircleList
        {
            get { return circle_list; }
        }

        public TraceCircle(int _type) : base(_type) { }

        public override void ParseXml(SecurityElement traceItem)
        {
            // Each child is one circle, and circles without fish are still added to the list.
            for (int i = 0; i < traceItem.Children.Count; i++)
            {
                SecurityElement circle_point = traceItem.Children[i] as SecurityElement;
                RoundCircle rc = new RoundCircle();
                rc.radius = int.Parse(circle_point.Attribute("radius"));
                int x = int.Parse(circle_point.Attribute("centerPTx"));
                int y = int.Parse(circle_point.Attribute("centerPTy"));
                // A direction of 0 maps to 1 and any other value maps to -1, giving a sign that
                // can multiply an angle.
                rc.direction = int.Parse(circle_point.Attribute("direction")) == 0 ? 1 : -1;
                rc.roundSpeed = int.Parse(circle_point.Attribute("RoundSpeed"));
                rc.roundTimes = int.Parse(circle_point.Attribute("RoundTimes"));
                // LeaveSpeed is stored in hundredths, so 250 becomes 2.5, while RoundSpeed is kept
                // as read.
                rc.leaveSpeed = int.Parse(circle_point.Attribute("LeaveSpeed")) * 0.01f;
                // Only the centre is converted to design space; the radius is used as read,
                // unscaled.
                rc.centerPoint = ScreenPointToRealPoint(x, y);
                if (circle_point.Children.Count > 0)
                {
                    UnityEngine.Vector3 circlePoint = UnityEngine.Vector3.left;
                    // Fish are spread evenly around the circle. With 4 fish the step is 90,
                    // placing them at 0, 90, 180 and 270 degrees from the left direction, rotated
                    // about the z axis.
                    float angle = 360f / circle_point.Children.Count;
                    for (int j = 0; j < circle_point.Children.Count; j++)
                    {
                        SecurityElement circle_fish = circle_point.Children[j] as SecurityElement;
                        CMD_S_FishTrace fish = new CMD_S_FishTrace();
                        fish.btFishKind = byte.Parse(circle_fish.Attribute("kind"));
                        fish.dwFishID = uint.Parse(circle_fish.Attribute("id"));
                        fish.FishKindGroup1 = byte.Parse(circle_fish.Attribute("kindGroup1"));
                        fish.FishKindGroup2 = byte.Parse(circle_fish.Attribute("kindGroup2"));
                        UnityEngine.Vector3 roundNormal = UnityEngine.Quaternion.AngleAxis(angle * j, UnityEngine.Vector3.forward) * circlePoint;//旋转垂直方向
                        UnityEngine.Vector3 endPoint = roundNormal * rc.radius + rc.centerPoint;//圆半径实际坐标位置
                        UnityEngine.Vector3 startPoint = roundNormal * (rc.radius + 10) + rc.centerPoint;//圆半径实际坐标位置

                        List<FishPoint> list = new List<FishPoint>();
                        FishPoint point = new FishPoint();
                        point.MovePoint = endPoint;
                        FishPoint point2 = new FishPoint();
                        point2.MovePoint = startPoint;
                        // Each fish's list holds the point on the circle first and the point 10
                        // units further out second; speed and stop time stay zero.
                        list.Add(point);
                        list.Add(point2);
                        rc.fish_dic.Add(fish, list);

                    }

                }
                circle_list.Add(rc);
            }


        }
    }

    /// <summary>
    /// 圆
    /// </summary>
    public class RoundCircle
    {
        public int radius;//圆半径
        public int direction;//顺逆方向,便于计算
        public UnityEngine.Vector3 centerPoint; //圆心
        public float roundSpeed;//圆周速度
        public int roundTimes;//圆周运行圈数
        public float leaveSpeed;//离开至场景外的速度
        /// <summary>
        /// Keyed by fish; each value holds two points, one on the circle and one 10 units outside
        /// it.
        /// </summary>
        public Dictionary<CMD_S_FishTrace, List<FishPoint>> fish_dic = new Dictionary<CMD_S_FishTrace, List<FishPoint>>();
    }

    /// <summary>
    ///路径
    /// </summary>
    public class TracePointPath : TraceBase
    {
        private Dictionary<CMD_S_FishTrace, List<FishPoint>> fish_dic = new Dictionary<CMD_S_FishTrace, List<FishPoint>>();
        public Dictionary<CMD_S_FishTrace, List<FishPoint>> FishDic
        {
            get { return fish_dic; }
        }

        public TracePointPath(int _type)
            : base(_type)
        {

        }

        /// <summary>
        /// Each child is one fish carrying its own path points as children, along with kind, id,
        /// groups and a StartPtPyDis that pushes its first point back.
        /// </summary>
        public override void ParseXml(SecurityElement traceItem)
        {
            IEnumerator _tracePoint_enum = traceItem.Children.GetEnumerator();
            while (_tracePoint_enum.MoveNext())
            {
                SecurityElement _fish_point = (SecurityElement)_tracePoint_enum.Current;
                CMD_S_FishTrace fish = new CMD_S_FishTrace();
                fish.btFishKind = byte.Parse(_fish_point.Attribute("kind"));
                fish.dwFishID = uint.Parse(_fish_point.Attribute("id"));
                fish.FishKindGroup1 = byte.Parse(_fish_point.Attribute("kindGroup1"));
                fish.FishKindGroup2 = byte.Parse(_fish_point.Attribute("kindGroup2"));
                int StartPtPyDis = int.Parse(_fish_point.Attribute("StartPtPyDis"));

                // Fish with fewer than two points are skipped, since the start direction needs
                // two.
                if (_fish_point.Children.Count >= 2)
                {
                    List<FishPoint> list = GetStartFishPointList(_fish_point, StartPtPyDis, true);
                    // GetStartFishPointList has already read every point (the first turned into the
                    // start), so reading goes on after them.
                    for (int i = list.Count; i < _fish_point.Children.Count; i++)
                    {
                        FishPoint point = new FishPoint();
                        SecurityElement fish_route = _fish_point.Children[i] as SecurityElement;
                        int x = int.Parse(fish_route.Attribute("x"));
                        int y = int.Parse(fish_route.Attribute("y"));
                        point.MovePoint = ScreenPointToRealPoint(x, y);
                        point.MoveSpeed = (float)(int.Parse(fish_route.Attribute("v")) * 0.01);
                        point.StopTime = int.Parse(fish_route.Attribute("stopTime"));
                        list.Add(point);
                    }
                    fish_dic.Add(fish, list);
                }
            }
        }
    }


    /// <summary>
    /// 鱼阵基本类
    /// </summary>
    public class TraceBase
    {
        /// <summary>
        /// Design resolution that converted points fit into; file coordinates are treated as a
        /// 1440x900 space and scaled down to it.
        /// </summary>
        public float ResolutionWidth = 1136;
        public float ResolutionHeigth = 640;
        private int type;
        /// <summary>
        /// Above 2, the conversions below mirror points through the screen centre.
        /// </summary>
        private int iDeskStation;
        public TraceBase(int _type)
        {
            type = _type;

        }

        /// <summary>
        /// The base version reads nothing; subclasses override it to fill their own data.
        /// </summary>
        public virtual void ParseXml(SecurityElement _se)
        { }

        public int Type
        {
            get { return type; }
        }


        /// <summary>
        /// 解析初始坐标及起始点
        /// </summary>
        /// <param name="tracePointItem"></param>
        /// <param name="startPtPyDis"></param>
        /// <returns></returns>
        protected List<FishPoint> GetStartFishPointList(SecurityElement tracePointItem, int startPtPyDis, bool needScreenPointToRealPoint)
        {
            List<FishPoint> pointList = new List<FishPoint>();
            // With fewer than two children no direction exists, so an empty list is returned.
            if (tracePointItem.Children.Count < 2)
            {
                return pointList;
            }
            SecurityElement startPoint = tracePointItem.Children[0] as SecurityElement;
            SecurityElement endPoint = tracePointItem.Children[1] as SecurityElement;
            UnityEngine.Vector3 vecStartPoint = new UnityEngine.Vector3(int.Parse(startPoint.Attribute("x")), int.Parse(startPoint.Attribute("y")), 0);
            UnityEngine.Vector3 vecEndPoint = new UnityEngine.Vector3(int.Parse(endPoint.Attribute("x")), int.Parse(endPoint.Attribute("y")), 0);

            // Moves the first point away from the second by startPtPyDis file units, before any
            // conversion. Example: start (0,0), end (100,0), distance 50 gives (-50,0). If both
            // points coincide, normalized gives a zero vector and the start stays where it is.
            UnityEngine.Vector3 startFishPoint = ((vecStartPoint - vecEndPoint).normalized * startPtPyDis) + vecStartPoint;
            for (int i = 0; i < tracePointItem.Children.Count; i++)
            {
                FishPoint fishPoint = new FishPoint();
                SecurityElement point = tracePointItem.Children[i] as SecurityElement;
                if (i == 0)
                {
                    fishPoint.MovePoint = startFishPoint;
                }
                else
                {
                    int x = int.Parse(point.Attribute("x"));
                    int y = int.Parse(point.Attribute("y"));
                    fishPoint.MovePoint = new UnityEngine.Vector3(x, y, 0);
                }
                // Conversion runs per point after the push-back, so the push distance is scaled
                // along with the coordinates.
                if (needScreenPointToRealPoint)
                {
                    fishPoint.MovePoint = ScreenPointToRealPoint(fishPoint.MovePoint.x, fishPoint.MovePoint.y);
                }
                // v is stored in hundredths, so 150 becomes 1.5; stopTime is kept as an integer
                // value.
                fishPoint.MoveSpeed = (float)(int.Parse(point.Attribute("v")) * 0.01);
                fishPoint.StopTime = int.Parse(point.Attribute("stopTime"));
                pointList.Add(fishPoint);
            }
            return pointList;
        }

        /// <summary>
        /// 屏幕坐标-->坐标系
        /// </summary>
        /// <param name="xPoint"></param>
        /// <param name="yPoint"></param>
        /// <returns></returns>
        protected UnityEngine.Vector3 ScreenPointToRealPoint(float xPoint, float yPoint)
        {
            // z is fixed at 500 and mirroring is allowed.
            return ScreenPointToRealPoint(xPoint, yPoint, 500, true);
        }

        protected void RealPointToScreenPoint(ref float xPoint, ref float yPoint)
        {
            // Scales by 1440/1136 and 900/640, then shifts by half the design resolution, so (0,0)
            // becomes (568,320).
            xPoint = xPoint * (1440 / ResolutionWidth);
            yPoint = yPoint * (900 / ResolutionHeigth);

            xPoint = xPoint + ResolutionWidth / 2;
            yPoint = yPoint + ResolutionHeigth / 2;
            if (iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
        }

        public UnityEngine.Vector3 ScreenPointToRealPoint(float xPoint, float yPoint, float zPoint, bool isIgnore)
        {
            // Example: file point (720,450) scales to (568,320) and, without mirroring, centres to
            // (0,0,500); (1440,900) ends at (568,320,500).
            xPoint *= ResolutionWidth / 1440;
            yPoint *= ResolutionHeigth / 900;

            // Mirroring is done before centring, so it reflects through the centre of the design
            // space.
            if (isIgnore && iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }

            return new UnityEngine.Vector3(xPoint - ResolutionWidth / 2, yPoint - ResolutionHeigth / 2, zPoint);
        }

        /// <summary>
        /// 用作对战二代的屏幕鱼遍历
        /// </summary>
        /// <param name="xPoint"></param>
        /// <param name="yPoint"></param>
        /// <param name="zPoint"></param>
        /// <returns></returns>
        public UnityEngine.Vector3 ScreenPointToRealPoint2(float xPoint, float yPoint, float zPoint)
        {
            // Takes device pixels rather than file coordinates. On a 2272x1280 screen the point
            // (2272,1280) becomes (1136,640) and then (568,320).
            xPoint = ResolutionWidth / UnityEngine.Screen.width * xPoint;
            yPoint = ResolutionHeigth / UnityEngine.Screen.height * yPoint;

            return new UnityEngine.Vector3(xPoint - ResolutionWidth / 2, yPoint - ResolutionHeigth / 2, zPoint);
        }

    }
}
