// Stand-in for the Unity engine's 2D body (Rigidbody2D and its constraints; plain, headless).
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints2D { FreezePositionY = 2, FreezeRotation = 4 }

	/// <summary>Moved by Physics2D.Simulate at each fixed step: velocity, gravity, pending force, constraints.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public RigidbodyConstraints2D constraints;
		internal Vector2 force;

		/// <summary>A continuous force: applied over the next fixed step (velocity += force / mass * dt).</summary>
		public void AddForce(Vector2 f)
		{
			force += f;
		}
	}
}
