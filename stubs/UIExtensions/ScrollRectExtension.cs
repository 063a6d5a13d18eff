// Stand-in for the UI extensions' ScrollRectExtension component (the level picker only holds a reference to it).
using UnityEngine;

public class ScrollRectExtension : MonoBehaviour
{
}
