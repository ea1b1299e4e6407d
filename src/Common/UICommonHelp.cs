/*
 * Static NGUI helpers that act on GameObjects and widgets: path lookup of children, bulk show,
 * hide and click toggling, button state, sprite and label setting, reparenting, scroll panel
 * reset, delayed destroy and on/off switches read from PlayerPrefs. Both FindChildByName overloads
 * go through FindChild, which does the Transform.Find lookup and the optional warning. The bulk
 * setters take params arrays and skip null entries one by one, so callers can pass widgets that
 * may not exist.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 界面常用操作：按路径找子节点，显示隐藏，按钮、文字和图标的设置
    /// </summary>
    public static class UICommonHelp
    {
        /// <summary>
        /// 按 "a/b/c" 路径找子节点上的组件，找不到子节点时返回 null（isLog 时打一条警告）
        /// </summary>
        public static T FindChildByName<T>(GameObject go, string path, bool isLog = true) where T : Component
        {
            // A missing child yields null here rather than a GetComponent call on a null
            // Transform.
            Transform child = FindChild(go, path, isLog);
            if (child == null)
            {
                return null;
            }
            // Also null when the child exists but has no T component, and in that case no warning
            // is logged.
            return child.GetComponent<T>();
        }

        /// <summary>
        /// 按 "a/b/c" 路径找子节点，找不到时返回 null（打一条警告）
        /// </summary>
        public static Transform FindChildByName(GameObject go, string path)
        {
            return FindChild(go, path, true);
        }

        private static Transform FindChild(GameObject go, string path, bool isLog)
        {
            // Transform.Find treats '/' as a separator, so "a/b" looks for b under a under go; go
            // itself must not be null.
            Transform child = go.transform.Find(path);
            if (child == null && isLog)
            {
                LogUtility.LogWarning(false, "FindChildByName: {0} has no child {1}", go.name, path);
            }
            return child;
        }

        public static void SetActiveStatus(bool status, params GameObject[] gos)
        {
            for (int i = 0; i < gos.Length; i++)
            {
                if (gos[i] != null)
                {
                    gos[i].SetActive(status);
                }
            }
        }

        public static void SetBtnActiveStatus(bool status, params UIButton[] btns)
        {
            for (int i = 0; i < btns.Length; i++)
            {
                if (btns[i] != null)
                {
                    btns[i].gameObject.SetActive(status);
                }
            }
        }

        public static void SetLblActiveStatus(bool status, params UILabel[] lbls)
        {
            for (int i = 0; i < lbls.Length; i++)
            {
                if (lbls[i] != null)
                {
                    lbls[i].gameObject.SetActive(status);
                }
            }
        }

        /// <summary>
        /// 能否点击：打开或关闭物体上的碰撞体
        /// </summary>
        public static void SetClickStatus(bool status, params GameObject[] gos)
        {
            for (int i = 0; i < gos.Length; i++)
            {
                if (gos[i] == null)
                {
                    continue;
                }
                // Only the first Collider that GetComponent finds is toggled; objects without one
                // are left as they are.
                Collider col = gos[i].GetComponent<Collider>();
                if (col != null)
                {
                    col.enabled = status;
                }
            }
        }

        /// <summary>
        /// Normal:启用, Disabled:禁用
        /// </summary>
        public static void SetBtnState(UIButtonColor.State state, params UIButton[] btns)
        {
            for (int i = 0; i < btns.Length; i++)
            {
                if (btns[i] != null)
                {
                    // isEnabled is set first so a Disabled button also stops taking input; any
                    // other state, such as Pressed or Hover, leaves the button enabled.
                    btns[i].isEnabled = state != UIButtonColor.State.Disabled;
                    // The second argument true applies the state's look at once instead of
                    // tweening to it.
                    btns[i].SetState(state, true);
                }
            }
        }

        /// <summary>
        /// 换图标，isPerfect 时按图集里的大小重设尺寸
        /// </summary>
        public static void SetIcon(UISprite sprite, string spriteName, bool isPerfect = true)
        {
            sprite.spriteName = spriteName;
            if (isPerfect)
            {
                // MakePixelPerfect sizes the sprite from the sprite now named, so it has to run
                // after spriteName is set.
                sprite.MakePixelPerfect();
            }
        }

        /// <summary>
        /// 显示文字（隐藏着的标签会先显示出来），color 为 NGUI 颜色码如 "ffec19"，fontSize 大于 0 时设字号
        /// </summary>
        public static void SetText(UILabel lbl, string text, string color = "", int fontSize = 0)
        {
            if (!lbl.gameObject.activeSelf)
            {
                lbl.gameObject.SetActive(true);
            }
            if (fontSize > 0)
            {
                lbl.fontSize = fontSize;
            }
            // Color "ffec19" with text "10" gives "[ffec19]10[-]"; a null or empty color leaves
            // the text without tags.
            lbl.text = string.IsNullOrEmpty(color) ? text : "[" + color + "]" + text + "[-]";
        }

        public static void SetText(UILabel lbl, double value, string color = "", int fontSize = 0)
        {
            // Invariant culture keeps '.' as the decimal separator on any device locale, so 1234.5
            // prints as "1234.5".
            SetText(lbl, value.ToString(System.Globalization.CultureInfo.InvariantCulture), color, fontSize);
        }

        /// <summary>
        /// 挂到 parent 下并显示出来（隐藏的模板克隆后直接用），位置、旋转归零，缩放为 1
        /// </summary>
        public static void SetParent(GameObject parent, GameObject child)
        {
            Transform t = child.transform;
            // Setting Transform.parent keeps the world position, so the local values are reset
            // right after it.
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            child.SetActive(true);
        }

        /// <summary>
        /// 滚动面板回到没有滚动时的位置（NGUI 滚动时位置和 clipOffset 反向移动）
        /// </summary>
        public static void ResetPanelPosition(UIPanel panel)
        {
            Transform t = panel.transform;
            Vector2 offset = panel.clipOffset;
            // Moving the panel by clipOffset and zeroing the offset undoes a scroll: position (0,
            // -120) with clipOffset (0, 120) ends at (0, 0) with offset (0, 0).
            t.localPosition = new Vector3(t.localPosition.x + offset.x, t.localPosition.y + offset.y, t.localPosition.z);
            panel.clipOffset = Vector2.zero;
        }

        public static void DestroyGo(GameObject go, float delay = 0f)
        {
            if (go != null)
            {
                // The check also catches destroyed objects because UnityEngine.Object overloads
                // ==; with delay 0 Destroy still runs at the end of the frame.
                Object.Destroy(go, delay);
            }
        }

        /// <summary>
        /// 开关类的设置：存 0 为开，1 为关（见 ConfigConst.ConstPlayerPrefs），没存过时取 defaultValue
        /// </summary>
        public static bool GetPlayerPrefsBool(string key, bool defaultValue)
        {
            // The default is encoded the same way: defaultValue true becomes 0 and reads back as
            // true when the key is missing; a stored 1 or any other non-zero value reads as false.
            return PlayerPrefs.GetInt(key, defaultValue ? 0 : 1) == 0;
        }
    }
}
