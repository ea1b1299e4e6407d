/*
 * Keeps a target sprite and this object's box collider lined up with a fish animation, one frame
 * at a time. Start caches the FishAnim on the first child and the sprite under the second child.
 * LateUpdate reads the animation's current frame and takes that frame's offset from a fixed table,
 * so the placement follows the frame FishAnim.Update chose earlier in the same frame. Other code
 * can hide the target or read its world position.
 */
using UnityEngine;
namespace Game_208
{
    public class Fish24TargetControl : MonoBehaviour
    {
    
        private FishAnim _fishAnim;
        private Transform _targetTrans;
        private BoxCollider _boxCollider;
        private UIWidget _fishWidget;
        private UISprite _targetSprite;
    
        /// <summary>
        /// One local offset per animation frame, indexed by FishAnim.CurFrame. A frame number past
        /// the last entry leaves the target and collider where they were.
        /// </summary>
        private Vector3[] _posArray = new Vector3[]
        {
            new Vector3(-90,24),
            new Vector3(-97,17),
            new Vector3(-101,12),
            new Vector3(-102,8),
            new Vector3(-100,5),
            new Vector3(-96,5),
            new Vector3(-88,5),
            new Vector3(-79,8),
            new Vector3(-64,13),
            new Vector3(-46,20),
            new Vector3(-26,28),
            new Vector3(-10,33),
            new Vector3(1,36),
            new Vector3(7,39),
            new Vector3(13,42),
            new Vector3(25,48),
            new Vector3(38,54),
            new Vector3(54,60),
            new Vector3(73,65),
            new Vector3(93,68),
            new Vector3(113,68),
            new Vector3(131,66),
            new Vector3(147,61),
            new Vector3(160,56),
            new Vector3(170,52),
            new Vector3(175,48),
            new Vector3(176,47),
            new Vector3(168,47),
            new Vector3(159,50),
            new Vector3(147,53),
            new Vector3(133,55),
            new Vector3(121,55),
            new Vector3(111,55),
            new Vector3(102,55),
            new Vector3(94,55),
            new Vector3(86,55),
            new Vector3(80,55),
            new Vector3(76,56),
            new Vector3(74,57),
            new Vector3(68,80),
            new Vector3(57,63),
            new Vector3(41,65),
            new Vector3(24,66),
            new Vector3(3,65),
            new Vector3(-17,61),
            new Vector3(-38,55),
            new Vector3(-56,46),
            new Vector3(-70,39),
            new Vector3(-81,31),
            new Vector3(-88,25),
        };
    
        void Start()
        {
            _boxCollider = GetComponent<BoxCollider>();
            _fishAnim = transform.GetChild(0).GetComponent<FishAnim>();
            _targetTrans = transform.GetChild(1).GetChild(0);
            _fishWidget = _fishAnim.GetComponent<UIWidget>();
            _targetSprite = _targetTrans.GetComponent<UISprite>();
            // One depth above the fish widget draws the target over the fish.
            _targetSprite.depth = _fishWidget.depth + 1;
        }
    
        void Update()
        {
            
        }
    
        /// <summary>
        /// LateUpdate runs after every Update, so the frame number has already been advanced for
        /// this frame.
        /// </summary>
        void LateUpdate()
        {
            if(_fishAnim.CurFrame < _posArray.Length)
            {
                Vector3 pos = _posArray[_fishAnim.CurFrame];
                _targetTrans.localPosition = pos;
                // The table's x goes into the collider's z and its y into the collider's y. For
                // example, entry (-90,24) gives the center (0,24,-90).
                _boxCollider.center = new Vector3(0, pos.y, pos.x);
            }
        }
    
        /// <summary>
        /// Only the target object is deactivated. The collider keeps following the table.
        /// </summary>
        public void HideTarget()
        {
            _targetTrans.gameObject.SetActive(false);
        }
    
        /// <summary>
        /// World-space position, not the table's local offset.
        /// </summary>
        public Vector3 GetTargetPos()
        {
            return _targetTrans.position;
        }
    }
}
