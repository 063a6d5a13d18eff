/*
 * Holds one shared game state, Menu, Play, Over or Pause, for all scripts.
 */
using UnityEngine;

public class GameState : MonoBehaviour {

    public static States state;

    public enum States { Menu, Play, Over, Pause };
}
