/*
 * Fixed screen coordinates in five-entry tables, all indexed the same way: where cards start,
 * where cards fly to, where chips fly to and where chips are spawned. The fields are static
 * readonly, so the array references cannot be reassigned, but their elements can still be written.
 */
namespace _102
{
    public class Config
    {
        /// <summary>
        /// Entry 0 has its own start point and entries 1 to 4 share one.
        /// </summary>
        public static readonly UnityEngine.Vector2[] StartCardPosition = new UnityEngine.Vector2[] { new UnityEngine.Vector2(-236, 0), new UnityEngine.Vector2(-60, 0), new UnityEngine.Vector2(-60, 0), new UnityEngine.Vector2(-60, 0), new UnityEngine.Vector2(-60, 0) };
        public static readonly UnityEngine.Vector2[] FeiCardPosition = new UnityEngine.Vector2[] { new UnityEngine.Vector2(220, -220), new UnityEngine.Vector2(410, -20), new UnityEngine.Vector2(262, 153), new UnityEngine.Vector2(-148, 153), new UnityEngine.Vector2(-285, -10) };
        /// <summary>
        /// The two chip tables are Vector3 with z always 0, while the two card tables are Vector2.
        /// </summary>
        public static readonly  UnityEngine.Vector3[] ChouMaToPos = new UnityEngine.Vector3[] { new UnityEngine.Vector3(-520, -260, 0), new UnityEngine.Vector3(520, 40, 0), new UnityEngine.Vector3(150, 280, 0), new UnityEngine.Vector3(-260, 280, 0), new UnityEngine.Vector3(-520, 40, 0) };
        public static readonly UnityEngine.Vector3[] InstanceChouMaPos = new UnityEngine.Vector3[] { new UnityEngine.Vector3(-400, -400, 0), new UnityEngine.Vector3(650, -30, 0), new UnityEngine.Vector3(200, 400, 0), new UnityEngine.Vector3(-200, 400, 0), new UnityEngine.Vector3(-700, 0, 0) };
    }
}
