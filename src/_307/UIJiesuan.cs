/*
 * Drives the panel shown at the end of a round. Awake looks up every child widget by path once,
 * hides the win effect and both score groups, and wires the close button to Hide. Show sets the
 * prize logo and multiplier, then picks one of two score groups depending on whether the local
 * player's desk station equals zhuangStation, and writes signed win or lose labels. It then hands
 * the ranking arrays to ReSetPlayerBank, which rebuilds the pooled player rows through
 * UpdateRecord. Hide plays an optional "Hide" clip and deactivates the object after the clip
 * length through a coroutine. Awake must run before Show, since the fields it fills are used
 * without null checks.
 */
using Common; 
using UnityEngine; 
using System;
using System.Collections;
using System.Collections.Generic; 
///结算界面   
namespace _307
{
    public class UIJiesuan : MonoBehaviour
    {
        #region 参数  
        //关闭按钮
        private UIButton BtnClose;
        //播放动画
        private Animation Anim;
        /// <summary>
        /// Effect object switched on by Show only when myWinLose is positive; yieldHide turns it
        /// off again when the panel finishes hiding.
        /// </summary>
        private GameObject GoWinObj;
        //自己做庄家 得失分操作
        private GameObject GoUsZhuang;
        //庄家名字
        private UILabel LbUsZhuangName;
        //赢钱
        private UILabel LbUsZhuangWinMoney;
        //输钱
        private UILabel LbUsZhuangLoseMoney;
        //图片得失分
        private UISprite IconUsZhuangLoseOrWin;
        //闲家 (自己) 得失分操作
        private GameObject GoUsXian;
        //庄家名字
        private UILabel LbZhuangName;
        //赢钱
        private UILabel LbZhuangWinMoney;
        //输钱
        private UILabel LbZhuangLoseMoney;
        //图片得失分
        private UISprite IconZhuangLoseOrWin;

        /// <summary>
        /// The local player's widgets inside Score_Group0, used when the local player's station
        /// differs from zhuangStation; the labels above them in the same group show the player at
        /// zhuangStation.
        /// </summary>
        private UILabel LbUsXianName;
        //赢钱
        private UILabel LbUsXianWinMoney;
        //输钱
        private UILabel LbUsXianLoseMoney;
        //图片得失分
        private UISprite IconUsXianLoseOrWin;
        //开出奖的车标
        private UISprite IconCarLogo;

        /// <summary>
        /// Shows "x" followed by the CarBet entry at the same index as the logo, for example
        /// prizeIndex 2 gives "x30".
        /// </summary>
        private UILabel LbCarBet;

        /// <summary>
        /// Grid under the ranking scroll view; every cloned row is parented here and the grid is
        /// repositioned after each clone.
        /// </summary>
        private GameObject ItemParent; 
        /// <summary>
        /// Ranking scroll view; its local position is saved in Awake and restored, together with
        /// its panel clipOffset, each time ReSetPlayerBank runs.
        /// </summary>
        private GameObject Obj_Pos;
        //loop节点
        private GameObject Obj_Iterm;  
        //视图轴点位置
        private Vector3 mViewPos = new Vector3();

        //toplist 玩家 列表  
        private List<UIJSPlayerItem> listLDIterm = new List<UIJSPlayerItem>();


        ///最近盈利玩家位置
        private int mPlayerCount = 255;
        /// <summary>
        /// Seat stations of the ranked players, read in order by UpdateRecord together with
        /// mMaxPlayerSouce; both must hold at least mPlayerCount entries, since UpdateRecord
        /// indexes them from 0 to mPlayerCount-1.
        /// </summary>
        private byte[] mMaxPlayerStation = new byte[5];
        ///最近盈利玩家总分
        private long[] mMaxPlayerSouce = new long[5];

        /// <summary>
        /// Sprite names indexed by prizeIndex from Show, two entries per logo: even indices hold
        /// the Big variant and odd indices the Small variant, the same pairing UIResultIterm uses
        /// for history rows.
        /// </summary>
        private string[] CarName = new string[] { 
        "UI_Game_JS_Benz_Big",
        "UI_Game_JS_Benz_Small",

        "UI_Game_JS_BMW_Big",
        "UI_Game_JS_BMW_Small", 
        
        "UI_Game_JS_Audi_Big",
        "UI_Game_JS_Audi_Small",

        "UI_Game_JS_Volkswagen_Big",
        "UI_Game_JS_Volkswagen_Small"};
        /// <summary>
        /// Multipliers parallel to CarName, so one prizeIndex picks both; prizeIndex must be 0 to 7
        /// or Show throws when indexing these arrays.
        /// </summary>
        private int[] CarBet = new int[]{40,5,30,5,20,5,10,5};

        #endregion

        #region  Unity回调 

        void Awake()
        {

            #region 取得关闭按钮
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIGroup/BtnClose");
            // The close button is optional; without it the panel can still be closed by calling
            // Hide directly.
            if (BtnClose)
            {
                EventDelegate.Set(BtnClose.onClick, delegate
                {
                    Hide();
                });
            } 
            #endregion

            // The Animation component may be absent; Show then skips the clip and Hide deactivates
            // after a zero-second wait.
            Anim = transform.GetComponent<Animation>();

            GoWinObj = UICommonHelp.FindChildByName(transform.gameObject, "Big_Win").gameObject;

            // Score_Group1 is used when the local player sits at zhuangStation; Score_Group0 holds
            // both the box for the player at zhuangStation and the local player's own box.
            GoUsZhuang = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/Score_Group1").gameObject;
            LbUsZhuangName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Label_Name");
            LbUsZhuangWinMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Label_Win");
            LbUsZhuangLoseMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Label_Lose");
            IconUsZhuangLoseOrWin = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Icon_LossOrWin_Target");


            GoUsXian = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/Score_Group0").gameObject;
            LbZhuangName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Label_Name");
            LbZhuangWinMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Label_Win");
            LbZhuangLoseMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Label_Lose");
            IconZhuangLoseOrWin = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Icon_LossOrWin_Target");


            LbUsXianName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Xian/Label_Name");
            LbUsXianWinMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Xian/Label_Win");
            LbUsXianLoseMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Xian/Label_Lose");
            IconUsXianLoseOrWin = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Xian/Icon_LossOrWin_Target");
                        

            IconCarLogo = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIGroup/IconCarLogo");
            LbCarBet = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/LbCarBet");

            ///toplist 玩家
            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/ScrollView_Player").gameObject;

            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/ScrollView_Player/Grid").gameObject;
            Obj_Iterm =  UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/ScrollView_Player/Item_Player").gameObject; 
            // Saved so ReSetPlayerBank can move the ranking back to its starting scroll position
            // before each new list.
            mViewPos = Obj_Pos.transform.localPosition;
            // The clipOffset is set from the negated world x of the scroll view; ReSetPlayerBank
            // repeats this right after restoring the position so the two stay matched.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);

            // Starting with the win effect and both groups hidden means only the group chosen by
            // Show becomes visible.
            InstanceHide();
        }


        private void InstanceHide()
        {
            GoWinObj.SetActive(false); 
            GoUsZhuang.SetActive(false);
            GoUsXian.SetActive(false);
        }


        #endregion
 

        #region public
        /// <summary>
        /// 重置玩家分数排行，并更新列表
        /// </summary>
        /// <param name="station"></param>
        /// <param name="source"></param>
        public void ReSetPlayerBank(int mplayCount,byte[] station, long[] source)
        {

            //恢复玩家分数排名
            Obj_Pos.transform.localPosition = mViewPos;
            //复原 clipOffset排名的clipOffset
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);

            mMaxPlayerStation = new byte[5];
            ///最近盈利玩家总分
            mMaxPlayerSouce = new long[5];

            mPlayerCount = mplayCount;
            // The caller's arrays are stored by reference, so changing them afterwards changes
            // what a later UpdateRecord call shows.
            mMaxPlayerStation = station;
            mMaxPlayerSouce = source;
            UpdateRecord();
        }

        /// <summary>
        /// Returns the row at nIndex, reactivating it if the pool already has that many rows;
        /// otherwise clones Obj_Iterm, appends it to the end of listLDIterm and returns the new
        /// row.
        /// </summary>
        private UIJSPlayerItem GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }

            GameObject newOBJ = (GameObject)GameObject.Instantiate(Obj_Iterm);
            newOBJ.name = "iterm" + nIndex;

            newOBJ.SetActive(true);
            newOBJ.transform.parent = ItemParent.transform;
            newOBJ.transform.position = Vector3.zero;
            newOBJ.transform.localScale = Vector3.one;
            // The grid is repositioned after every clone so the new row takes its slot before it
            // is filled.
            ItemParent.GetComponent<UIGrid>().Reposition();

            // The row component is added at runtime and Init is called before ReSetInstance first
            // fills it.
            UIJSPlayerItem recordItem = newOBJ.AddComponent<UIJSPlayerItem>();
            recordItem.Init();
            listLDIterm.Add(recordItem);
            return recordItem;
        }

        /// <summary>
        /// 更新玩家分数排名列表
        /// </summary>
        public void UpdateRecord()
        {
            // Hides every pooled row, then fills rows for ranks 0 to mPlayerCount-1; with
            // mPlayerCount 3, indices 0, 1 and 2 are read from both arrays, and a count of 0
            // leaves all rows hidden.
            int indexMaxIndex = mPlayerCount - 1;  
            for (int j = 0; j < listLDIterm.Count; j++)
            {
                listLDIterm[j].gameObject.SetActive(false); 

            }
            for (int i = 0; i <= indexMaxIndex; i++)
            {
                // A station with no known user is only logged, so no row is fetched or filled for
                // that rank.
                SUserBaseInfo userInfo  =  GameManager.Instance.GetUserByStation(mMaxPlayerStation[i]);
                if (userInfo != null)
                {
                    UIJSPlayerItem currentLDItem = GetLDItermObj(i);
                    if (currentLDItem != null)
                    {
                        currentLDItem.ReSetInstance(i,  userInfo.szNickName, mMaxPlayerSouce[i]);
                    } 
                }
                else
                {
                    LogUtility.Log(false, "玩家为空！" + mMaxPlayerStation[i]);
                }
            }

        }

        /// <summary>
        /// myWinLose and zhuangWinLose are signed results where zero counts as a win for the label
        /// choice; the last three arguments go unchanged to ReSetPlayerBank.
        /// </summary>
        public void Show(int prizeIndex,long myWinLose, long zhuangWinLose, int zhuangStation, byte[] playerStation, long[] playerwinSource,int PlayerCount)
        {

            IconCarLogo.spriteName = CarName[prizeIndex];
            LbCarBet.text = "x" + CarBet[prizeIndex].ToString();

            // GoWinObj is only switched on here, never off; InstanceHide and yieldHide are what
            // turn it off.
            if (myWinLose > 0)
            { 
                if (!GoWinObj.activeSelf)
                {
                    GoWinObj.SetActive(true);
                }
            }

            //非自己是庄家
            if (zhuangStation != CommonBase.MyUserInfo.iDeskStation)
            {

                GoUsZhuang.SetActive(false);
                GoUsXian.SetActive(true);

                LbZhuangWinMoney.text = GameBase.ParseValue(zhuangWinLose, false);
                //玩家名字
                SUserBaseInfo zhuang = GameManager.Instance.GetUserByStation(zhuangStation);
                // If no user is found for zhuangStation, the name label keeps its previous text
                // and only a log entry is written.
                if (zhuang != null)
                {
                    LbZhuangName.text = zhuang.szNickName;
                }
                else
                {
                    LogUtility.Log(false, "玩家为空！" + zhuangStation);
                }


                // The sign picks which label is active: for example -500 shows only the lose label
                // with the formatted negative value, while 0 or more shows the win label with a
                // leading plus.
                if (zhuangWinLose >= 0)
                {

                    LbZhuangLoseMoney.gameObject.SetActive(false);
                    LbZhuangWinMoney.gameObject.SetActive(true);
                    LbZhuangWinMoney.text = "+" + GameBase.ParseValue(zhuangWinLose, false);
                  
                }
                else
                {
                    LbZhuangWinMoney.gameObject.SetActive(false);
                    LbZhuangLoseMoney.gameObject.SetActive(true);
                    LbZhuangLoseMoney.text = GameBase.ParseValue(zhuangWinLose, false);
                  
                }



                LbUsXianWinMoney.text = GameBase.ParseValue(myWinLose, false);
                //玩家名字
                LbUsXianName.text = CommonBase.MyUserInfo.szNickName;

                // The local player's box follows the same sign rule, using myWinLose.
                if (myWinLose >= 0)
                {
                    LbUsXianWinMoney.gameObject.SetActive(true);
                    LbUsXianLoseMoney.gameObject.SetActive(false);
                    LbUsXianWinMoney.text = "+" + GameBase.ParseValue(myWinLose, false);
                     
                }
                else
                {
                    LbUsXianWinMoney.gameObject.SetActive(false);
                    LbUsXianLoseMoney.gameObject.SetActive(true);
                    LbUsXianLoseMoney.text = GameBase.ParseValue(myWinLose, false);
                }
            }
                //自己做庄家
            else
            {
                // When the local player sits at zhuangStation only Score_Group1 is shown;
                // zhuangWinLose only seeds the win label, which is then overwritten with myWinLose
                // or hidden.
                GoUsZhuang.SetActive(true);
                GoUsXian.SetActive(false);
                //显示赢分
                LbUsZhuangWinMoney.text = GameBase.ParseValue(zhuangWinLose, false);
                LbUsZhuangName.text = CommonBase.MyUserInfo.szNickName;

                if (myWinLose >= 0)
                {
                    LbUsZhuangLoseMoney.gameObject.SetActive(false);
                    LbUsZhuangWinMoney.gameObject.SetActive(true);
                    LbUsZhuangWinMoney.text = "+" + GameBase.ParseValue(myWinLose, false);
                   
                }
                else
                {
                    LbUsZhuangWinMoney.gameObject.SetActive(false);
                    LbUsZhuangLoseMoney.gameObject.SetActive(true);
                    LbUsZhuangLoseMoney.text = GameBase.ParseValue(myWinLose, false);
                    
                } 

            }

            // The ranking is rebuilt on every Show, which also returns the scroll view to its
            // starting position.
            ReSetPlayerBank(PlayerCount,playerStation, playerwinSource);

            // Playing is skipped when either the component or the Show clip is missing.
            if (Anim)
            {
                AnimationClip showClip = Anim.GetClip("Show");
                if (showClip)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }
        }
        /// <summary>
        /// 通过动画关闭 
        /// </summary>
        public void Hide()
        {
            // Returns at once when already inactive, since Unity cannot start a coroutine on an
            // inactive object.
            if (!gameObject.activeSelf)
            {
                return;
            }
            // Without a Hide clip delayTime stays 0; otherwise deactivation waits the clip's
            // length, e.g. a 0.5 second clip delays it by 0.5 seconds.
            float delayTime = 0;
            if (Anim)
            {
                AnimationClip showClip = Anim.GetClip("Hide");
                if (showClip)
                {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    delayTime = showClip.length;
                }
            }
            // Stopping earlier coroutines means repeated Hide calls leave only one pending
            // deactivation.
            StopAllCoroutines();
            StartCoroutine(yieldHide(delayTime));



        } 
        #endregion


        #region private
        /// <summary>
        /// Turns off the win effect before deactivating the panel, so the next Show starts with it
        /// hidden.
        /// </summary>
        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            UICommonHelp.SetActiveStatus(false, GoWinObj);
            gameObject.SetActive(false);
        }
        #endregion
    }
}
