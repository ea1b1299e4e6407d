/*
 * Animates one pooled gold coin. Init caches the sprite animation and position tween, restarts the
 * sprite and runs GoldJump. GoldJump makes the coin hop and fall back, pauses half a second, then
 * tweens it to the target. The tween's finish callback returns the coin to the gold pool.
 */
using System.Collections;
using UnityEngine;

namespace Game_208
{
    public class MoneyGold : MonoBehaviour
    {
        private UISpriteAnimation SpriteAni;

        private TweenPosition _tp;

        private Vector3 TargetPos;

        private bool IsCanMove;

        public void Init(Vector3 targetPos)
        {
            if (SpriteAni == null)
            {
                SpriteAni = GetComponent<UISpriteAnimation>();
            }

            // The finish callback is hooked only when the tween is first cached, not on every
            // reuse.
            if (!_tp)
            {
                _tp = GetComponent<TweenPosition>();
                _tp.SetOnFinished(MoveEndHandler);
            }

            SpriteAni.ResetToBeginning();
            SpriteAni.enabled = true;
            TargetPos = targetPos;
            StartCoroutine(GoldJump());
        }

        private IEnumerator GoldJump()
        {
            // With a target above the origin (y > 0) the hop is flipped, so the coin first moves
            // down.
            bool isReversal = TargetPos.y > 0;
            float speed = 500;
            float acc = 2222;
            // From 500 at 2222 per second squared the rise lasts about 0.23 s. The fall then
            // speeds up until it reaches 450.
            while (speed > 0)
            {
                transform.localPosition += new Vector3(0, (Time.deltaTime * speed) * (isReversal ? -1 : 1), 0);
                speed -= acc * Time.deltaTime;

                yield return null;
            }

            while (speed < 450)
            {
                transform.localPosition -= new Vector3(0, (Time.deltaTime * speed) * (isReversal ? -1 : 1), 0);
                speed += acc * Time.deltaTime;

                yield return null;
            }

            yield return new WaitForSeconds(0.5f);
            _tp.from = transform.localPosition;
            _tp.to = TargetPos;
            _tp.ResetToBeginning();
            _tp.enabled = true;
        }

        private void MoveEndHandler()
        {
            GamePoolManager.Instance.GoldSpawnPool.Despawn(transform);
        }
    }
}
