// Stand-in for the character pack's enemy animation manager: headless, playing an animation does nothing.
using UnityEngine;

namespace Assets.FantasyHeroes.Scripts
{
	public enum AnimState
	{
		Attack
	}

	public class AnimationManagerEnemy : MonoBehaviour
	{
		public void PlayAnimation(AnimState next)
		{
		}
	}
}
