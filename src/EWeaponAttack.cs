using UnityEngine;
using Assets.FantasyHeroes.Scripts;

public class EWeaponAttack : DAttackable
{

    AnimationManagerEnemy enemyMgr;
    bool _isAttacking;

	// Use this for initialization
	void Start () {
        // Start must run before attack is called, otherwise enemyMgr is still null.
        enemyMgr = GetComponent<AnimationManagerEnemy>();
	}
	
	// Update is called once per frame
	void Update () {
        // The animation manager plays the attack by itself, so the attack is over after the frame
        // it began in.
        _isAttacking = false;
	}

    /// <summary>
    /// Only starts the animation; Update clears _isAttacking again.
    /// </summary>
    public override void attack()
    {
        _isAttacking = true;
        enemyMgr.PlayAnimation(AnimState.Attack);
    }

    public override bool isPlaying
    {
        get { return _isAttacking; }
    }
}
