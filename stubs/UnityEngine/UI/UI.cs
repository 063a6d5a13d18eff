// Stand-in for the Unity engine's UI kit (Text, Image, Button) and its EventSystem (plain, headless).

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Color color = new Color(1, 1, 1);
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		/// <summary>From a prefab's onClick="Method", "Method(.)" or "Method(-1)".</summary>
		internal string clickMessage;

		/// <summary>A click calls the prefab's onClick method; false when not interactable.</summary>
		internal bool Press()
		{
			if (!interactable) return false;
			if (string.IsNullOrEmpty(clickMessage)) return true;
			string method = clickMessage, argText = null;
			int open = method.IndexOf('(');
			if (open >= 0) { argText = method.Substring(open + 1).TrimEnd(')').Trim(); method = method.Substring(0, open).Trim(); }
			int number;
			object arg = argText == "." ? gameObject : argText != null && int.TryParse(argText, out number) ? (object)number : null;
			// The nearest script up the tree (this object, then its parents) that has the method takes the click.
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.comps.ToArray())
					if (c is MonoBehaviour && Engine.Message(c.GetType(), method) != null) {
						Engine.Call((MonoBehaviour)c, method, arg);
						return true;
					}
			Debug.LogError("No script above " + name + " has " + method);
			return true;
		}
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>The host's taps land on the game, never on UI.</summary>
	public class EventSystem : MonoBehaviour
	{
		static readonly EventSystem only = new EventSystem();
		public static EventSystem current { get { return only; } }
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Scene loading goes through Application.LoadLevel; this namespace is only named.</summary>
	static class Unused { }
}
