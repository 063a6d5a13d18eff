// Stand-in for the character pack's enemy animation manager (plain: remembers the state it was asked to play).
using UnityEngine;

namespace Assets.FantasyHeroes.Scripts
{
	public enum AnimState
	{
		Attack
	}

	public class AnimationManagerEnemy : MonoBehaviour
	{
		AnimState state;

		public void PlayAnimation(AnimState next)
		{
			state = next;
		}
	}
}
