/*
 * Fills and animates the special-prize settlement panel. InstanceUI must run first, because it
 * looks up the score labels, the three icon groups (2, 4 and 5 icons) and the win effect that
 * every other method uses. ShowSprize hides all groups and stores the new prize kind in
 * PrizeSpecial. It then shows the group that kind selects and starts a background track. Next it
 * sets the car and banker/tie/player sprites and starts BlinkDefen, which counts the score up.
 * PrizeSpecial is shared state: ShowGameObject chooses its group from it, so it must be updated
 * before ShowGameObject(true). OnDisable stops both background tracks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace _301
{
    public class UISprizeResult : MonoBehaviour
    {

        private UILabel LbWinScore;             //获取总赢的筹码
        private UILabel LbLoseScore;            //获取输掉的筹码
        private GameObject SPRITE_2;            //普通
        private GameObject SPRITE_4;            //飞机
        private GameObject SPRITE_5;            //炸弹
        private GameObject GoWinEffect;         //赢了特效
        private UISprite[] SprizeIcon2 = new UISprite[2];       //普通的2个图标
        private UISprite[] SprizeIcon4 = new UISprite[4];       //飞机的4个图标
        private UISprite[] SprizeIcon5 = new UISprite[5];        //炸弹的5个图标
        /// <summary>
        /// ShowSprize overwrites this before it starts BlinkDefen, which reads it for the whole
        /// count-up.
        /// </summary>
        private long playerScore = 100000;      // 获取玩家输赢的筹码
        /// <summary>
        /// Cast to PRIZE_SPECIAL_TYPE by ShowGameObject and ShowSprize. ShowSprize replaces it from
        /// each result before the matching group is shown.
        /// </summary>
        int PrizeSpecial = -99;                 // 获取开车类型

        /// <summary>
        /// Must be called before ShowSprize. ShowGameObject skips null groups, but ShowSprize uses
        /// the icon arrays and GoWinEffect directly.
        /// </summary>
        public void InstanceUI()
        {
            //获取界面上的对象
            LbWinScore = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "JS_Ani/LbWinScore");
            LbLoseScore = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "JS_Ani/LbLoseScore");

            SPRITE_2 = Common.UICommonHelp.FindChildByName(gameObject, "JS_Ani/2").gameObject;
            SPRITE_4 = Common.UICommonHelp.FindChildByName(gameObject, "JS_Ani/4").gameObject;
            SPRITE_5 = Common.UICommonHelp.FindChildByName(gameObject, "JS_Ani/5").gameObject;
            GoWinEffect = Common.UICommonHelp.FindChildByName(gameObject, "GoWinEffect").gameObject;

            // One loop over the five-icon count fills all three arrays. The i < 2 and i < 4 guards
            // limit the smaller groups, so i = 3 fills only group 4 and group 5 with Icon3.
            for (int i = 0; i < SprizeIcon5.Length; ++i)
            {
                if (i < 2)
                {
                    SprizeIcon2[i] = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "JS_Ani/2/Icon" + i);
                }
                if (i < 4)
                {
                    SprizeIcon4[i] = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "JS_Ani/4/Icon" + i);
                }
                SprizeIcon5[i] = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "JS_Ani/5/Icon" + i);
            }
        }

        /// <summary>
        /// 土和 普通 返回时打开
        /// </summary>
        public void ShowGameObject(bool state)
        {
            // With state true, only the group for the current kind changes: bomb uses group 5,
            // airplane uses group 4, and any other value uses group 2.
            switch ((PRIZE_SPECIAL_TYPE)PrizeSpecial)
            {
                case PRIZE_SPECIAL_TYPE.ENUM_CAR_BOMB:
                    {
                        if (SPRITE_5 != null)
                        {
                            SPRITE_5.SetActive(state);
                        }
                        break;
                    }
                case PRIZE_SPECIAL_TYPE.ENUM_CAR_AIRPLANE:
                    {
                        if (SPRITE_4 != null)
                        {
                            SPRITE_4.SetActive(state);
                        }
                        break;
                    }
                default:
                    {
                        if (SPRITE_2 != null)
                        {
                            SPRITE_2.SetActive(state);
                        }
                        break;
                    }
            }

            // With state false, all three groups are hidden whatever the kind, so a group left
            // over from an earlier prize of another kind is cleared too.
            if (!state)
            {
                if (SPRITE_2 != null)
                {
                    SPRITE_2.SetActive(state);
                }
                if (SPRITE_4 != null)
                {
                    SPRITE_4.SetActive(state);
                }
                if (SPRITE_5 != null)
                {
                    SPRITE_5.SetActive(state);
                }
            }
        }


        /// <summary>
        ///  开始 炸弹 飞机 时打开
        /// </summary>
        /// <param name="result"></param>
        public void ShowSprize(SprizeResult result)
        {
            // Hides every group before PrizeSpecial is replaced.
            ShowGameObject(false);

            if (result == null)
            {
                Debug.LogError("SprizeResult 显示结算界面");
            }

            PrizeSpecial = result.PrizeSpecial;

            // Each of the 15 entries is converted through ToString and int.TryParse. A failed
            // parse logs its index and leaves that slot 0.
            int[] curMyBet = new int[15];
            for (int i = 0; i < 15; ++i)
            {
                if (!int.TryParse(GameUIManager.Instance.CurMyBet[i].ToString(), out curMyBet[i]))
                {
                    Debug.LogError("Error:查找当前下注表错误：" + i);
                }
            }

            // Shows the group chosen by the new PrizeSpecial.
            ShowGameObject(true);

            // Kinds 0 to 3 play the DSYDSX track; every other value, negatives included, plays the
            // CAIJIN track.
            if (PrizeSpecial >= 0 && PrizeSpecial < 4)                                      // 后几把 打开定时炸弹飞机声
            {
                //开启对应的背景音乐
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("BGM/DSYDSX_BG"));
            }
            else
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("BGM/CAIJIN_BG"));
            }

            // Icon 0 of each group always gets the banker/tie/player sprite, and the later icons
            // get cars in order from type1. Bomb fills four cars, airplane fills three (type1 to
            // type3), and every other kind fills only type1.
            switch ((PRIZE_SPECIAL_TYPE)PrizeSpecial)
            {
                case PRIZE_SPECIAL_TYPE.ENUM_CAR_BOMB:                 //炸弹
                    {
                        SetCarCB(SprizeIcon5[1], result.type1);
                        SetCarCB(SprizeIcon5[2], result.type2);
                        SetCarCB(SprizeIcon5[3], result.type3);
                        SetCarCB(SprizeIcon5[4], result.type4);
                        SetRRP(SprizeIcon5[0], result.rrp);
                        break;
                    }
                case PRIZE_SPECIAL_TYPE.ENUM_CAR_AIRPLANE:              //飞机
                    {
                        SetCarCB(SprizeIcon4[1], result.type1);
                        SetCarCB(SprizeIcon4[2], result.type2);
                        SetCarCB(SprizeIcon4[3], result.type3);
                        SetRRP(SprizeIcon4[0], result.rrp);
                        break;
                    }
                default:                                                //普通
                    {
                        SetCarCB(SprizeIcon2[1], result.type1);
                        SetRRP(SprizeIcon2[0], result.rrp);
                        break;
                    }
            }

            // The win effect needs a strictly positive score. A score of 0 hides it, even though
            // BlinkDefen shows 0 as "+0".
            playerScore = result.PlayerScore;
            if (playerScore > 0)
            {
                GoWinEffect.SetActive(true);
            }
            else
            {
                GoWinEffect.SetActive(false);
            }
            // A coroutine cannot start on an inactive object, so when the panel is hidden the
            // count-up is skipped and the labels keep their earlier text.
            if (gameObject.activeSelf)
                StartCoroutine(BlinkDefen());                   // 增加金币
        }

        /// <summary>
        /// Shows 0 on the label for the result's sign and waits one second. It then lerps from 0 to
        /// playerScore over about one more second, writing each frame. Example: playerScore 5000 at
        /// t = 0.5 shows "+2500".
        /// </summary>
        private IEnumerator BlinkDefen()                          // 增加金币
        {
            // Zero counts as a win, so it shows "+0" and the lose label stays empty.
            bool isWin = playerScore >= 0;

            if (isWin)
            {
                this.LbWinScore.text = "+" + GameBase.ParseValue(0, false);
                this.LbLoseScore.text = string.Empty;
            }
            else
            {
                this.LbWinScore.text = string.Empty;
                this.LbLoseScore.text = GameBase.ParseValue(0, false);
            }

            yield return new WaitForSeconds(1.0f);

            bool isLoop = true;
            float t = 0;
            int value = 0;
            while (isLoop)
            {
                t += Time.deltaTime;
                // Mathf.Lerp clamps t to 0..1, so once t passes 1 the value reaches playerScore,
                // subject to float precision.
                value = (int)Mathf.Lerp(0, playerScore, t);
                if (t > 1.0f)
                {
                    isLoop = false;
                    if (isWin)
                    {
                        this.LbWinScore.text = "+" + GameBase.ParseValue(playerScore, false);
                    }
                    else
                    {
                        this.LbLoseScore.text = GameBase.ParseValue(playerScore, false);
                    }
                }
                if (isWin)
                {
                    this.LbWinScore.text = "+" + GameBase.ParseValue(value, false);
                }
                else
                {
                    this.LbLoseScore.text = GameBase.ParseValue(value, false);
                }
                // Waits one frame per step, so the count-up lasts about one second whatever the
                // frame rate.
                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// The twelve car values map to sprites by brand, and the _1/_2/_3 suffix maps to R/G/Y;
        /// the TREASURE values use the UI_JS_BMW sprites. ENUM_CAR_MAX and unknown values leave the
        /// sprite unchanged, so the previous image stays.
        /// </summary>
        public void SetCarCB(UISprite sprite, CAR_TYPE type)              // 显示汽车的类型图片
        {
            switch (type)
            {
                case CAR_TYPE.ENUM_CAR_VOLKSWAGEN_1:
                    sprite.spriteName = "UI_JS_Volkswagen_R";
                    break;
                case CAR_TYPE.ENUM_CAR_VOLKSWAGEN_2:
                    sprite.spriteName = "UI_JS_Volkswagen_G";
                    break;
                case CAR_TYPE.ENUM_CAR_VOLKSWAGEN_3:
                    sprite.spriteName = "UI_JS_Volkswagen_Y";
                    break;
                case CAR_TYPE.ENUM_CAR_BENZ_1:
                    sprite.spriteName = "UI_JS_Benz_R";
                    break;
                case CAR_TYPE.ENUM_CAR_BENZ_2:
                    sprite.spriteName = "UI_JS_Benz_G";
                    break;
                case CAR_TYPE.ENUM_CAR_BENZ_3:
                    sprite.spriteName = "UI_JS_Benz_Y";
                    break;
                case CAR_TYPE.ENUM_CAR_TREASURE_1:
                    sprite.spriteName = "UI_JS_BMW_R";
                    break;
                case CAR_TYPE.ENUM_CAR_TREASURE_2:
                    sprite.spriteName = "UI_JS_BMW_G";
                    break;
                case CAR_TYPE.ENUM_CAR_TREASURE_3:
                    sprite.spriteName = "UI_JS_BMW_Y";
                    break;
                case CAR_TYPE.ENUM_CAR_AUDI_1:
                    sprite.spriteName = "UI_JS_Audi_R";
                    break;
                case CAR_TYPE.ENUM_CAR_AUDI_2:
                    sprite.spriteName = "UI_JS_Audi_G";
                    break;
                case CAR_TYPE.ENUM_CAR_AUDI_3:
                    sprite.spriteName = "UI_JS_Audi_Y";
                    break;
                case CAR_TYPE.ENUM_CAR_MAX:
                default:
                    break;
            }
        }

        /// <summary>
        /// RRP_MAX and unknown values leave the sprite unchanged, so an old banker/tie/player image
        /// can remain.
        /// </summary>
        public void SetRRP(UISprite sprite, RRP_TYPE type)                    // 显示和，庄，闲的图片
        {
            switch (type)
            {
                case RRP_TYPE.RRP_RANKER:
                    sprite.spriteName = "UI_JS_Z";
                    break;
                case RRP_TYPE.RRP_PEACE:
                    sprite.spriteName = "UI_JS_H";
                    break;
                case RRP_TYPE.RRP_PLAYER:
                    sprite.spriteName = "UI_JS_X";
                    break;
                case RRP_TYPE.RRP_MAX:
                default:
                    break;
            }
        }

        /// <summary>
        /// Both tracks are stopped by short name, since ShowSprize may have started either one.
        /// </summary>
        void OnDisable()
        {
            Debug.Log("关闭音效");
            EventManager.Instance.Excute(AUDIOMANAGER.STOPSOMESOURCE, new EventParams("CAIJIN_BG"));
            EventManager.Instance.Excute(AUDIOMANAGER.STOPSOMESOURCE, new EventParams("DSYDSX_BG"));
        }
    }
}
