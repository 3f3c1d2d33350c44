// Stand-in for the Unity engine: colliders, layers and ray casts against collider bounds.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        // A one-metre box around the object; a BoxCollider has its own centre and size.
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.one);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// These bounds ignore the object's rotation and scale, unlike Unity, where rotating or
        /// scaling the box changes its world-space bounds.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), size);
    }

    public struct LayerMask
    {
        // Unity's built-in layers and the game's named ones.
        private static readonly string[] names = new string[32];

        static LayerMask()
        {
            string[] table = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "effect",
                "piece", "piece_nonsolid", "Default_small", "character", "terrain", "static_solid", "vehicle",
                "viewblock", "character_net", "item", "smoke", "hitbox" };
            Array.Copy(table, names, table.Length);
        }

        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        // Tests the ray against the bounds of active, enabled colliders on the masked layers, in creation order.
        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance,
            int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            var ray = new Ray(origin, direction);
            int count = 0;
            foreach (Collider c in Object.Live.OfType<Collider>().ToList())
            {
                if (count >= results.Length) break;
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                if (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) continue;
                if (!c.bounds.IntersectRay(ray, out float d) || d > maxDistance) continue;
                results[count++] = new RaycastHit { collider = c, distance = d, point = origin + ray.direction * d };
            }
            return count;
        }
    }
}
