// Stand-in for the Unity engine's Camera and GUITexture: a view box for visibility, nothing is drawn.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public RenderTexture targetTexture;

		/// <summary>The first camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c != null && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Nothing to draw headless: the target keeps its blank pixels.</summary>
		public void Render()
		{
		}

		/// <summary>Whether a unit box scaled like the object meets the perspective view at the object's distance.</summary>
		internal bool Sees(Transform t)
		{
			Vector3 p = t.position, c = transform.position;
			float hy = Math.Abs(p.z - c.z) * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float hx = hy * aspect;
			Vector3 s = t.lossyScale;
			return Math.Abs(p.x - c.x) <= hx + Math.Abs(s.x) / 2f && Math.Abs(p.y - c.y) <= hy + Math.Abs(s.y) / 2f;
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}
}
