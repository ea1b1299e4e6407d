/*
 * Moves a particle system each time it stops, to x in −500..499 and y in −300..249. It is then set
 * inactive and active again.
 */
using UnityEngine;

namespace Game_208
{
    public class PaoPaoRandom : MonoBehaviour
    {
        private ParticleSystem _ps;

        void Start()
        {
            _ps = GetComponent<ParticleSystem>();
        }

        void Update()
        {
            if (!_ps.isPlaying)
            {
                int x = Random.Range(0, 1000) - 500;
                int y = Random.Range(0, 550) - 300;
                transform.localPosition = new Vector3(x, y, transform.localPosition.z);
                gameObject.SetActive(false);
                gameObject.SetActive(true);
            }
        }
    }
}
