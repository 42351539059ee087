// A plain stand-in for the Unity engine, not the engine: simple 2D box physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum RigidbodyConstraints2D
{
    None,
    FreezePosition
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1f;
    public RigidbodyConstraints2D constraints;
    internal Vector2 force;

    // Applied at the next physics step, to a mass of 1.
    public void AddForce(Vector2 force) => this.force += force;
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);

    // How far a box of that size at that point overlaps this one on each axis; negative where apart.
    internal Vector2 Overlap(Vector2 at, Vector2 otherSize)
    {
        Vector2 center = transform.position;
        return new Vector2((size.x + otherSize.x) / 2 - Math.Abs(center.x - at.x), (size.y + otherSize.y) / 2 - Math.Abs(center.y - at.y));
    }
}

public class Collision2D
{
    public GameObject gameObject { get; }

    internal Collision2D(GameObject other) => gameObject = other;
}

public static class Physics2D
{
    public static Vector2 gravity = new Vector2(0, -9.81f);
    internal static List<(BoxCollider2D a, BoxCollider2D b)> touching = new List<(BoxCollider2D, BoxCollider2D)>();

    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

    /// <summary>
    /// Only box colliders can be found here, unlike Unity, which tests colliders of every shape.
    /// </summary>
    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Engine.Components<BoxCollider2D>().Where(box =>
    {
        var outside = box.Overlap(point, Vector2.zero) * -1;
        return (layerMask & 1 << box.gameObject.layer) != 0 && Math.Pow(Math.Max(outside.x, 0), 2) + Math.Pow(Math.Max(outside.y, 0), 2) <= radius * radius;
    }).ToArray();

    internal static void Step(float dt)
    {
        var boxes = Engine.Components<BoxCollider2D>();
        foreach (var body in Engine.Components<Rigidbody2D>())
        {
            if (body.constraints != RigidbodyConstraints2D.FreezePosition)
            {
                body.velocity += (gravity * body.gravityScale + body.force) * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                PushOut(body, boxes);
            }
            body.force = Vector2.zero;
        }

        var now = boxes.SelectMany((a, i) => boxes.Skip(i + 1).Where(b => Touching(a, b)).Select(b => (a, b))).ToList();
        foreach (var (a, b) in touching.Except(now).Where(pair => !pair.a.isTrigger && !pair.b.isTrigger))
        {
            Message(a, b, "OnCollisionExit2D", false);
        }
        foreach (var (a, b) in now)
        {
            bool trigger = a.isTrigger || b.isTrigger, begun = !touching.Contains((a, b));
            // Triggers get only OnTriggerEnter2D, when the touch begins; Unity also sends
            // OnTriggerStay2D and OnTriggerExit2D.
            if (begun || !trigger)
            {
                Message(a, b, trigger ? "OnTriggerEnter2D" : begun ? "OnCollisionEnter2D" : "OnCollisionStay2D", trigger);
            }
        }
        touching = now;
    }

    // Boxes of two objects, one with a body, that overlap or lie within 0.01, so a body resting on the floor touches it.
    static bool Touching(BoxCollider2D a, BoxCollider2D b)
    {
        var overlap = a.Overlap(b.transform.position, b.size);
        return a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null && overlap.x > -0.01f && overlap.y > -0.01f;
    }

    // A body inside a solid box of an object with no body is pushed out along the axis of least overlap.
    static void PushOut(Rigidbody2D body, List<BoxCollider2D> boxes)
    {
        var box = body.GetComponent<BoxCollider2D>();
        if (box == null || box.isTrigger)
        {
            return;
        }
        // Two bodies are never pushed apart here, so they pass through each other, whereas in
        // Unity colliding bodies push one another away.
        foreach (var other in boxes.Where(o => !o.isTrigger && o.GetComponent<Rigidbody2D>() == null))
        {
            var overlap = other.Overlap(body.transform.position, box.size);
            Vector3 position = body.transform.position, from = other.transform.position;
            if (overlap.x > 0 && overlap.y > 0)
            {
                if (overlap.x < overlap.y)
                {
                    position.x += position.x > from.x ? overlap.x : -overlap.x;
                    body.velocity.x = 0;
                }
                else
                {
                    position.y += position.y > from.y ? overlap.y : -overlap.y;
                    body.velocity.y = 0;
                }
                body.transform.position = position;
            }
        }
    }

    static void Message(Collider2D a, Collider2D b, string name, bool trigger)
    {
        Engine.Send(a.gameObject, name, trigger ? b : new Collision2D(b.gameObject));
        Engine.Send(b.gameObject, name, trigger ? a : new Collision2D(a.gameObject));
    }
}
