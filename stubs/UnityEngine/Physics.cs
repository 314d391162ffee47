// Engine stand-in (Unity 4's UnityEngine): just enough physics for the game's colliders. Colliders
// have axis-aligned bounds from their object; each fixed step rigidbodies move (a body with a solid
// collider rests on the terrain), and overlapping colliders where one side has a rigidbody or is a
// trigger call OnTriggerEnter on both objects once per contact. Raycasts test the same bounds (not
// the collider the ray starts in); the terrain answers from its height grid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        internal Vector3 m_Force, m_Torque;
        // Resting on the terrain with no speed left: no gravity until a force, a speed or a move.
        internal bool m_Sleeping;
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        /// <summary>
        /// detectCollisions is never read in this stub, so a body set to false still takes part in
        /// contacts; in Unity, false turns collision detection off for the body.
        /// </summary>
        public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MovePosition(Vector3 p) { transform.position = p; m_Sleeping = false; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }
        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (mode == ForceMode.Force) m_Force += f;
            else if (mode == ForceMode.Acceleration) m_Force += f * mass;
            else if (mode == ForceMode.Impulse) velocity += f / mass;
            else velocity += f;
        }
        public void AddTorque(Vector3 t) { m_Torque += t; }
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { m_Sleeping = false; }

        /// <summary>False when the body did not move (kinematic or asleep).</summary>
        internal bool Integrate(float dt)
        {
            if (isKinematic) { m_Force = m_Torque = Vector3.zero; return false; }
            if (m_Sleeping && m_Force == Vector3.zero && m_Torque == Vector3.zero && velocity == Vector3.zero && angularVelocity == Vector3.zero) return false;
            m_Sleeping = false;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity += m_Force / mass * dt;
            // Angular acceleration is torque divided by mass here, not by the inertia tensor as in
            // Unity, and AddTorque takes no ForceMode.
            angularVelocity += m_Torque / mass * dt;
            m_Force = m_Torque = Vector3.zero;
            velocity *= 1f / (1f + drag * dt);
            angularVelocity *= 1f / (1f + angularDrag * dt);
            transform.position += velocity * dt;
            if (!freezeRotation && angularVelocity.sqrMagnitude > 1e-10f)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
        /// <summary>World bounds: the local box turned by the object's rotation and scale.</summary>
        public Bounds bounds { get { return WorldBox(LocalCenter(), LocalSize()); } }
        internal virtual Vector3 LocalCenter() { return Vector3.zero; }
        internal virtual Vector3 LocalSize() { return Vector3.one; }
        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Matrix4x4 m = transform.localToWorldMatrix;
            Vector3 c = m.MultiplyPoint3x4(center), h = size * 0.5f, e = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                Vector3 axis = m.MultiplyVector(i == 0 ? new Vector3(h.x, 0, 0) : i == 1 ? new Vector3(0, h.y, 0) : new Vector3(0, 0, h.z));
                e += new Vector3(Mathf.Abs(axis.x), Mathf.Abs(axis.y), Mathf.Abs(axis.z));
            }
            return new Bounds(c, e * 2f);
        }
        internal virtual bool Overlaps(Bounds b) { return bounds.Intersects(b); }
        internal virtual bool Raycast(Ray ray, float max, out float dist)
        {
            Bounds b = bounds;
            return b.IntersectRay(ray, out dist) && dist <= max && !b.Contains(ray.origin);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter() { return center; }
        internal override Vector3 LocalSize() { return size; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter() { return center; }
        /// <summary>
        /// A sphere is tested as its bounding cube in overlaps and raycasts here, unlike Unity,
        /// which uses the exact sphere.
        /// </summary>
        internal override Vector3 LocalSize() { return Vector3.one * radius * 2f; }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
        internal override Vector3 LocalCenter() { return sharedMesh != null ? sharedMesh.bounds.center : Vector3.zero; }
        /// <summary>
        /// A mesh collider acts as its mesh's bounding box here, not as the mesh shape that Unity
        /// tests against.
        /// </summary>
        internal override Vector3 LocalSize() { return sharedMesh != null ? sharedMesh.bounds.size : Vector3.one; }
    }

    /// <summary>Touches whatever reaches down to the terrain's height under it.</summary>
    public class TerrainCollider : Collider
    {
        Terrain Terrain { get { return GetComponent<Terrain>(); } }
        internal override bool Overlaps(Bounds b)
        {
            Terrain t = Terrain;
            if (t == null || t.terrainData == null) return false;
            Vector3 o = t.transform.position, s = t.terrainData.size;
            if (b.max.x < o.x || b.min.x > o.x + s.x || b.max.z < o.z || b.min.z > o.z + s.z) return false;
            return b.min.y <= o.y + t.SampleHeight(b.center);
        }
        internal override bool Raycast(Ray ray, float max, out float dist)
        {
            dist = 0;
            Terrain t = Terrain;
            if (t == null || t.terrainData == null) return false;
            for (float d = 0; d <= Mathf.Min(max, 10000f); d += 0.5f)
            {
                Vector3 p = ray.GetPoint(d);
                if (Overlaps(new Bounds(p, Vector3.zero))) { dist = d; return true; }
            }
            return false;
        }
    }

    /// <summary>Heights on a grid over size.x by size.z, each 0..1 of size.y.</summary>
    public class TerrainData : Object
    {
        public Vector3 size = new Vector3(1000, 600, 1000);
        internal float[,] m_Heights = new float[1, 1];
        public int heightmapResolution { get { return m_Heights.GetLength(0); } }
        /// <summary>
        /// xBase and yBase are ignored here, and the whole grid is replaced by the given array;
        /// Unity writes the array into the existing heightmap at that offset.
        /// </summary>
        public void SetHeights(int xBase, int yBase, float[,] heights) { m_Heights = heights; }
        /// <summary>Height in world units at normalized x, y (0..1), bilinear between samples.</summary>
        public float GetInterpolatedHeight(float x, float y)
        {
            int rows = m_Heights.GetLength(0), cols = m_Heights.GetLength(1);
            float fx = Mathf.Clamp01(x) * (cols - 1), fy = Mathf.Clamp01(y) * (rows - 1);
            int x0 = (int)fx, y0 = (int)fy, x1 = Math.Min(x0 + 1, cols - 1), y1 = Math.Min(y0 + 1, rows - 1);
            float tx = fx - x0, ty = fy - y0;
            float h = Mathf.Lerp(Mathf.Lerp(m_Heights[y0, x0], m_Heights[y0, x1], tx), Mathf.Lerp(m_Heights[y1, x0], m_Heights[y1, x1], tx), ty);
            return h * size.y;
        }
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
        public static Terrain activeTerrain { get { return Object.FindObjectOfType<Terrain>(); } }
        /// <summary>Height of the ground under a world point, above the terrain's own position.</summary>
        public float SampleHeight(Vector3 worldPosition)
        {
            if (terrainData == null) return 0;
            Vector3 local = worldPosition - transform.position;
            return terrainData.GetInterpolatedHeight(local.x / terrainData.size.x, local.z / terrainData.size.z);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public static class Physics
    {
        static readonly List<Collider> s_Colliders = new List<Collider>();
        static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
        static readonly HashSet<Tuple<int, int>> s_Contacts = new HashSet<Tuple<int, int>>();
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = -5;

        internal static void Add(Collider c) { s_Colliders.Add(c); }
        internal static void Add(Rigidbody r) { s_Bodies.Add(r); }
        internal static void Compact() { s_Colliders.RemoveAll(c => c.m_Destroyed); s_Bodies.RemoveAll(r => r.m_Destroyed); }

        static bool Live(Collider c) { return !c.m_Destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        internal static void Step(float dt)
        {
            List<Collider> live = s_Colliders.FindAll(Live);
            foreach (Rigidbody r in s_Bodies.ToArray())
                if (!r.m_Destroyed && r.gameObject.activeInHierarchy)
                    if (r.Integrate(dt)) RestOnTerrain(r, live);
            // Apart from the terrain lifting bodies, solid colliders pass through one another in
            // this stub, while Unity pushes them apart.
            int n = live.Count;
            var boxes = new Bounds[n];
            var roots = new Transform[n];
            var bodies = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                boxes[i] = live[i].bounds;
                roots[i] = live[i].transform.root;
                bodies[i] = live[i].attachedRigidbody;
            }
            var now = new HashSet<Tuple<int, int>>();
            var entered = new List<Tuple<Collider, Collider>>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (roots[i] == roots[j] && bodies[i] == bodies[j]) continue;
                    // A trigger overlapping a collider with no rigidbody on either side still
                    // counts here; Unity reports trigger contacts only when at least one of the
                    // two has a rigidbody.
                    if (!(a.isTrigger || b.isTrigger || bodies[i] != null || bodies[j] != null)) continue;
                    bool hit = a is TerrainCollider ? a.Overlaps(boxes[j]) : b is TerrainCollider ? b.Overlaps(boxes[i]) : boxes[i].Intersects(boxes[j]);
                    if (!hit) continue;
                    var key = Tuple.Create(a.GetInstanceID(), b.GetInstanceID());
                    now.Add(key);
                    if (!s_Contacts.Contains(key)) entered.Add(Tuple.Create(a, b));
                }
            s_Contacts.Clear();
            s_Contacts.UnionWith(now);
            foreach (var p in entered)
            {
                // Each new contact, trigger or solid, sends only OnTriggerEnter here; Unity sends
                // OnCollisionEnter for solid pairs, along with OnTriggerStay and OnTriggerExit,
                // none of which this stub sends.
                if (Live(p.Item1) && Live(p.Item2)) p.Item1.gameObject.SendMessage("OnTriggerEnter", p.Item2, SendMessageOptions.DontRequireReceiver);
                if (Live(p.Item1) && Live(p.Item2)) p.Item2.gameObject.SendMessage("OnTriggerEnter", p.Item1, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>A body's solid collider that reaches below the terrain is lifted onto it and
        /// stops falling; with no speed left it sleeps.</summary>
        static void RestOnTerrain(Rigidbody r, List<Collider> live)
        {
            Collider c = r.GetComponent<Collider>();
            if (c == null || c.isTrigger || !Live(c)) return;
            foreach (Collider t in live)
            {
                if (!(t is TerrainCollider)) continue;
                Bounds b = c.bounds;
                if (!t.Overlaps(b)) continue;
                r.transform.position += Vector3.up * (t.transform.position.y + t.GetComponent<Terrain>().SampleHeight(b.center) - b.min.y);
                if (r.velocity.y < 0) r.velocity = new Vector3(r.velocity.x, 0, r.velocity.z);
                if (r.velocity.sqrMagnitude < 0.01f && r.angularVelocity.sqrMagnitude < 0.01f)
                {
                    r.velocity = r.angularVelocity = Vector3.zero;
                    r.m_Sleeping = true;
                }
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(new Ray(origin, direction), out hit, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
        /// <summary>The nearest live collider on a layer of the mask along the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            float best = distance;
            bool any = false;
            foreach (Collider c in s_Colliders)
            {
                if (!Live(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d;
                if (c.Raycast(ray, best, out d) && d <= best)
                {
                    best = d;
                    any = true;
                    hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                }
            }
            return any;
        }
    }
}
