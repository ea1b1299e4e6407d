/*
 * Jitters the object's local x and y for two seconds after Shake is called, with an amplitude that
 * falls linearly from 20 to 0, then snaps local position to zero; Update does nothing while
 * shakeTime is not positive.
 */
using UnityEngine;
//相机抖动
public class CameraShake : MonoBehaviour
{
    private bool shakeSwitch = false;//开关
    private float shakeTime = 0;
    private float shakeRate;
    private Vector3 originPosition;
    private Quaternion originRotation;
    private float shake_decay;
    private float shake_intensity;
    private float setShake;
    private float shake;
    void Start()
    {
        setShake = shake;
    }
    void Update()
    {
        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            shake -= shakeRate * Time.deltaTime;
            transform.localPosition = new Vector3(Random.Range(0, shake * 2) - shake, Random.Range(0, shake * 2) - shake, transform.position.z);
            if (shakeTime <= 0)
            {
                transform.localPosition = Vector3.zero;
            }
        }
    }

    ///抖动UIRoot
    public void Shake()
    {
        shakeTime = 2f;
        shake = 20;
        // 20 / 2 gives 10 per second, so shake reaches 0 just as shakeTime does.
        shakeRate = shake / shakeTime;
    }
}
