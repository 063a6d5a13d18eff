// Stand-in for the Unity engine's colliders (Collider2D, BoxCollider2D, Collision2D; 3D Collider, BoxCollider).
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Vector2 Size { get { return Vector2.zero; } }

		/// <summary>The body this collider belongs to: on its own object or the nearest parent.</summary>
		internal Rigidbody2D Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}

		/// <summary>World box: centred on the offset point, size scaled by the object's lossy scale.</summary>
		internal Physics2D.Box Box()
		{
			Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
			Vector3 s = transform.lossyScale;
			return new Physics2D.Box(c.x, c.y, Mathf.Abs(Size.x * s.x) / 2f, Mathf.Abs(Size.y * s.y) / 2f);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override Vector2 Size { get { return size; } }
	}

	/// <summary>What a collision message carries: the other side.</summary>
	public class Collision2D
	{
		internal readonly Collider2D collider;

		internal Collision2D(Collider2D other)
		{
			collider = other;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	/// <summary>3D collider: only switched on and off by the UI code; takes no part in the 2D step.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}
}
