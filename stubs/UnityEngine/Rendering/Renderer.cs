// Stand-in for the Unity engine's renderers (Renderer, SpriteRenderer, legacy particles) and Material: nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		// Seen state per renderer (true: in the main camera's view); absent until the first check.
		static readonly Dictionary<Renderer, bool> seen = new Dictionary<Renderer, bool>(ReferenceEqualityComparer.Instance);

		Material mat;

		/// <summary>The renderer's own material (a blank one made on first use).</summary>
		public Material material
		{
			get { return mat != null ? mat : (mat = new Material()); }
		}

		/// <summary>After LateUpdate: checks each renderer against Camera.main's view and sends
		/// OnBecameVisible / OnBecameInvisible on a change. The first check only reports coming into view, so
		/// a renderer never seen is never told it became invisible.</summary>
		internal static void UpdateVisibility()
		{
			foreach (Renderer r in new List<Renderer>(seen.Keys))
				if (r == null)
					seen.Remove(r);
			Camera cam = Camera.main;
			if (cam == null)
				return;
			foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
			{
				if (r == null || !r.gameObject.activeInHierarchy)
					continue;
				bool now = cam.Sees(r.transform), was;
				bool known = seen.TryGetValue(r, out was);
				seen[r] = now;
				if (known ? now != was : now)
					r.gameObject.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class ParticleRenderer : Renderer
	{
	}

	public class ParticleEmitter : Component
	{
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
	}

	/// <summary>A blank material: keeps the colours set on it by property name.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color GetColor(string name)
		{
			Color c;
			return colors.TryGetValue(name, out c) ? c : new Color(1f, 1f, 1f, 1f);
		}

		public void SetColor(string name, Color c)
		{
			colors[name] = c;
		}
	}
}
