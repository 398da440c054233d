// Stand-in for the Unity engine's 2D physics (not on these machines): axis-aligned box colliders,
// trigger and collision messages when two boxes start to overlap, line casts and point tests.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        [System.NonSerialized] internal long physicsId = -1;

        internal abstract Rect Bounds();
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// The box in world units, scaled with the object and not turned.
        /// </summary>
        internal override Rect Bounds()
        {
            Vector3 scale = transform.lossyScale;
            float w = Mathf.Abs(size.x * scale.x);
            float h = Mathf.Abs(size.y * scale.y);
            Vector3 centre = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0);
            return new Rect(centre.x - w / 2, centre.y - h / 2, w, h);
        }
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            LayerMask mask;
            mask.value = value;
            return mask;
        }
    }

    public static class Physics2D
    {
        private static HashSet<long> contacts = new HashSet<long>();
        private static long nextId;

        internal static void Clear()
        {
            contacts.Clear();
        }

        private static List<KeyValuePair<Collider2D, Rect>> Active()
        {
            List<KeyValuePair<Collider2D, Rect>> found = new List<KeyValuePair<Collider2D, Rect>>();
            foreach (Component c in Host.SceneComponents())
            {
                Collider2D collider = c as Collider2D;
                if (collider != null && collider.enabled)
                {
                    found.Add(new KeyValuePair<Collider2D, Rect>(collider, collider.Bounds()));
                }
            }
            return found;
        }

        private static bool Overlap(Rect a, Rect b)
        {
            return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
        }

        private static long Id(Collider2D c)
        {
            if (c.physicsId < 0)
            {
                c.physicsId = nextId++;
            }
            return c.physicsId;
        }

        /// <summary>
        /// Sends OnTriggerEnter2D (when either is a trigger) or OnCollisionEnter2D to both objects of
        /// every pair of colliders that began to overlap since the last step.
        /// </summary>
        internal static void Step()
        {
            // Unlike Unity, these messages need no Rigidbody2D on either object, and only the
            // start of an overlap is reported; Unity also sends Stay and Exit messages, which this
            // stub never sends.
            List<KeyValuePair<Collider2D, Rect>> active = Active();
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider2D, Collider2D>> entered = new List<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < active.Count; i++)
            {
                for (int j = i + 1; j < active.Count; j++)
                {
                    Collider2D a = active[i].Key;
                    Collider2D b = active[j].Key;
                    if (a.gameObject == b.gameObject || !Overlap(active[i].Value, active[j].Value))
                    {
                        continue;
                    }
                    long ia = Id(a);
                    long ib = Id(b);
                    long key = ia < ib ? (ia << 32) | ib : (ib << 32) | ia;
                    now.Add(key);
                    if (!contacts.Contains(key))
                    {
                        entered.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                    }
                }
            }
            contacts = now;
            foreach (KeyValuePair<Collider2D, Collider2D> pair in entered)
            {
                Tell(pair.Key, pair.Value);
                Tell(pair.Value, pair.Key);
            }
        }

        private static void Tell(Collider2D self, Collider2D other)
        {
            if (self.destroyed)
            {
                return;
            }
            if (self.isTrigger || other.isTrigger)
            {
                self.gameObject.SendMessage("OnTriggerEnter2D", other);
            }
            else
            {
                Collision2D collision = new Collision2D();
                collision.collider = other;
                self.gameObject.SendMessage("OnCollisionEnter2D", collision);
            }
        }

        /// <summary>
        /// The nearest collider on the segment whose layer is in the mask; a box holding the start counts
        /// at distance 0.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float best = float.MaxValue;
            Vector2 d = end - start;
            foreach (KeyValuePair<Collider2D, Rect> entry in Active())
            {
                if ((layerMask & (1 << entry.Key.gameObject.layer)) == 0)
                {
                    continue;
                }
                float t = Enter(start, d, entry.Value);
                if (t >= 0 && t < best)
                {
                    best = t;
                    hit.collider = entry.Key;
                    hit.point = start + d * t;
                    hit.distance = ((Vector3)(d * t)).magnitude;
                }
            }
            return hit;
        }

        /// <summary>
        /// Where, from 0 to 1 along start + d, the segment enters the box; -1 if it misses.
        /// </summary>
        private static float Enter(Vector2 start, Vector2 d, Rect box)
        {
            float tMin = 0f;
            float tMax = 1f;
            float[] origin = { start.x, start.y };
            float[] dir = { d.x, d.y };
            float[] min = { box.x, box.y };
            float[] max = { box.x + box.width, box.y + box.height };
            for (int axis = 0; axis < 2; axis++)
            {
                if (dir[axis] == 0f)
                {
                    if (origin[axis] < min[axis] || origin[axis] > max[axis])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (min[axis] - origin[axis]) / dir[axis];
                float t2 = (max[axis] - origin[axis]) / dir[axis];
                tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
                if (tMin > tMax)
                {
                    return -1f;
                }
            }
            return tMin;
        }

        /// <summary>
        /// The first collider whose box holds the point.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            // Unity's OverlapPoint also takes an optional layer mask; this one takes none and
            // tests every enabled collider.
            foreach (KeyValuePair<Collider2D, Rect> entry in Active())
            {
                Rect r = entry.Value;
                if (point.x >= r.x && point.x <= r.x + r.width && point.y >= r.y && point.y <= r.y + r.height)
                {
                    return entry.Key;
                }
            }
            return null;
        }
    }
}
