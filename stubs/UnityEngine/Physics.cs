// Stand-in for the Unity engine: plain 2D physics on axis-aligned boxes, no rotation and no simulated joints.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public enum RigidbodyInterpolation2D
    {
        None,
        Interpolate
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool simulated = true;
        /// <summary>
        /// Kept but never read in this stub; Unity uses it to smooth drawn motion between physics
        /// steps.
        /// </summary>
        public RigidbodyInterpolation2D interpolation;
        internal Vector2 force;

        public void AddForce(Vector2 amount, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += amount / mass;
            }
            else
            {
                force += amount;
            }
        }

        public void AddRelativeForce(Vector2 amount, ForceMode2D mode = ForceMode2D.Force)
        {
            // Same as AddForce here; Unity turns the force by the body's rotation first.
            AddForce(amount, mode);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Extents
        {
            get { return Vector2.zero; }
        }

        internal Rigidbody2D body
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        internal bool Overlaps(Vector2 min, Vector2 max)
        {
            Vector2 centre = transform.position;
            return centre.x - Extents.x < max.x && centre.x + Extents.x > min.x && centre.y - Extents.y < max.y && centre.y + Extents.y > min.y;
        }

        // Use to test two boxes, the margin being the depth an overlap must pass
        internal bool Overlaps(Collider2D other, float margin = 0f)
        {
            Vector2 centre = other.transform.position;
            return Overlaps(centre - other.Extents + Vector2.one * margin, centre + other.Extents - Vector2.one * margin);
        }

        // Use to measure the free distance to another box along an axis, in the direction of the sign
        internal float Gap(Collider2D other, int axis, float sign)
        {
            float mine = axis == 0 ? transform.position.x : transform.position.y;
            float theirs = axis == 0 ? other.transform.position.x : other.transform.position.y;
            float reach = axis == 0 ? Extents.x + other.Extents.x : Extents.y + other.Extents.y;
            return Math.Max(0f, (theirs - mine) * sign - reach);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Extents
        {
            get { return new Vector2(size.x * Mathf.Abs(transform.lossyScale.x), size.y * Mathf.Abs(transform.lossyScale.y)) / 2; }
        }
    }

    // A circle counts as its square
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Extents
        {
            get { return Vector2.one * radius * Math.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y)); }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;

        public Transform transform
        {
            get { return collider.transform; }
        }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public float distance;
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class DistanceJoint2D : Behaviour
    {
        public Vector2 connectedAnchor;
    }

    public static class Physics2D
    {
        static bool[,] ignored = new bool[32, 32];
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return ignored[layer1, layer2];
        }

        internal static void Reset()
        {
            ignored = new bool[32, 32];
            Clear();
        }

        internal static void Clear()
        {
            touching.Clear();
            overlapping.Clear();
        }

        // Use to list the enabled colliders on active objects of the level whose layer is in the mask
        internal static List<Collider2D> Colliders(int layerMask = -1)
        {
            return Level.objects.Where(obj => obj.activeInHierarchy && (layerMask & 1 << obj.layer) != 0)
                .SelectMany(obj => obj.components.OfType<Collider2D>())
                .Where(part => part.enabled && (part.body == null || part.body.simulated)).ToList();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            // Tests the square around the circle, so a point just past the radius near a corner
            // still counts; Unity tests the true circle.
            return Colliders(layerMask).Find(part => part.Overlaps(point - Vector2.one * radius, point + Vector2.one * radius));
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            // The angle is ignored here; Unity turns the box by it.
            return Colliders(layerMask).Where(part => part.Overlaps(point - size / 2, point + size / 2)).ToArray();
        }

        // Use to find the nearest collider on a ray, by the slab test on its box
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D nearest = new RaycastHit2D { distance = float.MaxValue };
            Vector2 dir = direction.normalized;
            foreach (Collider2D part in Colliders(layerMask))
            {
                Vector2 centre = part.transform.position;
                float enter = 0f;
                float leave = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    float from = axis == 0 ? origin.x : origin.y;
                    float step = axis == 0 ? dir.x : dir.y;
                    float low = (axis == 0 ? centre.x - part.Extents.x : centre.y - part.Extents.y) - from;
                    float high = (axis == 0 ? centre.x + part.Extents.x : centre.y + part.Extents.y) - from;
                    if (Math.Abs(step) < 1e-6f)
                    {
                        leave = low <= 0 && high >= 0 ? leave : -1;
                        continue;
                    }
                    enter = Math.Max(enter, Math.Min(low / step, high / step));
                    leave = Math.Min(leave, Math.Max(low / step, high / step));
                }
                if (enter <= leave && enter < nearest.distance)
                {
                    nearest = new RaycastHit2D { point = origin + dir * enter, distance = enter, collider = part };
                }
            }
            return nearest;
        }

        static bool Blocks(Collider2D mine, Collider2D other, Rigidbody2D body)
        {
            return !other.isTrigger && other.body != body && !ignored[mine.gameObject.layer, other.gameObject.layer];
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b)
        {
            return a.id < b.id ? (a, b) : (b, a);
        }

        // Use to run one physics step: bodies move, then contact messages and particles
        internal static void Simulate(float dt)
        {
            List<Collider2D> all = Colliders();
            HashSet<(Collider2D, Collider2D)> touched = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in Level.objects.Where(obj => obj.activeInHierarchy).Select(obj => obj.GetComponent<Rigidbody2D>()).Where(body => body != null && body.simulated).ToList())
            {
                // Gravity is fixed at 9.81 downward here; Unity takes it from Physics2D.gravity,
                // which scripts can change.
                body.velocity += (new Vector2(0, -9.81f) * body.gravityScale + body.force / body.mass) * dt;
                body.force = Vector2.zero;
                // Only colliders on the body's own object are tested for blocking; Unity counts
                // colliders on child objects as part of the body.
                List<Collider2D> mine = all.FindAll(part => part.gameObject == body.gameObject && !part.isTrigger);
                for (int axis = 0; axis < 2; axis++)
                {
                    // A move that would make a solid overlap stops at the contact
                    float distance = (axis == 0 ? body.velocity.x : body.velocity.y) * dt;
                    if (distance == 0)
                    {
                        continue;
                    }
                    Vector3 way = axis == 0 ? new Vector3(Math.Sign(distance), 0) : new Vector3(0, Math.Sign(distance));
                    List<(Collider2D, Collider2D)> before = mine.SelectMany(part => all.Where(other => part.Overlaps(other, 0.01f)).Select(other => (part, other))).ToList();
                    body.transform.position += way * Math.Abs(distance);
                    List<(Collider2D, Collider2D)> hits = mine.SelectMany(part => all.Where(other => Blocks(part, other, body) && part.Overlaps(other, 1e-4f)).Select(other => (part, other)))
                        .Except(before).ToList();
                    if (hits.Count > 0)
                    {
                        body.transform.position -= way * Math.Abs(distance);
                        body.transform.position += way * hits.Min(hit => hit.Item1.Gap(hit.Item2, axis, Math.Sign(distance)));
                        // Axes move one after the other, and a blocked move stops at the contact
                        // with that velocity component zeroed, with no bounce or friction; Unity
                        // solves contacts together, using the bodies' materials.
                        body.velocity = axis == 0 ? new Vector2(0, body.velocity.y) : new Vector2(body.velocity.x, 0);
                        hits.ForEach(hit => touched.Add(Pair(hit.Item1, hit.Item2)));
                    }
                }
            }
            // Collision messages come only from blocked moves, and OnCollisionStay2D is never
            // sent; Unity sends it each step for every touching pair.
            Tell(touched, touching, "OnCollisionEnter2D", "OnCollisionExit2D", null);
            touching = touched;

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i];
                    Collider2D b = all[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && (a.body != null || b.body != null)
                        && !ignored[a.gameObject.layer, b.gameObject.layer] && a.Overlaps(b))
                    {
                        now.Add(Pair(a, b));
                    }
                }
            }
            Tell(now, overlapping, "OnTriggerEnter2D", "OnTriggerExit2D", "OnTriggerStay2D");
            overlapping = now;

            List<Collider2D> solids = all.FindAll(part => !part.isTrigger);
            foreach (ParticleSystem system in Level.objects.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<ParticleSystem>()).ToList())
            {
                system.Simulate(dt, solids);
            }
        }

        // Use to send the enter, stay and exit messages to both sides of each pair
        static void Tell(HashSet<(Collider2D, Collider2D)> now, HashSet<(Collider2D, Collider2D)> before, string enter, string exit, string stay)
        {
            foreach (var pair in now.Except(before).Select(pair => (pair, enter)).Concat(before.Except(now).Select(pair => (pair, exit)))
                .Concat(now.Select(pair => (pair, stay))).Where(told => told.Item2 != null).ToList())
            {
                (Collider2D a, Collider2D b) = pair.Item1;
                bool trigger = stay != null;
                Level.Send(new List<GameObject> { a.gameObject }, pair.Item2, false, trigger ? b : new Collision2D { collider = b });
                Level.Send(new List<GameObject> { b.gameObject }, pair.Item2, false, trigger ? a : new Collision2D { collider = a });
            }
        }
    }

    public struct ParticleCollisionEvent
    {
    }

    public class ParticleSystem : Component
    {
        internal List<Particle> live = new List<Particle>();
        internal List<Burst> bursts = new List<Burst>();
        internal Dictionary<GameObject, List<ParticleCollisionEvent>> hits = new Dictionary<GameObject, List<ParticleCollisionEvent>>();
        internal Color startColor = Color.white;
        internal float startLifetime = 5f;
        internal float rateOverTime;
        internal float radius = 1f;
        internal bool collides;
        float owed;

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule { system = this };
        public EmissionModule emission => new EmissionModule { system = this };
        public ShapeModule shape => new ShapeModule { system = this };
        public CollisionModule collision => new CollisionModule { system = this };

        internal override void Copied()
        {
            live = new List<Particle>();
            bursts = new List<Burst>(bursts);
            hits = new Dictionary<GameObject, List<ParticleCollisionEvent>>();
        }

        // Use to start emitting: the bursts at once, then rateOverTime each second
        public void Play()
        {
            isPlaying = true;
            // Every burst fires at once on Play, whatever its time; Unity fires each burst at its
            // own time.
            bursts.ForEach(burst => Emit((int)burst.count));
        }

        public void Stop()
        {
            isPlaying = false;
        }

        void Emit(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Particles never move from where they are emitted and stay in the system's local
                // space; Unity's move at their start speed.
                live.Add(new Particle { position = Random.insideUnitCircle * radius, remainingLifetime = startLifetime, startLifetime = startLifetime });
            }
        }

        public int GetParticles(Particle[] particles)
        {
            int count = Math.Min(particles.Length, live.Count);
            live.CopyTo(0, particles, 0, count);
            return count;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            live = particles.Take(size).ToList();
        }

        public int GetCollisionEvents(GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            collisionEvents.AddRange(hits.GetValueOrDefault(go) ?? new List<ParticleCollisionEvent>());
            return collisionEvents.Count;
        }

        // Use to age, emit and collide the particles for one step
        internal void Simulate(float dt, List<Collider2D> solids)
        {
            hits.Clear();
            if (isPlaying)
            {
                owed += rateOverTime * dt;
                Emit((int)owed);
                owed -= (int)owed;
            }
            List<Particle> kept = new List<Particle>();
            foreach (Particle particle in live)
            {
                Vector2 world = transform.TransformPoint(particle.position);
                Collider2D hit = collides ? solids.Find(part => part.gameObject != gameObject && part.Overlaps(world, world)) : null;
                if (hit != null)
                {
                    hits.TryAdd(hit.gameObject, new List<ParticleCollisionEvent>());
                    hits[hit.gameObject].Add(new ParticleCollisionEvent());
                }
                else if (particle.remainingLifetime > dt)
                {
                    kept.Add(new Particle { position = particle.position, remainingLifetime = particle.remainingLifetime - dt, startLifetime = particle.startLifetime });
                }
            }
            live = kept;
            foreach (GameObject obj in hits.Keys.ToList())
            {
                Level.Send(new List<GameObject> { obj }, "OnParticleCollision", false, gameObject);
            }
        }

        public struct Particle
        {
            public Vector3 position;
            public float remainingLifetime;
            public float startLifetime;
        }

        public struct Burst
        {
            public float time;
            public float count;

            public Burst(float time, float count)
            {
                this.time = time;
                this.count = count;
            }
        }

        // Modules write through to their system, as Unity's do
        public struct MainModule
        {
            internal ParticleSystem system;
            public Color startColor { get => system.startColor; set => system.startColor = value; }
            public float startLifetime { get => system.startLifetime; set => system.startLifetime = value; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public float rateOverTime { get => system.rateOverTime; set => system.rateOverTime = value; }

            public void SetBurst(int index, Burst burst)
            {
                while (system.bursts.Count <= index)
                {
                    system.bursts.Add(new Burst());
                }
                system.bursts[index] = burst;
            }
        }

        public struct ShapeModule
        {
            internal ParticleSystem system;
            public float radius { get => system.radius; set => system.radius = value; }
        }

        public struct CollisionModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.collides; set => system.collides = value; }
        }
    }
}
