/*
 * Drives the scene-change transition and the per-scene background objects, each loaded from its
 * own asset bundle into one of four slots. LoadSceneBG is a coroutine that fills a slot with a
 * hidden instance. ChangeSceneStart plays the wave, text and shadow tweens. ChangeSceneEnd calls
 * ShowSceneBg, which shows the chosen slot once it is filled and destroys and unloads every other
 * slot. ChangeSceneBoss shows a tip and, after a delay, re-enables the current background under
 * the Boss state, which ChangeSceneEffectControl reads in OnEnable to choose between its boss and
 * normal effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 换场景的控制类
    /// </summary>
    public class ChangeSceneControl : MonoBehaviour
    {
        #region 字段表
        /// <summary>
        /// 背景的容器
        /// </summary>
        private List<GameObject> _bgList = new List<GameObject>() { null, null, null, null };

        /// <summary>
        /// 背景的资源容器
        /// </summary>
        private List<AssetBundle> _bgAssetBundleList = new List<AssetBundle>() { null, null, null, null };

        /// <summary>
        /// 当前boss背景的索引
        /// </summary>
        private int _bossBgIndex;

        /// <summary>
        /// 文字们的容器
        /// </summary>
        public List<TweenPosition> ImageTextTPList;

        /// <summary>
        /// 背景的父物体
        /// </summary>
        public Transform BG_Group_Trans;

        /// <summary>
        /// 换场效果的父物体
        /// </summary>
        public GameObject changeScene;

        /// <summary>
        /// 波浪的动画
        /// </summary>
        public TweenAlpha waveTA;

        /// <summary>
        /// 文本的动画
        /// </summary>
        public TweenAlpha imageTextTA;

        /// <summary>
        /// 冰王消失地点
        /// </summary>
        public TweenPosition ShadowBWXTP;

        /// <summary>
        /// Shown and played only when ChangeSceneStart receives bgIndex 3.
        /// </summary>
        public TweenPosition ShadowBZYTP;

        /// <summary>
        /// 骄虾阴影
        /// </summary>
        public TweenPosition ShadowJETP;

        /// <summary>
        /// Reset and played together with ShadowJETP when bgIndex is 0.
        /// </summary>
        public TweenPosition ShadowJETP2;
        #endregion



        #region 函数表
        private void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// 展示指定的背景，销毁其他背景
        /// </summary>
        /// <param name="bgIndex"></param>
        public void ShowSceneBg(int bgIndex)
        {
            // An index outside 0 to 3 matches no slot, so every background is destroyed and none
            // is shown.
            int bgCount = _bgList.Count;
            for (int i = 0; i < bgCount; i++)
            {
                if (i == bgIndex)
                    StartCoroutine(ShowOneSceneBg(i));
                else
                    DestroyOneSceneBG(i);
            }
        }
        /// <summary>
        /// Polls once per frame until LoadSceneBG has filled the slot, so a show request issued
        /// before the asynchronous load finishes still takes effect.
        /// </summary>
        IEnumerator ShowOneSceneBg(int bgIndex)
        {
            while (!_bgList[bgIndex]) yield return null;
            _bgList[bgIndex].SetActive(true);
        }

        /// <summary>
        /// 切换场景的boss动画
        /// </summary>
        public void ChangeSceneBoss(int bgIndex)
        {
            // Stored for ChangeGameStateToBoss, which runs later through Invoke and takes no
            // argument.
            _bossBgIndex = bgIndex;

            var trans = Instantiate<Transform>(GamePoolManager.Instance.BossAttackTipPrefab);
            trans.parent = transform;
            trans.localScale = Vector3.one;
            // The sprite name is built from the index, e.g. bgIndex 2 gives "MissionBoss2".
            trans.GetComponent<UISprite>().spriteName = "MissionBoss" + bgIndex;
            Destroy(trans.gameObject, 10);
            // The game sits in the Jiesuan state for the 5 seconds before the boss state is
            // entered.
            GameManager.Instance.CurrentGameState = GameState.GameState_Jiesuan;
            // Invoke looks the method up by its string name, so renaming ChangeGameStateToBoss
            // silently stops this call.
            Invoke("ChangeGameStateToBoss", 5);
        }
        void ChangeGameStateToBoss()
        {
            // The state must be set before the toggle below, because the OnEnable handlers it
            // triggers read CurrentGameState.
            GameManager.Instance.CurrentGameState = GameState.GameState_Boss;
            // Turning the background off and on fires OnDisable and OnEnable on its active
            // components, which restarts them with the Boss state now set.
            _bgList[_bossBgIndex].SetActive(false);
            _bgList[_bossBgIndex].SetActive(true);
        }

        /// <summary>
        /// 开始换场动画
        /// </summary>
        /// <param name="bgIndex"></param>
        public void ChangeSceneStart(int bgIndex)
        {
            changeScene.SetActive(true);
            waveTA.PlayForward();
            // In the fish-competition transition the text tweens and all shadows stay hidden;
            // otherwise the text plays and one shadow is chosen by bgIndex.
            if (GameUIManager.Instance.ChangeSceneOverState != GameState.GameState_FishCompetition)
            {
                imageTextTA.gameObject.SetActive(true);
                imageTextTA.PlayForward();
                int childCount = ImageTextTPList.Count;
                for (int i = 0; i < childCount; i++)
                {
                    ImageTextTPList[i].ResetToBeginning();
                    ImageTextTPList[i].PlayForward();
                }

                // All shadows are hidden first so only the one matching bgIndex is left visible;
                // for bgIndex 2 none is shown.
                ShadowBWXTP.gameObject.SetActive(false);
                ShadowBZYTP.gameObject.SetActive(false);
                // ShadowJETP is hidden and shown through its parent object, not its own
                // GameObject.
                ShadowJETP.transform.parent.gameObject.SetActive(false);
                switch (bgIndex)
                {
                    case 0:
                        ShadowJETP.transform.parent.gameObject.SetActive(true);
                        ShadowJETP.ResetToBeginning();
                        ShadowJETP.PlayForward();
                        ShadowJETP2.ResetToBeginning();
                        ShadowJETP2.PlayForward();
                        break;
                    case 1:
                        ShadowBWXTP.gameObject.SetActive(true);
                        ShadowBWXTP.ResetToBeginning();
                        ShadowBWXTP.PlayForward();
                        break;
                    case 3:
                        ShadowBZYTP.gameObject.SetActive(true);
                        ShadowBZYTP.ResetToBeginning();
                        ShadowBZYTP.PlayForward();
                        break;
                }
            }
            else
            {
                // The text object is deactivated rather than tweened, which is why ChangeSceneEnd
                // skips its reverse tween in this mode.
                imageTextTA.gameObject.SetActive(false);

                ShadowBWXTP.gameObject.SetActive(false);
                ShadowBZYTP.gameObject.SetActive(false);
                ShadowJETP.transform.parent.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 结束换场动画
        /// </summary>
        /// <param name="bgIndex"></param>
        public void ChangeSceneEnd(int bgIndex)
        {
            // Shows the new background and frees the other three slots, including their bundles,
            // while the wave tween reverses.
            ShowSceneBg(bgIndex);
            waveTA.PlayReverse();

            if (GameUIManager.Instance.ChangeSceneOverState != GameState.GameState_FishCompetition)
                imageTextTA.PlayReverse();

            // The transition root stays active for 10 seconds so the reverse tweens can finish
            // before it is hidden.
            Invoke("ChangeSceneActiveFalse", 10);
        }
        void ChangeSceneActiveFalse()
        {
            changeScene.SetActive(false);
        }

        /// <summary>
        /// 加载场景的背景
        /// </summary>
        /// <param name="bgIndex"></param>
        /// <returns></returns>
        public IEnumerator LoadSceneBG(int bgIndex)
        {
            // An already loaded slot is just hidden and reused, so no second bundle is loaded for
            // it.
            if (_bgList[bgIndex])
            {
                _bgList[bgIndex].SetActive(false);
                yield break;
            }
            // Reads the bundle bytes for the index, e.g. "/Prefab/Game/SceneBG1.u3d" for bgIndex
            // 1, and loads them asynchronously.
            AssetBundleCreateRequest assetRequest = AssetBundle.LoadFromMemoryAsync(CommonManager.ReadResourceNoEncrypt(208u, false, "/Prefab/Game/SceneBG" + bgIndex + ".u3d", null));
            yield return assetRequest;
            AssetBundle assetBundle = assetRequest.assetBundle;
            // The asset inside the bundle is expected to share the file's base name, "SceneBG"
            // plus the index.
            GameObject mygo = Instantiate(assetBundle.LoadAsset("SceneBG" + bgIndex)) as GameObject;
            mygo.transform.parent = BG_Group_Trans;
            // Background 1 is placed at x = -640 and every other background at x = 0; all sit at z
            // = 500 under BG_Group_Trans.
            mygo.transform.localPosition = new Vector3(bgIndex == 1 ? -640 : 0, 0, 500);
            mygo.transform.localScale = Vector3.one;
            // Kept inactive until ShowSceneBg or ChangeGameStateToBoss activates it.
            mygo.SetActive(false);

            // The slot is filled only after the object is set up, and ShowOneSceneBg waits on
            // exactly this assignment.
            _bgList[bgIndex] = mygo;
            _bgAssetBundleList[bgIndex] = assetBundle;
        }

        /// <summary>
        /// 销毁指定索引的背景
        /// </summary>
        /// <param name="bgIndex"></param>
        void DestroyOneSceneBG(int bgIndex)
        {
            if (_bgList[bgIndex])
            {
                // The slot is cleared so a later LoadSceneBG reloads it instead of reusing a
                // destroyed object.
                Destroy(_bgList[bgIndex]);
                _bgList[bgIndex] = null;
            }
            if (_bgAssetBundleList[bgIndex])
            {
                // Unload(true) also destroys objects loaded from the bundle, so it runs after the
                // instance has been released.
                _bgAssetBundleList[bgIndex].Unload(true);
                _bgAssetBundleList[bgIndex] = null;
            }
        }

        /// <summary>
        /// Frees every slot and bundle when this component is destroyed, so no loaded bundle
        /// outlives it.
        /// </summary>
        void OnDestroy()
        {
            int bgCount = _bgList.Count;
            for (int i = 0; i < bgCount; i++)
            {
                DestroyOneSceneBG(i);
            }
        }
        #endregion
    }

    /// <summary>
    /// Plays a scene-change effect that differs by index and by whether the game is in the Boss
    /// state at the moment the object is enabled; OnDisable resets it so the next enable starts
    /// again from the beginning.
    /// </summary>
    public class ChangeSceneEffectControl : MonoBehaviour
    {
        /// <summary>
        /// 索引
        /// </summary>
        public int index;

        private TweenScale _scene0TSNormal;
        private TweenScale[] _scene0TSArray;

        private TweenScale _scene1TSNormal;
        private TextureMove _scene1TM;

        private TweenScale _scene2TSNormal;

        private TweenScale _scene3TSNormal;
        private TweenColor _scene3TC;
        private Animator _scene3Anim;

        void OnEnable()
        {
            switch (index)
            {
                case 0:
                    // Components are looked up lazily on the first enable and cached for later
                    // enables.
                    if (!_scene0TSNormal)
                        _scene0TSNormal = GetComponent<TweenScale>();
                    if (_scene0TSArray == null)
                    {
                        // The first child must carry at least three TweenScale components, because
                        // entries 0, 1 and 2 are used.
                        _scene0TSArray = transform.GetChild(0).GetComponents<TweenScale>();
                        // Registered only once, with the array lookup, so re-enabling does not add
                        // duplicate finish handlers.
                        _scene0TSArray[2].SetOnFinished(Scene0BossHandler);
                    }

                    if (GameManager.Instance.CurrentGameState == GameState.GameState_Boss)
                    {
                        // Boss path: the third tween plays first, and Scene0BossHandler starts the
                        // second one when it finishes.
                        _scene0TSArray[2].enabled = true;
                    }
                    else
                    {
                        _scene0TSArray[0].enabled = true;//放大
                        _scene0TSNormal.enabled = true;//缩小并关闭效果
                    }
                    break;
                case 1:
                    if (!_scene1TSNormal)
                        _scene1TSNormal = GetComponent<TweenScale>();
                    if (!_scene1TM)
                        _scene1TM = GetComponent<TextureMove>();

                    if (GameManager.Instance.CurrentGameState == GameState.GameState_Boss)
                    {
                        _scene1TM.enabled = true;
                    }
                    else
                    {
                        _scene1TSNormal.enabled = true;
                    }
                    break;
                case 2:
                    if (!_scene2TSNormal)
                        _scene2TSNormal = GetComponent<TweenScale>();

                    if (GameManager.Instance.CurrentGameState == GameState.GameState_Boss)
                    {
                    }
                    else
                    {
                        _scene2TSNormal.enabled = true;
                    }
                    break;
                case 3:
                    if (!_scene3TSNormal)
                        _scene3TSNormal = GetComponent<TweenScale>();
                    if (!_scene3TC)
                        _scene3TC = GetComponent<TweenColor>();
                    if (!_scene3Anim)
                        _scene3Anim = GetComponent<Animator>();

                    if (GameManager.Instance.CurrentGameState == GameState.GameState_Boss)
                    {
                        // Boss path for index 3 fires the Animator's Open trigger and runs the
                        // colour tween; OnDisable fires Close.
                        _scene3Anim.SetTrigger("Open");
                        _scene3TC.enabled = true;
                    }
                    else
                    {
                        _scene3TSNormal.enabled = true;
                    }
                    break;
            }
        }

        void Scene0BossHandler()
        {
            // Chains the second child tween after the third, completing the index 0 boss sequence.
            _scene0TSArray[1].enabled = true;
        }

        void OnDisable()
        {
            // OnDisable relies on the components cached by OnEnable, which Unity always runs
            // before it on the same object.
            switch (index)
            {
                case 0:
                    // Scales are reset by hand because the tweens leave the transforms at their
                    // last tweened size.
                    transform.localScale = Vector3.one;
                    transform.GetChild(0).localScale = Vector3.one;
                    _scene0TSNormal.ResetToBeginning();
                    _scene0TSNormal.enabled = false;

                    _scene0TSArray[0].ResetToBeginning();
                    _scene0TSArray[0].enabled = false;
                    _scene0TSArray[1].ResetToBeginning();
                    _scene0TSArray[1].enabled = false;
                    _scene0TSArray[2].ResetToBeginning();
                    _scene0TSArray[2].enabled = false;
                    break;
                case 1:
                    transform.localScale = Vector3.one;
                    _scene1TSNormal.ResetToBeginning();
                    _scene1TSNormal.enabled = false;
                    // The texture movement is reset as well as disabled, so the next boss enable
                    // starts from its initial offset.
                    _scene1TM.Reset();
                    _scene1TM.enabled = false;
                    break;
                case 2:
                    transform.localScale = Vector3.one;
                    _scene2TSNormal.ResetToBeginning();
                    _scene2TSNormal.enabled = false;
                    break;
                case 3:
                    // Unlike the other indices, the transform scale is not reset here.
                    _scene3TSNormal.ResetToBeginning();
                    _scene3TSNormal.enabled = false;
                    _scene3TC.ResetToBeginning();
                    _scene3TC.enabled = false;
                    _scene3Anim.SetTrigger("Close");
                    break;
            }
        }
    }
}
