/*
 * Loads the red, green and yellow light textures into mTexture by colour index for the cycle to
 * use.
 */
using UnityEngine;

namespace _302
{
    /// <summary>
    /// 灯塔：按颜色下标（红、绿、黄）放着灯光贴图，UICycle 开奖时取用
    /// </summary>
    public class UITower : MonoBehaviour
    {
        [HideInInspector]
        public Texture[] mTexture = new Texture[3];

        void Awake()
        {
            string[] names = { "Light_Red", "Light_Green", "Light_Yellow" };
            for (int i = 0; i < names.Length; i++)
            {
                int index = i;
                LuaFramework.LuaHelper.GetGameResManager().LoadPrefab("Common/Image/Light/" + names[i] + ".u3d", names[i], (assetobj) =>
                {
                    if (assetobj != null && assetobj[0] != null)
                    {
                        // Filled when the load callback runs; a missing asset leaves that slot
                        // null.
                        mTexture[index] = (Texture)assetobj[0];
                    }
                });
            }
        }
    }
}
