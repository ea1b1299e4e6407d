// Stand-in for the Unity engine's player loop: one static frame loop that the start program and the tests step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Invocation
        {
            internal readonly string methodName;
            internal float at;
            internal readonly float repeat;

            internal Invocation(string methodName, float at, float repeat)
            {
                this.methodName = methodName;
                this.at = at;
                this.repeat = repeat;
            }
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxPlaceholderDepth = 3;

        public const float FrameTime = 0.02f;

        public static bool QuitRequested { get; internal set; }

        // Runs the given number of frames: Start, FixedUpdate, trigger contacts, Update, Invoke, coroutines, LateUpdate, end of frame, Destroy.
        public static void Step(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                // Every frame here is exactly FrameTime long and runs FixedUpdate once, whereas
                // Unity's frames vary in length and run FixedUpdate zero or more times each.
                Time.Advance(FrameTime);
                foreach (MonoBehaviour mb in Live())
                {
                    if (!mb.started)
                    {
                        mb.started = true;
                        object r = Call(mb, "Start", null);
                        if (r is IEnumerator e)
                        {
                            mb.StartCoroutine(e);
                        }
                    }
                }
                Each("FixedUpdate");
                RunTriggers();
                Each("Update");
                foreach (MonoBehaviour mb in Snapshot())
                {
                    RunInvokes(mb);
                }
                RunCoroutines(false);
                Each("LateUpdate");
                RunCoroutines(true);
                RunDestroyQueue();
                Input.EndFrame();
            }
        }

        // Quits as the player does: OnApplicationQuit on every behaviour, then every object is destroyed.
        public static void Shutdown()
        {
            foreach (MonoBehaviour mb in Snapshot())
            {
                if (mb.awoken)
                {
                    Call(mb, "OnApplicationQuit", null);
                }
            }
            Reset();
        }

        // Destroys every object and sets the clock back, so that a test starts from an empty scene.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            Time.Reset();
            Input.mousePosition = Vector3.zero;
            Input.EndFrame();
            QuitRequested = false;
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed)
                {
                    yield return go;
                }
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        static MonoBehaviour[] Snapshot()
        {
            return behaviours.ToArray();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (MonoBehaviour mb in Snapshot())
            {
                if (!mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    yield return mb;
                }
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started)
                {
                    Call(mb, message, null);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Members))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        static object Call(MonoBehaviour mb, string message, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool CallMessage(MonoBehaviour mb, string message, object value)
        {
            if (FindMethod(mb.GetType(), message) == null)
            {
                return false;
            }
            Call(mb, message, value);
            return true;
        }

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                behaviours.Add(mb);
                if (c.gameObject.activeInHierarchy)
                {
                    Activate(mb);
                }
            }
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable", null);
            }
        }

        static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Call(mb, "OnDisable", null);
            }
            if (stopCoroutines)
            {
                mb.StopAllCoroutines();
            }
        }

        internal static void RefreshActivation(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                {
                    continue;
                }
                if (active)
                {
                    Activate(mb);
                }
                else
                {
                    Deactivate(mb, true);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshActivation(child.gameObject);
            }
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.enabled)
            {
                Activate(mb);
            }
            else
            {
                Deactivate(mb, false);
            }
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.invokes.Count == 0)
            {
                return;
            }
            foreach (Invocation inv in mb.invokes.ToArray())
            {
                if (inv.at > Time.time || !mb.invokes.Contains(inv))
                {
                    continue;
                }
                if (inv.repeat > 0f)
                {
                    inv.at += inv.repeat;
                }
                else
                {
                    mb.invokes.Remove(inv);
                }
                if (!CallMessage(mb, inv.methodName, null))
                {
                    Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.methodName + " couldn't be called.");
                }
            }
        }

        // Contacts: two enabled box colliders of active objects whose boxes (in world space) overlap send both
        // objects OnTriggerEnter, then OnTriggerStay each frame, and OnTriggerExit when they part, when one of
        // them is a trigger (no Exit for a box that is gone or off); OnCollisionEnter/Stay/Exit when neither is.
        static Dictionary<long, BoxCollider[]> touching = new Dictionary<long, BoxCollider[]>();

        static void RunTriggers()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components)
                {
                    // Only box colliders take part, and no Rigidbody is needed. Unity sends
                    // trigger and collision messages only when one of the pair has a Rigidbody,
                    // and it tests every collider shape.
                    if (c is BoxCollider b && b.enabled && !b.destroyed && go.activeInHierarchy)
                    {
                        boxes.Add(b);
                    }
                }
            }
            Vector3[] min = new Vector3[boxes.Count];
            Vector3[] max = new Vector3[boxes.Count];
            for (int i = 0; i < boxes.Count; i++)
            {
                min[i] = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                max[i] = -min[i];
                for (int corner = 0; corner < 8; corner++)
                {
                    Vector3 s = boxes[i].size * 0.5f;
                    // Each box is widened to the axis-aligned bounds of its eight world corners,
                    // so a rotated box overlaps more than Unity's exact test finds. For example, a
                    // unit cube turned 45 degrees about y spans about 1.41 on x and z instead of
                    // 1.
                    Vector3 p = boxes[i].transform.TransformPoint(boxes[i].center + new Vector3((corner & 1) == 0 ? -s.x : s.x, (corner & 2) == 0 ? -s.y : s.y, (corner & 4) == 0 ? -s.z : s.z));
                    min[i] = new Vector3(Mathf.Min(min[i].x, p.x), Mathf.Min(min[i].y, p.y), Mathf.Min(min[i].z, p.z));
                    max[i] = new Vector3(Mathf.Max(max[i].x, p.x), Mathf.Max(max[i].y, p.y), Mathf.Max(max[i].z, p.z));
                }
            }
            Dictionary<long, BoxCollider[]> now = new Dictionary<long, BoxCollider[]>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i];
                    BoxCollider b = boxes[j];
                    // Layers are not checked, whereas Unity skips pairs that its layer collision
                    // matrix turns off.
                    if (a.gameObject == b.gameObject
                        || min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y || min[i].z > max[j].z || min[j].z > max[i].z)
                    {
                        continue;
                    }
                    long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
                    now[key] = new BoxCollider[] { a, b };
                    Contact(a, b, touching.Remove(key) ? "Stay" : "Enter");
                }
            }
            foreach (BoxCollider[] pair in touching.Values)
            {
                if (boxes.Contains(pair[0]) && boxes.Contains(pair[1]))
                {
                    Contact(pair[0], pair[1], "Exit");
                }
            }
            touching = now;
        }

        static void Contact(BoxCollider a, BoxCollider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTrigger" + phase, b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTrigger" + phase, a, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // Each message gets a new Collision that holds only the other collider; Unity's
                // Collision also carries contact points, impulse and relative velocity.
                a.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in Snapshot())
            {
                foreach (Coroutine co in mb.coroutines.ToArray())
                {
                    if (!co.done && co.endOfFrame == endOfFrame && co.Ready())
                    {
                        Advance(co);
                    }
                }
            }
        }

        // Runs a coroutine up to its next yield; nested enumerators run as part of it.
        internal static void Advance(Coroutine co)
        {
            co.Clear();
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.Finish();
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.Finish();
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.Wait(current);
                return;
            }
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, at));
        }

        static void RunDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
            {
                if (entry.Value <= Time.time + 0.0001f)
                {
                    destroyQueue.Remove(entry);
                    if (entry.Key)
                    {
                        DestroyNow(entry.Key);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
                return;
            }
            if (go != null)
            {
                foreach (Component part in go.components.ToArray())
                {
                    DestroyComponent(part);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                Transform p = go.transform.parent;
                if (p != null)
                {
                    p.children.Remove(go.transform);
                }
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (c != null)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.destroyed)
            {
                Deactivate(mb, true);
                mb.invokes.Clear();
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy", null);
                }
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        internal static Transform TransformOf(Object o)
        {
            if (o is GameObject go)
            {
                return go.transform;
            }
            return o is Component c ? c.transform : null;
        }

        internal static Transform MakePlaceholderChild(Transform parent, string name, int depth)
        {
            GameObject go = new GameObject(name);
            go.placeholder = true;
            go.placeholderDepth = depth;
            go.isAsset = parent.gameObject.isAsset && parent.parent == null;
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        // Makes a blank placeholder prefab (an asset outside the scene) for content we don't have.
        public static GameObject MakePlaceholder(string name)
        {
            GameObject go = new GameObject(name);
            go.placeholder = true;
            go.isAsset = true;
            return go;
        }

        static bool IsCoreField(FieldInfo f)
        {
            Type d = f.DeclaringType;
            return d == typeof(Object) || d == typeof(Component) || d == typeof(Behaviour) || d == typeof(MonoBehaviour) || d == typeof(Transform);
        }

        static bool IsInspectorField(FieldInfo f)
        {
            // Any public or SerializeField field counts, whatever its type. Unity does not
            // serialize, for example, a Dictionary field, so its clone keeps the initializer's
            // value, while here the field is set from the original.
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !IsCoreField(f)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static IEnumerable<FieldInfo> InspectorFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if (IsInspectorField(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        // Gives the unset Inspector fields of a component on a placeholder their blank placeholders.
        internal static void FillPlaceholderFields(Component c, int depth)
        {
            // Unity reads an unset reference as null and an unset array or list as empty. Here
            // arrays and lists also come out empty, or with one blank part, and only a single
            // GameObject or concrete component field is given a blank part, while the depth is
            // under MaxPlaceholderDepth.
            foreach (FieldInfo f in InspectorFields(c.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(c);
                if (f.IsDefined(typeof(HideInInspector), true))
                {
                    continue;
                }
                if (t.IsArray && value == null && IsObjectType(t.GetElementType()))
                {
                    // An array of parts gets one blank part, as a prefab's array holds at least the one the code reads.
                    bool part = depth < MaxPlaceholderDepth && IsPartType(t.GetElementType());
                    Array array = Array.CreateInstance(t.GetElementType(), part ? 1 : 0);
                    if (part)
                    {
                        array.SetValue(BlankPart(c, t.GetElementType(), f.Name + "0"), 0);
                    }
                    f.SetValue(c, array);
                }
                else if (value == null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsObjectType(t.GetGenericArguments()[0]))
                {
                    f.SetValue(c, Activator.CreateInstance(t));
                }
                else if (value == null && depth < MaxPlaceholderDepth && IsPartType(t))
                {
                    f.SetValue(c, BlankPart(c, t, f.Name));
                }
            }
        }

        static bool IsPartType(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        }

        // The placeholder child of that name of the component's object (made blank when missing), or the
        // component of type t on it.
        static object BlankPart(Component c, Type t, string name)
        {
            Transform child = c.transform.Find(name);
            return t == typeof(GameObject) ? (object)child.gameObject : child.gameObject.GetComponent(t);
        }

        static bool IsObjectType(Type t)
        {
            return typeof(Object).IsAssignableFrom(t);
        }

        // Instantiate: a deep copy of the object, its children and its components' serialized fields,
        // with references inside the copied hierarchy pointed at the copies.
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                Object copy = original.ShallowCopy();
                return copy;
            }
            GameObject source = go ?? comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(source, map, source.placeholderDepth);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    foreach (FieldInfo f in InspectorFields(from.GetType()))
                    {
                        f.SetValue(pair.Value, CopyValue(f.GetValue(from), map, 0));
                    }
                }
            }
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            RefreshActivation(clone);
            return go != null ? clone : map[comp];
        }

        // A copy is a prefab instance of its own: its placeholder depth counts from its root.
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, int rootDepth)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.m_activeSelf = source.m_activeSelf;
            go.placeholder = source.placeholder;
            go.placeholderDepth = source.placeholderDepth - rootDepth;
            go.hideFlags = source.hideFlags;
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = go;
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).enabled = b.enabled;
                }
                go.components.Add(copy);
                if (copy is MonoBehaviour mb)
                {
                    behaviours.Add(mb);
                }
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.destroyed)
                {
                    GameObject cc = CopyTree(child.gameObject, map, rootDepth);
                    cc.transform.AttachQuietly(t);
                }
            }
            return go;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // Structs are returned whole, so an Object reference inside a serializable struct
            // still points at the original, where Unity's copy points it at the clone when it lies
            // within the copied hierarchy.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            // Lists and serializable classes are copied only to nesting depth 8, and deeper ones
            // are shared with the original. Unity's serialization stops at 10 levels.
            if (value is IList list && value.GetType().IsGenericType && depth < 8)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            if (value.GetType().IsSerializable && !(value is Delegate) && depth < 8)
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                // Every field not marked NonSerialized is copied, private ones included, while
                // Unity copies only the public or SerializeField fields of such a class.
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsNotSerialized)
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                    }
                }
                return copy;
            }
            return value;
        }
    }
}
