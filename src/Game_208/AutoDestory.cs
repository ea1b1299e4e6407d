using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 自动销毁脚本
    /// </summary>
    public class AutoDestory : MonoBehaviour
    {
        public float delayTime = 100f;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // The object is destroyed after delayTime seconds of frame time, 100 by default.
            delayTime -= Time.deltaTime;
            if (delayTime <= 0f)
            {
                Destroy(gameObject);
            }
        }
    }
}
