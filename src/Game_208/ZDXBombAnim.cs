/*
 * Plays a chained bomb sequence with one stage per entry in the formation list. Show stores the
 * hit data, picks the first jump target and starts ShowFirst. In each stage CreateFishZhen spawns
 * a 40-fish formation at the bomb's position in five waves, then Bomb kills the fish that the
 * stage flags. If stages remain, Jump tweens the bomb to the next point, and that tween's finish
 * calls ShowNext, which runs ShowOnce for the next stage. After the last stage the completion
 * callback runs and the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Game_208
{

    /// <summary>
    /// 增倍炸弹动画
    /// </summary>
    public class ZDXBombAnim : MonoBehaviour
    {
        public UISprite ZDXSprite;

        public TweenScale ZDXQuanTS;

        public UISprite NumTipBgSprite;

        public TweenScale NumTipTS;

        public UILabel NumTipTxt;

        public TweenPosition ThisTP;

        public TweenScale ThisTS;

        /// <summary>
        /// 当前走到第几
        /// </summary>
        private int _curIndex;

        /// <summary>
        /// 完成回调
        /// </summary>
        private CompleteCallBack _callBack;

        /// <summary>
        /// 回调方法
        /// </summary>
        public delegate void CompleteCallBack();

        /// <summary>
        /// The hit message; it supplies the chair and cannon level.
        /// </summary>
        private CMD_S_HitLhzdxFish _hitFish;

        /// <summary>
        /// One entry per stage; its Count sets how many stages run.
        /// </summary>
        private List<stLhzdxZhenItem> _zhenList;

        private stLhzdxZhenItem _curZhenItem;

        private UIPlayerGroup _playerGroup;

        /// <summary>
        /// Cannon value for the hit's level, used to scale the gold shown for each kill.
        /// </summary>
        private int _gunRate;

        /// <summary>
        /// 位置索引
        /// </summary>
        private int _posIndex;

        /// <summary>
        /// 点集合
        /// </summary>
        private Vector3[] _posArray = new Vector3[]
        {
            new Vector3(0, 0), 
            new Vector3(-284, 160),
            new Vector3(284, -160),
            new Vector3(-284, -160),
            new Vector3(284, 160)
        };

        /// <summary>
        /// 当前鱼集合
        /// </summary>
        private List<Fish> _curFishList = new List<Fish>();

        // Use this for initialization
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void Show(CMD_S_HitLhzdxFish hitFish, List<stLhzdxZhenItem> zhenList, CompleteCallBack callBack)
        {
            // Turns the server chair id into the on-screen player slot.
            var deskStation = GameManager.Instance.GetFishPlayerDirection(hitFish.btChairID);

            _hitFish = hitFish;

            _zhenList = zhenList;

            _callBack = callBack;

            _playerGroup = GameUIManager.Instance.PlayerGroups[deskStation];

            _gunRate = GameManager.Instance.ConfigData.nCannonLevelValList[_hitFish.btCannonLevelIndex];

            // Every Jump ends in ShowNext through this finish handler.
            ThisTP.SetOnFinished ( ShowNext );

            // A bomb on the right first jumps to (-284,160) and one on the left to (284,-160), so
            // the first jump crosses the screen.
            if ( transform.localPosition.x > 0 )
            {
                _posIndex = 1;
            }
            else 
            {
                _posIndex = 2;
            }

            StartCoroutine ( ShowFirst () );
        }

        private IEnumerator ShowFirst ()
        {
            SetSpriteDepth ( 1000 );

            ZDXQuanTS.ResetToBeginning ();

            ZDXQuanTS.enabled = true;

            ZDXQuanTS.gameObject.SetActive ( true );

            // Stage number counts from 1; it is shown on the label and used minus one as the list
            // index.
            _curIndex = 1;

            NumTipTxt.text = _curIndex.ToString();

            // Only the first stage waits two seconds before its fish appear.
            yield return new WaitForSeconds ( 2 );

            yield return StartCoroutine ( CreateFishZhen () );

            Bomb ();

            ZDXQuanTS.gameObject.SetActive ( false );

            // With three stages, stages 1 and 2 jump onward and stage 3 ends the sequence.
            if ( _curIndex < _zhenList.Count )
            {
                Jump ();
            }
            else 
            {
                if ( _callBack != null )
                {
                    _callBack ();
                }

                // Cleared after the call so the callback cannot fire twice.
                _callBack = null;

                Destroy ( gameObject );
            }
        }

        private void ShowNext ()
        {
            StartCoroutine ( ShowOnce () );
        }

        private IEnumerator ShowOnce ()
        {
            SetSpriteDepth ( 1000 );

            ZDXQuanTS.ResetToBeginning ();

            ZDXQuanTS.enabled = true;

            ZDXQuanTS.gameObject.SetActive ( true );

            _curIndex++;

            NumTipTxt.text = _curIndex.ToString();

            yield return StartCoroutine ( CreateFishZhen () );

            Bomb ();

            ZDXQuanTS.gameObject.SetActive ( false );

            if ( _curIndex < _zhenList.Count )
            {
                Jump ();
            }
            else 
            {
                if ( _callBack != null )
                {
                    _callBack ();
                }

                _callBack = null;

                Destroy ( gameObject );
            }
        }

        /// <summary>
        /// 延续
        /// </summary>
        private void Jump ()
        {
            // The sprites are raised to depth 2500 while the bomb flies and put back to 1000 when
            // the next stage starts.
            SetSpriteDepth ( 2500 );

            ThisTS.ResetToBeginning();

            ThisTS.enabled = true;

            ThisTP.from = transform.localPosition;
            
            // The modulo cycles the five points; starting at 1 the targets go 1,2,3,4,0,1 and so
            // on.
            ThisTP.to = _posArray [ _posIndex % 5 ];
            
            ThisTP.ResetToBeginning();
            
            ThisTP.enabled = true;

            _posIndex++;
        }

        /// <summary>
        /// 设置Sprite深度
        /// </summary>
        /// <param name="depth"></param>
        private void SetSpriteDepth ( int depth )
        {
            ZDXSprite.depth = depth;

            // The background and the number sit one and two levels above the bomb sprite.
            NumTipBgSprite.depth = depth + 1;

            NumTipTxt.depth = depth + 2;
        }

        /// <summary>
        /// 炸弹爆炸炸死鱼
        /// </summary>
        private void Bomb ()
        {
            //统一爆炸特效
            FishManager.Instance.playtexiao(GamePoolManager.Instance.ZDXFirePrefab,transform.localPosition);
            
            //震动
            GameUIManager.Instance.ShakeControl.Shake ();

            //爆炸声
            AudioManager.Instance.PlayBomb ();

            var dieTime = 2f;

            // 40 is the 5×8 fish that CreateFishZhen builds, so index i refers to the same fish in
            // btKilledByBomb and _curFishList.
            for ( var i = 0; i < 40; i++ )
            {
                if ( _curZhenItem.btKilledByBomb[i] == 1 )
                {
                    var curFish = _curFishList[i];
                    
                    // Unity's null check skips fish that were already destroyed.
                    if ( curFish )
                    {
                        //鱼死亡倍率
                        var fishBeilv = GameManager.Instance.ConfigData.fishTypeBaseMul[curFish.FishData.btFishKind-1].nBaseMultiple;
                        
                        curFish.PlayDeadAnimation ();

                        // Gold shown is the base multiple times the cannon value; a multiple of 20
                        // with cannon 100 shows 2000.
                        curFish.ShowGoldNum ( fishBeilv * _gunRate, -1, false, false, 1000 );
                        
                        var fishPos = curFish.GetFishLocalPosition();

                        MoneyPoint moneyPoint = new MoneyPoint ();
                        moneyPoint.FishPos = fishPos;
                        // Coins fly to the centre of the shooter's player group.
                        moneyPoint.TargetPos = _playerGroup.Trans_Center.position;
                        moneyPoint.FishBeilv = fishBeilv;

                        FishManager.Instance.StartCoroutine(FishManager.Instance.CreateMoneyGold ( moneyPoint, dieTime, false, false ));
                        
                        // Fish are removed after the same 2 s used for the coin effect.
                        FishManager.Instance.DestroyFish ( curFish, dieTime );
                    }
                }
            }

            // Only the references are dropped; fish that were not flagged are not destroyed here.
            _curFishList.Clear();
        }

        /// <summary>
        /// 创建当前鱼阵
        /// </summary>
        /// <returns></returns>
        private IEnumerator CreateFishZhen ()
        {
            var tmpIndex = _curIndex - 1;

            // Stage k (counting from 1) uses list entry k−1.
            _curZhenItem = _zhenList [ tmpIndex ];

            _curFishList = new List<Fish>();

            var pos = transform.localPosition;

            //当前鱼阵
            int dwFishIndex = 0;

            // Five waves of eight fish 0.2 s apart; dwFishIndex runs from 0 to 39 across the
            // stage's kind and id arrays.
            for ( var i = 0; i < 5; i++ )
            {
                for ( var n = 0; n < 8; n++ )
                {
                    List<FishPoint> pointList;

                    pointList = new List<FishPoint>();

                    FishPoint fishPoint;

                    fishPoint = new FishPoint();
                    
                    // Each fish gets a two-point path from the bomb's position to a point 10 units
                    // away in direction n.
                    fishPoint.MovePoint = pos;

                    fishPoint.MoveSpeed = 1;

                    pointList.Add(fishPoint);
                    
                    fishPoint = new FishPoint();
                    
                    fishPoint.MovePoint = GetOffsetPos(pos, n);
                    
                    pointList.Add(fishPoint);

                    CMD_S_FishTrace fishData;

                    fishData = new CMD_S_FishTrace();

                    fishData.btFishKind = _curZhenItem.btArrFishKind[dwFishIndex];

                    fishData.dwFishID = _curZhenItem.dwArrFishID[dwFishIndex];

                    fishData.nInitCount = 2;

                    _curFishList.Add ( FishManager.Instance.CreateFish (fishData, pointList, 0, true, true, true, false));

                    dwFishIndex++;
                }

                yield return new WaitForSeconds ( 0.2f );
            }
        }

        /// <summary>
        /// 获取偏移坐标
        /// </summary>
        private Vector3 GetOffsetPos( Vector3 pos, int direct )
        {
            var newPos = pos;

            // Eight directions 45° apart, counter-clockwise from left when y points up; any other
            // value returns pos unchanged.
            switch(direct)
            {
            case 0:
                newPos = newPos + new Vector3 (-10, 0, 0);
                break;
            case 1:
                newPos = newPos + new Vector3(-10,-10,0);
                break;
            case 2:
                newPos = newPos + new Vector3(0,-10,0);
                break;
            case 3:
                newPos = newPos + new Vector3(10,-10,0);
                break;
            case 4:
                newPos = newPos + new Vector3(10,0,0);
                break;
            case 5:
                newPos = newPos + new Vector3(10,10,0);
                break;
            case 6:
                newPos = newPos + new Vector3(0,10,0);
                break;
            case 7:
                newPos = newPos + new Vector3(-10,10,0);
                break;
            }

            return newPos;
        }

    }

}
