/*
 * Whenever its particle system stops, this moves the bubble to a random local x in -500..499 and y
 * in -300..249, then toggles the object off and on.
 */
namespace _205 {
    using UnityEngine;

    public class PaoPaoRandom : MonoBehaviour {
        ParticleSystem _ps;

        void Start() {
            _ps = GetComponent<ParticleSystem>();
        }

        void Update() {
            if (!_ps.isPlaying) {
                int ranX = Random.Range(0, 1000) - 500;
                int ranY = Random.Range(0, 550) - 300;
                transform.localPosition = new Vector3(ranX, ranY, transform.localPosition.z);
                gameObject.SetActive(false);
                gameObject.SetActive(true);
            }
        }
    }
}
