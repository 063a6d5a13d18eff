using UnityEngine;

namespace DarkUI {

	/// <summary>
	/// A spinning sprite shown over a widget while its content is on the way.
	/// </summary>
	public class LoaderAnimation : MonoBehaviour {

		public float degreesPerSecond = 360f;
		float angle;

		/// <summary>
		/// Adds the spinner under parent at target's position, drawn with target's atlas.
		/// </summary>
		public static void Show (GameObject parent, int depth, GameObject target) {
			UISprite sprite = NGUITools.AddWidget<UISprite> (parent);
			UISprite targetSprite = target.GetComponentInChildren<UISprite> ();
			if (targetSprite != null)
				sprite.atlas = targetSprite.atlas;
			sprite.spriteName = "loader";
			sprite.depth = depth;
			sprite.MakePixelPerfect ();
			sprite.transform.position = target.transform.position;
			sprite.gameObject.AddComponent<LoaderAnimation> ();
		}

		void Update () {
			angle -= degreesPerSecond * Time.deltaTime;
			transform.localRotation = Quaternion.Euler (0f, 0f, angle);
		}
	}
}
