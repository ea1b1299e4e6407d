/*
 * Shows one card's sprite from its byte value and lets the player raise or lower the card by
 * clicking, reporting each change to GameUIManager. SetCardSprite must run before SetCardUp,
 * because it fills cardNum, the point value handed to AddCardPoint.
 */
using UnityEngine;

namespace _105
{
    /// <summary>
    /// 当前弹出牌
    /// </summary>
    [RequireComponent(typeof(UISprite))]
    public class UICard : MonoBehaviour {
      
        public byte CardData;

        [HideInInspector]
        public bool CardIsUp = false;

        [HideInInspector]
        public bool IsCanHit = false;

        /// <summary>
        /// Resting Y of the card; a raised card sits 18 units above it.
        /// </summary>
        [HideInInspector]
        private float CardStartYPosition = -244;
        private int cardNum = -1;

        void Start () {
        
        }

        /// <summary>
        /// Click handler: ignored unless IsCanHit is set, otherwise plays a button sound and
        /// toggles between raised and resting.
        /// </summary>
        private void OnClick()
        {
            if (!IsCanHit)
            {
                return;
            }
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/sound_btn"));
            if (CardIsUp)
            {
                ResetCardYPosition();
            }
            else
            {
                SetCardUp();
            }
        }

        /// <summary>
        /// 设置卡牌显示状态
        /// </summary>
        public void SetBackCardSprite()
        {
            GetComponent<UISprite>().spriteName = "0_0";
        }

        public void SetCardSprite()
        {
            CardIsUp = false;
            // A zero byte shows the card back and leaves cardNum as it was.
            if (CardData <= 0)
            {
                GetComponent<UISprite>().spriteName = "0_0";
                return;
            }
            
            // The high nibble picks the sprite prefix and the low nibble the point. For example,
            // 0x2C gives typeNum 0x20/0x10+1 = 3 and pointNum 12+1 = 13, so the sprite is "3_13".
            // A low nibble of 0x0D gives 14, which is wrapped to 1.
            int typeNum = CardData & 0xF0;
            int pointNum = CardData & 0x0F;
            typeNum = (typeNum / 0x10) + 1 ; 
            pointNum = pointNum + 1;
            if(pointNum == 14)
            {
                pointNum = 1;
            }
            cardNum = pointNum;
            GetComponent<UISprite>().spriteName = typeNum + "_" + pointNum;
        }

        /// <summary>
        /// 设置弹出的牌显示状态(取消弹起的牌在GameUIManager统一取消)
        /// </summary>
        public void SetCardUp()
        {
            // Raising is refused, with an on-screen message, while GameUIManager reports isCardHit
            // as false.
            if (!GameUIManager.Instance.isCardHit)
            {
                CshapTolLua.ShowLblMsgText("只能计算3张牌！");
                return;
            }
            CardIsUp = true;
            transform.localPosition = new Vector3( transform.localPosition.x, CardStartYPosition + 18, transform.localPosition.z);
            GameUIManager.Instance.AddCardPoint(CardData, cardNum);

        }

        /// <summary>
        /// Lowers the card and asks GameUIManager to remove its point, whether or not the card was
        /// raised.
        /// </summary>
        public void ResetCardYPosition()
        {
            CardIsUp = false;
            transform.localPosition = new Vector3(transform.localPosition.x,CardStartYPosition , transform.localPosition.z );
            GameUIManager.Instance.RemoveCardPoint(CardData);
        }
    }
}
