/*
 * Spawns batches of fish from a spawn point as this object moves across the screen. InitData must
 * run before the first Update, with a table of batches keyed from 1. Each Update converts the
 * spawn point into the fish layer's local space. When that point is on screen and more than 200
 * units from the last spawn spot, it records the spot, spawns every entry of the current batch and
 * moves on to the next key. Each fish gets a two-point path from that spot to its own screen
 * target.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Game_208
{
    public class Fish25CreateFish07 : MonoBehaviour
    {
        private Transform _bornPos;
        /// <summary>
        /// Batches are keyed by a counter that starts at 1.
        /// </summary>
        private Dictionary<int, List<stDlxChildTracePoint>> _fish07DataDic;
        private Vector3 _fishBoss25CreateFish07Pos;
        private int _fishBoss25CreateFish07Index;
    
        void Start()
        {
            // The spawn point is the first child of the third child.
            _bornPos = transform.GetChild(2).GetChild(0);
        }
    
        void Update()
        {
            Vector3 bornPos = GameUIManager.Instance.Parent_Fish.InverseTransformPoint(_bornPos.position);
            // The 200-unit gate spaces the batches apart. Because the last spot starts at
            // Vector3.zero, the first batch waits until the point is more than 200 units from the
            // origin.
            if(GameManager.Instance.IsInScreen(bornPos, -40) && Vector3.Distance(bornPos, _fishBoss25CreateFish07Pos) > 200)
            {
                _fishBoss25CreateFish07Pos = bornPos;
                List<stDlxChildTracePoint> tracePointList = null;
                if(_fish07DataDic.TryGetValue(_fishBoss25CreateFish07Index, out tracePointList))
                {
                    int count = tracePointList.Count;
                    for(int i = 0; i < count; i++)
                    {
                        Boss25CreateFish07(tracePointList[i]);
                    }
                }
                // The counter advances even when no batch exists for the key, so each missing key
                // uses up one trigger.
                _fishBoss25CreateFish07Index++;
            }
        }
    
        private void Boss25CreateFish07(stDlxChildTracePoint fish07Data)
        {
            CMD_S_FishTrace item = new CMD_S_FishTrace();
            item.btFishKind = fish07Data.btFishKind;
            // Only kinds 26 and 27 set FishKindGroup1; other kinds keep its default.
            if(fish07Data.btFishKind == 26 ||fish07Data.btFishKind == 27)
            {
                item.FishKindGroup1 = 7;
            }
            item.dwFishID = fish07Data.dwFishID;
            item.iBaseMul = 0;
            item.nInitCount = 2;
            List<FishPoint> fishPointList = new List<FishPoint>();
            FishPoint pointItem = new FishPoint();
            pointItem.MovePoint = _fishBoss25CreateFish07Pos;
            // nSpead is scaled by 0.01, so 250 gives a speed of 2.5. Both points use that speed.
            pointItem.MoveSpeed = (float)(fish07Data.tracePointInfo.nSpead * 0.01);
            fishPointList.Add(pointItem);
            pointItem = new FishPoint();
            // The end point is the trace's initial screen coordinates, converted by
            // ScreenPointToRealPoint.
            pointItem.MovePoint = GameManager.Instance.ScreenPointToRealPoint(fish07Data.tracePointInfo.nInitX, fish07Data.tracePointInfo.nInitY, true);
            pointItem.MoveSpeed = (float)(fish07Data.tracePointInfo.nSpead * 0.01);
            fishPointList.Add(pointItem);
            FishManager.Instance.CreateFish(item, fishPointList, 0, true, true, false, false);
        }
    
        public void InitData(Dictionary<int, List<stDlxChildTracePoint>> fish07DataDic)
        {
            // The counter and last spot reset here, so calling this again restarts from key 1.
            _fish07DataDic = fish07DataDic;
            _fishBoss25CreateFish07Index = 1;
            _fishBoss25CreateFish07Pos = Vector3.zero;
        }
    }
}
