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
	
	}

    /// <summary>
    /// Only starts the animation; _isAttacking is never reset here, so isPlaying stays true once it
    /// has been set.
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
