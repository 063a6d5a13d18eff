// Stand-in for the Unity engine's Transform: the object tree and its local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// lossyScale multiplies the parents' scales axis by axis and ignores their rotation, and
	/// SetParent derives localScale the same way. Unity takes lossyScale from the world matrix, so
	/// under a rotated parent with non-uniform scale the two differ.
	/// </summary>
	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform pa;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return pa; } set { SetParent(value, true); } }

		public Transform root { get { Transform t = this; while (t.pa != null) t = t.pa; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A child by name, or a descendant by path "A/B".</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		/// <summary>The children in order (a copy, so the loop may move them).</summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position
		{
			get { return pa == null ? localPosition : pa.TransformPoint(localPosition); }
			set { localPosition = pa == null ? value : pa.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return pa == null ? localRotation : pa.rotation * localRotation; }
			set { localRotation = pa == null ? value : Quaternion.Inverse(pa.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return pa == null ? localScale : Vector3.Scale(pa.lossyScale, localScale); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return pa == null ? local : pa.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (pa != null) p = pa.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		/// <summary>worldPositionStays keeps the world position, rotation and scale; otherwise the local ones stay.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == pa) return;
			for (Transform t = p; t != null; t = t.pa)
				if (t == this) { Debug.LogError("Can't parent " + name + " under its own child"); return; }
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			Detach();
			if (p != null) Attach(p);
			else if (go.inScene) Engine.roots.Add(go);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = pa == null ? Vector3.one : pa.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.Refresh(go);
		}

		internal void Detach()
		{
			if (pa != null) pa.children.Remove(this);
			else Engine.roots.Remove(go);
			pa = null;
		}

		internal void Attach(Transform p)
		{
			pa = p;
			p.children.Add(this);
		}

		public void SetAsLastSibling()
		{
			List<Transform> list = pa != null ? pa.children : null;
			if (list != null) { list.Remove(this); list.Add(this); }
			else if (Engine.roots.Remove(go)) Engine.roots.Add(go);
		}

		internal void CopyLocal(Transform t)
		{
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
		}
	}
}
