using UnityEngine;

/// <summary>
/// The game's named text looks, made once at start.
/// </summary>
public static class GameTextStyles {

	public static TextStyle MAIN_BUTTON;

	public static void CreateGameStyles () {
		MAIN_BUTTON = new TextStyle ("MainButton", 36, new Color (1f, 0.95f, 0.8f), new Vector2 (1f, 1f), new Vector2 (2f, 2f));
	}
}
