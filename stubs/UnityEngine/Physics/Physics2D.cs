// Stand-in for the Unity engine's 2D physics (the fixed step, contact messages, circle query) and LayerMask: plain boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
	}

	public static class Physics2D
	{
		static readonly Vector2 gravity = new Vector2(0f, -9.81f);
		const float Eps = 1e-4f;   // overlaps below this are touching, not overlapping
		const float Skin = 0.01f;  // solid boxes this close still count as in contact
		static Dictionary<Pair, bool> contacts = new Dictionary<Pair, bool>(); // pair -> is a trigger pair

		internal struct Box
		{
			public float x, y, hx, hy;
			public Box(float x, float y, float hx, float hy) { this.x = x; this.y = y; this.hx = hx; this.hy = hy; }
			/// <summary>Overlap along each axis (negative: the gap).</summary>
			public Vector2 Overlap(Box o)
			{
				return new Vector2(hx + o.hx - Math.Abs(x - o.x), hy + o.hy - Math.Abs(y - o.y));
			}
		}

		/// <summary>An unordered pair of colliders, by reference.</summary>
		struct Pair : IEquatable<Pair>
		{
			public readonly Collider2D a, b;
			public Pair(Collider2D a, Collider2D b) { this.a = a; this.b = b; }
			public bool Equals(Pair o)
			{
				return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
			}
			public override int GetHashCode()
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
			}
		}

		static List<Collider2D> Live()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
				if (c != null && c.enabled && c.gameObject.activeInHierarchy)
					list.Add(c);
			return list;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (Collider2D c in Live())
			{
				Box b = c.Box();
				float dx = Math.Max(Math.Abs(point.x - b.x) - b.hx, 0f), dy = Math.Max(Math.Abs(point.y - b.y) - b.hy, 0f);
				if (dx * dx + dy * dy <= radius * radius)
					hits.Add(c);
			}
			return hits.ToArray();
		}

		/// <summary>A live collider with its body and world box, kept for one step.</summary>
		class Entry
		{
			public Collider2D c;
			public Rigidbody2D body;
			public Box box;
		}

		/// <summary>One fixed step: move the bodies, stop them at solid colliders, then send the contact messages.</summary>
		internal static void Simulate(float dt)
		{
			List<Entry> all = new List<Entry>();
			foreach (Collider2D c in Live())
				all.Add(new Entry { c = c, body = c.Body, box = c.Box() });
			// A body is stopped by solid colliders that no body carries (ground, walls); two bodies touching only
			// exchange messages.
			List<Entry> solids = all.FindAll(e => !e.c.isTrigger && ReferenceEquals(e.body, null));
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
				if (rb != null)
					Step(rb, dt, all.FindAll(e => ReferenceEquals(e.body, rb) && !e.c.isTrigger), solids);
			Contacts(all);
		}

		static void Step(Rigidbody2D rb, float dt, List<Entry> mine, List<Entry> solids)
		{
			rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
			rb.force = Vector2.zero;
			bool fy = (rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0;
			if (fy) rb.velocity.y = 0f;
			// Only the solids within this step's reach are looked at.
			float rx = Math.Abs(rb.velocity.x * dt) + Skin, ry = Math.Abs(rb.velocity.y * dt) + Skin;
			solids = solids.FindAll(s => mine.Exists(m =>
				Math.Abs(m.box.x - s.box.x) <= m.box.hx + s.box.hx + rx && Math.Abs(m.box.y - s.box.y) <= m.box.hy + s.box.hy + ry));
			Move(rb, 0, rb.velocity.x * dt, mine, solids, fy);
			Move(rb, 1, rb.velocity.y * dt, mine, solids, fy);
			Move(rb, -1, 0f, mine, solids, fy);
		}

		/// <summary>Moves the body's object, and its colliders' boxes with it.</summary>
		static void Shift(Rigidbody2D rb, List<Entry> mine, int axis, float d)
		{
			rb.transform.position += axis == 0 ? new Vector3(d, 0f, 0f) : new Vector3(0f, d, 0f);
			foreach (Entry m in mine)
				if (axis == 0) m.box.x += d; else m.box.y += d;
		}

		/// <summary>Moves along one axis, then pushes the body out of what that move ran into. Axis -1: any overlap
		/// left (e.g. from a placed object) goes out along the smaller free axis.</summary>
		static void Move(Rigidbody2D rb, int axis, float d, List<Entry> mine, List<Entry> solids, bool fy)
		{
			if (d != 0f)
				Shift(rb, mine, axis, d);
			foreach (Entry m in mine)
				foreach (Entry s in solids)
				{
					Vector2 o = m.box.Overlap(s.box);
					if (o.x <= Eps || o.y <= Eps)
						continue;
					int ax = axis;
					if (ax < 0)
					{
						ax = fy ? 0 : (o.x < o.y ? 0 : 1);
					}
					else if ((ax == 0 ? o.x : o.y) > Math.Abs(d) + Eps)
						continue;
					float sign = (ax == 0 ? m.box.x - s.box.x : m.box.y - s.box.y) < 0f ? -1f : 1f;
					Shift(rb, mine, ax, (ax == 0 ? o.x : o.y) * sign);
					Vector2 v = rb.velocity;
					if (ax == 0 && v.x * sign < 0f) v.x = 0f;
					if (ax == 1 && v.y * sign < 0f) v.y = 0f;
					rb.velocity = v;
				}
		}

		static void Contacts(List<Entry> all)
		{
			// Sorted by left edge, each box only meets the ones that start before its right edge.
			all.Sort((a, b) => (a.box.x - a.box.hx).CompareTo(b.box.x - b.box.hx));
			Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count && all[j].box.x - all[j].box.hx <= all[i].box.x + all[i].box.hx + Skin; j++)
				{
					Entry a = all[i], b = all[j];
					// Like the engine: at least one side needs a body, and a body does not touch itself.
					if (ReferenceEquals(a.body, b.body))
						continue;
					bool trigger = a.c.isTrigger || b.c.isTrigger;
					Vector2 o = a.box.Overlap(b.box);
					float min = trigger ? Eps : -Skin;
					if (o.x > min && o.y > min)
						now[new Pair(a.c, b.c)] = trigger;
				}
			Dictionary<Pair, bool> before = contacts;
			contacts = now;
			foreach (KeyValuePair<Pair, bool> p in now)
				Send(p.Key, p.Value, before.ContainsKey(p.Key) ? "Stay" : "Enter");
			foreach (KeyValuePair<Pair, bool> p in before)
				if (!now.ContainsKey(p.Key))
					Send(p.Key, p.Value, "Exit");
		}

		static void Send(Pair p, bool trigger, string phase)
		{
			Deliver(p.a, p.b, trigger, phase);
			Deliver(p.b, p.a, trigger, phase);
		}

		/// <summary>To the collider's object, and to its body's object when that is another one.</summary>
		static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
		{
			if (self == null)
				return;
			string name = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			object arg = trigger ? (object)other : new Collision2D(other);
			GameObject go = self.gameObject;
			if (go != null && go.activeInHierarchy)
				go.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody2D rb = self.Body;
			if (rb != null && !ReferenceEquals(rb.gameObject, go) && rb.gameObject.activeInHierarchy)
				rb.gameObject.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
