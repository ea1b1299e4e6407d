using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// Prints the active objects of the scene as a screen would show them: each object with its
    /// components, the texts of its labels, the sprites of its sprites and its collider when off.
    /// </summary>
    public static class ScenePrinter
    {
        public static string Print()
        {
            StringBuilder sb = new StringBuilder("== scene ==\n");
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.transform.parent == null)
                {
                    Print(go.transform, 0, sb);
                }
            }
            return sb.ToString();
        }

        static void Print(Transform t, int indent, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            List<string> parts = new List<string>();
            foreach (Component c in t.GetComponents<Component>())
            {
                if (c is UILabel label)
                {
                    parts.Add("label \"" + label.text + "\"");
                }
                else if (c is UISprite sprite)
                {
                    parts.Add("sprite " + sprite.spriteName);
                }
                else if (c is Collider collider && !collider.enabled)
                {
                    // a button whose collider is off takes no touch
                    parts.Add(c.GetType().Name + " off");
                }
                else if (!(c is Transform))
                {
                    parts.Add(c.GetType().Name);
                }
            }
            sb.Append(' ', indent * 2).Append(t.name);
            if (parts.Count > 0)
            {
                sb.Append(" [").Append(string.Join(", ", parts)).Append(']');
            }
            sb.Append('\n');
            foreach (Transform child in t)
            {
                Print(child, indent + 1, sb);
            }
        }
    }
}
