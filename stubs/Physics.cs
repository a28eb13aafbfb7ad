// Stand-in for Unity: the plain 2D physics the game's scripts rely on (axis-aligned boxes, no
// rotation or friction) and the components it reads. Not Unity's code; written from what src/
// calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal float MinX => transform.position.x - size.x / 2;
        internal float MaxX => transform.position.x + size.x / 2;
        internal float MinY => transform.position.y - size.y / 2;
        internal float MaxY => transform.position.y + size.y / 2;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        const float Touch = 1e-4f;
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Colliders()
        {
            return Engine.Live().SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// The nearest box on a layer of layerMask met by the ray within distance; a ray starting
        /// inside a box hits it at once.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D nearest = new RaycastHit2D();
            float nearestDistance = float.MaxValue;
            float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            foreach (BoxCollider2D box in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                (float enterX, float exitX) = Slab(origin.x, direction.x / length, box.MinX, box.MaxX);
                (float enterY, float exitY) = Slab(origin.y, direction.y / length, box.MinY, box.MaxY);
                float enter = Math.Max(0, Math.Max(enterX, enterY));
                if (enter <= Math.Min(exitX, exitY) && enter <= distance && enter < nearestDistance)
                {
                    nearestDistance = enter;
                    nearest.collider = box;
                }
            }
            return nearest;
        }

        /// <summary>
        /// The distances along the ray between which it is inside [min, max] on one axis.
        /// </summary>
        static (float, float) Slab(float origin, float direction, float min, float max)
        {
            if (direction == 0)
                return origin >= min && origin <= max ? (float.NegativeInfinity, float.PositiveInfinity) : (float.PositiveInfinity, float.NegativeInfinity);
            float t1 = (min - origin) / direction;
            float t2 = (max - origin) / direction;
            return (Math.Min(t1, t2), Math.Max(t1, t2));
        }

        /// <summary>
        /// How much of delta, along x or y, the box moves before it meets the face of a wall.
        /// </summary>
        static float Sweep(BoxCollider2D own, List<BoxCollider2D> walls, float delta, bool alongX)
        {
            foreach (BoxCollider2D wall in walls)
            {
                bool across = alongX
                    ? own.MinY < wall.MaxY - Touch && own.MaxY > wall.MinY + Touch
                    : own.MinX < wall.MaxX - Touch && own.MaxX > wall.MinX + Touch;
                (float min, float max, float low, float high) = alongX ? (own.MinX, own.MaxX, wall.MinX, wall.MaxX) : (own.MinY, own.MaxY, wall.MinY, wall.MaxY);
                if (!across)
                    continue;
                if (delta > 0 && max <= low + Touch && max + delta > low)
                    delta = low - max;
                else if (delta < 0 && min >= high - Touch && min + delta < high)
                    delta = high - min;
            }
            return delta;
        }

        /// <summary>
        /// Gravity and movement for each body, stopping at static boxes, then the contact
        /// messages.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            List<BoxCollider2D> colliders = Colliders();
            List<BoxCollider2D> walls = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (Rigidbody2D body in Engine.Live().SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                body.velocity.y -= 9.81f * body.gravityScale * deltaTime;
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                bool solid = own != null && own.enabled && !own.isTrigger;
                Vector3 position = body.transform.position;
                float dx = body.velocity.x * deltaTime;
                float movedX = solid ? Sweep(own, walls, dx, true) : dx;
                if (movedX != dx)
                    body.velocity.x = 0;
                position.x += movedX;
                body.transform.position = position;
                float dy = body.velocity.y * deltaTime;
                float movedY = solid ? Sweep(own, walls, dy, false) : dy;
                if (movedY != dy)
                    body.velocity.y = 0;
                position.y += movedY;
                body.transform.position = position;
            }

            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i];
                    BoxCollider2D b = colliders[j];
                    if ((a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && a.MinX <= b.MaxX + Touch && b.MinX <= a.MaxX + Touch && a.MinY <= b.MaxY + Touch && b.MinY <= a.MaxY + Touch)
                        now.Add((a, b));
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now.Except(touching).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(b.gameObject));
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Except(now).Where(pair => pair.Item1.isTrigger || pair.Item2.isTrigger).ToList())
            {
                a.gameObject.SendMessage("OnTriggerExit2D", b);
                b.gameObject.SendMessage("OnTriggerExit2D", a);
            }
            touching = now;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public bool flipX;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// The state playing, for the host to show.
        /// </summary>
        public string playing { get; private set; }

        public void Play(string stateName)
        {
            playing = stateName;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
