/*
 * Plays the lucky-seat prize sequence. StartHandler stores the prize data, plays a particle effect
 * at the origin and, one second later, StartSelectShow spawns an icon under the game UI. A
 * coroutine then hops the icon across the four player groups every 0.2 seconds until, on the third
 * pass, it lands on the prize chair. The icon's TweenScale then runs, and its finish callback
 * removes the icon, shows the reward on that group and destroys this controller's object.
 * StartHandler must come first, because every later step reads the stored data.
 */
namespace _205 {
    using UnityEngine;
    using System.Collections;

    /// <summary>
    /// 幸运椅子控制
    /// </summary>
    public class LuckChairControl : MonoBehaviour {
        /// <summary>
        /// 收到的幸运椅子数据
        /// </summary>
        private CMD_GM_S_LuckySeat_Prize _lcData;

        /// <summary>
        /// 图标的Tween
        /// </summary>
        private TweenScale _iconTS;

        /// <summary>
        /// 四个玩家组
        /// </summary>
        private UIPlayerGroup[] _playerGroupArray;

        /// <summary>
        /// 当前让图标显示在第几玩家组
        /// </summary>
        private int _curShowChair;

        /// <summary>
        /// 当前正在进行第几轮
        /// </summary>
        private int _curCircle;

        void Start() {
        }

        void Update() {

        }

        /// <summary>
        /// 开始幸运椅子操作
        /// </summary>
        public void StartHandler(CMD_GM_S_LuckySeat_Prize lcData) {
            this._lcData = lcData;

            FishManager.Instance.playtexiao(Vector3.zero, "Particle_XYZW");
            // Invoke finds the method by its name string, so StartSelectShow must keep exactly
            // this name for the delay to work.
            base.Invoke("StartSelectShow", 1f);
        }

        /// <summary>
        /// 开始幸运椅子展示
        /// </summary>
        void StartSelectShow() {
            Transform iconTrans = GameObject.Instantiate(GamePoolManager.Instance.LuckChairIconPrefab);
            iconTrans.parent = GameUIManager.Instance.Parent_GameUI;
            iconTrans.localScale = Vector3.one;
            _iconTS = iconTrans.GetComponent<TweenScale>();

            _playerGroupArray = GameUIManager.Instance.PlayerGroups;
            // Seat and round counters restart here, so the icon always begins at seat 0 of round
            // one.
            _curShowChair = 0;
            _curCircle = 1;

            StartCoroutine(ChangeIconPos(iconTrans));
        }

        /// <summary>
        /// 循环变化图标位置
        /// </summary>
        /// <returns></returns>
        IEnumerator ChangeIconPos(Transform iconTrans) {
            while (true) {
                //循环转换位置
                int groupIndex = GameManager.Instance.GetFishPlayerDirection(_curShowChair);
                iconTrans.localPosition = GameUIManager.Instance.Parent_GameUI.InverseTransformPoint(_playerGroupArray[groupIndex].LuckChairPos.position);

                //检测是否已经循环的差不多
                if (_curCircle == 3 && _curShowChair == _lcData.btChairID) {
                    // Enabling the tween starts the scale animation, and ScaleEndHandler runs when
                    // it finishes.
                    _iconTS.enabled = true;
                    _iconTS.SetOnFinished(ScaleEndHandler);
                    break;
                }

                _curShowChair++;
                if (_curShowChair >= 4) {
                    _curShowChair = 0;
                    _curCircle++;
                }

                yield return new WaitForSeconds(0.2f);
            }
        }

        void ScaleEndHandler() {
            GameObject.Destroy(_iconTS.gameObject);

            //播放动画
            int showGroupIndex = GameManager.Instance.GetFishPlayerDirection(_lcData.btChairID);
            // The money effect is shown only on an active group, but the burst particle still
            // plays, using the up or down variant chosen by IsUpPlayer.
            if (_playerGroupArray[showGroupIndex].gameObject.activeInHierarchy) {
                _playerGroupArray[showGroupIndex].ShowMoneyRewardEffect(_lcData.nAwardScore);
            }

            FishManager.Instance.playtexiao(_playerGroupArray[showGroupIndex].BaoJi_Object.transform.position,
                _playerGroupArray[showGroupIndex].IsUpPlayer ? "Particle_BoomUp_XYZW" : "Particle_BoomDown_XYZW");

            GameObject.Destroy(this.gameObject);
        }
    }
}
