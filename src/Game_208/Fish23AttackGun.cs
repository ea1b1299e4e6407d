/*
 * Makes its fish lunge at a player's gun once the fish's mouth comes close. It then lifts the fish
 * above, and drops it back below, on set frames of the attack animation. InitData must run before
 * the first LateUpdate, since the player group is read there.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 23号鱼开始进攻炮台
    /// </summary>
    public class Fish23AttackGun : MonoBehaviour
    {
        Transform _mouthPos;
        Vector3 _gunPos;
        FishAnim _animControl;
        Fish _fishItem;
        UIPlayerGroup _playerGroup;
        bool _isAttacked;
        void Start()
        {
            // Relies on the prefab's child layout: the mouth marker sits under child 2 and the
            // animation on child 0.
            _mouthPos = this.transform.GetChild(2).GetChild(0);
            _animControl = this.transform.GetChild(0).GetComponent<FishAnim>();
            _fishItem = this.GetComponent<Fish>();
        }
        void LateUpdate()
        {
            if (!_isAttacked)
            {
                //判断距离
                Vector3 localPos = GameUIManager.Instance.Parent_Fish.InverseTransformPoint(_mouthPos.position);
                localPos.z = 0;
                if (_playerGroup.gameObject.activeSelf)
                {
                    // Within 300 units of the gun (squared, 90000), measured in Parent_Fish space
                    // with z dropped, the attack starts once and the fish doubles its speed.
                    if ((_gunPos - localPos).sqrMagnitude <= 300 * 300)
                    {
                        _animControl.PlayAnim(0, true);
                        _isAttacked = true;
                        _fishItem.ChangeSpeedRate(2);
                    }
                }
            }
            else
            {
                if (_animControl.IsDeadStatus)
                {
                    // These actions run on every LateUpdate in which the animation is on frame 14
                    // or 16.
                    if (_animControl.CurFrame == 14)
                    {
                        _playerGroup.ShowBossJuEAttackEffect();
                        _fishItem.ChangeSpeedRate(2.2f);
                        _fishItem.DepthUpGun();
                    }
                    else if (_animControl.CurFrame == 16)
                    {
                        _fishItem.DepthDownGun(2600);
                    }
                }
            }
        }
        public void InitData(Vector3 gunPos,UIPlayerGroup playerGroup)
        {
            _gunPos = gunPos;
            _gunPos.z = 0;
            _playerGroup = playerGroup;
        }
    }
}
