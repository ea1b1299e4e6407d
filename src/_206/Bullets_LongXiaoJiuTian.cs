/*
 * Small UI components and data holders. Bullets_LongXiaoJiuTian runs one coroutine per captured
 * fish: it takes the fish out of the game's fish list and flies the bullet to it. It then attaches
 * the fish and kills it with an effect, and carries it back to the start point. ChangeGunShoot
 * switches the player's gun code from the left or right button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace _206
{
    public class UIPressMouse : MonoBehaviour
    {
        void OnPress(bool isPress)
        {
            GameUIManager.Instance.IsPressMouse = isPress;
        }
    }
    public class FishPoint
    {
        public Vector3 MovePoint;
        public float MoveSpeed;
        public float StopTime;
    }
    public class MoneyPoint
    {
        public Vector3 FishPos;
        public Vector3 TargetPos;
        public int FishBeilv;
    }
    public class Bullets_LongXiaoJiuTian : MonoBehaviour
    {

        public void ChatTheFish(Fish fish)
        {
            StartCoroutine(ToChatFish(fish));
        }


        IEnumerator ToChatFish(Fish A)
        {
            Vector3 fromPosition = transform.position;
            float Timesout = 0;
            if (A)
            {
                // If the list did not hold the fish, the fish is destroyed after 3 s as a
                // fallback.
                if (!GameUIManager.Instance.RemoveFishInFishList(A))
                {
                    Destroy(A.gameObject, 3f);
                }
                A.GetComponent<Collider>().enabled = false;
                if (A.Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    // Releases the player's lock first and waits one frame before the chase
                    // starts.
                    GameUIManager.Instance.Send_LockFish(false, A.FishData.dwFishID);
                    yield return null;
                }
                // The loop ends early if the fish object is destroyed during the chase.
                while (A)
                {
                    // Each step raises Timesout by 2 × deltaTime, so the chase takes about half a
                    // second and re-aims at the fish's current position on every step.
                    if (Timesout <= 1)
                    {
                        transform.position = Vector3.Lerp(fromPosition, A.transform.position, Timesout);
                        Timesout += Time.deltaTime * 2;
                        yield return new WaitForSeconds(Time.deltaTime);

                    }
                    else
                    {
                        // Timesout is reset so the return flight starts from 0.
                        Timesout = 0;
                        transform.position = A.transform.position;
                        // Parenting the fish to the bullet carries it along on the way back.
                        A.transform.parent = transform;
                        A.transform.localPosition = new Vector3(0, 0, 0);
                        A.IsCanMove = false;
                        A.FishStopID = 0;
                        // Marking the fish dead turns off its colliders and locking; it is then
                        // drawn just above the bullet.
                        A.IsDead = true;
                        A.SetFishDepth(2150);
                        GetComponent<UISprite>().depth = 2140;
                        GameUIManager.Instance.GetFishAudioPathByFishKind(254);
                        GameObject go = (GameObject)GameObject.Instantiate(GameUIManager.Instance.Partical_LXJT_GetFish_DSY);
                        go.transform.parent = A.transform;
                        go.transform.position = gameObject.transform.position;
                        go.transform.localScale = Vector3.one;
                        Destroy(go, 1);
                        // The bullet holds still for 0.8 s before flying back.
                        yield return new WaitForSeconds(0.8f);
                        Debug.Log("抓到鱼");
                        break;
                    }
                }
                Vector3 tishVecort = transform.position;
                // The return flight lerps from the capture point to the start over about one
                // second and ends exactly on the start point.
                while (A.IsDead)
                {
                    if (Timesout <= 1)
                    {
                        Timesout += Time.deltaTime;
                        transform.position = Vector3.Lerp(tishVecort, fromPosition, Timesout);
                        yield return new WaitForSeconds(Time.deltaTime);
                    }
                    else
                    {
                        Timesout = 1;
                        transform.position = Vector3.Lerp(tishVecort, fromPosition, Timesout);
                        break;
                    }

                }
            }
        }
    }
    //炮台变化
	public class ChangeGunShoot : MonoBehaviour {
		public UIPlayerGroup MyUIPlayerGroup;
		public ButtonStyle button_type;
		public enum ButtonStyle
		{
			leftbutton,
			lightbutton,
		}
		public void OnClick()
		{
			if( MyUIPlayerGroup )
			{
				// Clicks act only for the player's own group while it is in its normal state; the
				// left button passes true, the other false.
				if (!MyUIPlayerGroup.IsNormalFlag)
					return;
				if( MyUIPlayerGroup.IsMyGroup )
				{
					switch( button_type )
					{
					case  ButtonStyle.leftbutton:
						GameUIManager.Instance.ChangGunCode( true );
						break;
					case  ButtonStyle.lightbutton:
						GameUIManager.Instance.ChangGunCode( false );
						break;
					}
				}
			}
		}
	}
}
