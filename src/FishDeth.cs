/*
 * Removes this object from the scene by destroying its own GameObject.
 */
using UnityEngine;

public class FishDeth : MonoBehaviour {

    //删除自己的游戏物体
    public void DestroyOurObject()
    {
        Destroy(gameObject);
    }
}
