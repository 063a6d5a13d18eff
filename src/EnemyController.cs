/*
 * Runs one enemy as a small state machine. Update moves Idle or Running to Attack when the player
 * is close on the x axis and alive. Attack goes back to the default state once the attack handler,
 * or else the animator, stops playing. DefaultState picks Idle for fixed enemies and Running for
 * the others, and it switches to Freeze after maxAttacks attacks. FixedUpdate sets the horizontal
 * velocity, and SetDirection mirrors the enemy.
 */
using UnityEngine;

public enum EnemyMoveDirection { Right, Left }
public class EnemyController : MonoBehaviour {

    public enum EnemyType { FixedPosition, Runnable, FreeRoam };
    public enum EnemyStates { Idle, Running, Attack, Die, Freeze };
    
    public EnemyType type;
    public DAnimator anim;
    public DAttackable attackHandler;
    public EnemyMoveDirection dir = EnemyMoveDirection.Right;
    public AudioClip roarClip, attackClip, deathClip;

    public float range;
    public float minSpeed=3, maxSpeed=5;
    private Transform player;
   
    public Collider2D collider;
    public EnemyStates state;

    private Vector2 vel;
    public int maxAttacks;
    private int attackCount;
	
	void Start () {
        DefaultState();
	}
	
	void Update () {
        // FreeRoam enemies skip all of this, so they never look for the player or attack; only
        // FixedUpdate moves them.
        if (type == EnemyType.FreeRoam)
            return;
        // The player is looked up lazily. The frame in which it is first found does nothing else.
        if (player == null)
        {
            if (PlayerController.instance != null)
                player = PlayerController.instance.transform;
            return;
        }
        if (state == EnemyStates.Idle || state == EnemyStates.Running)
        {
            if (IsPlayerInRange())
            {
                Attack();
            }
        }
        else if (state == EnemyStates.Attack)
        {
            // The attack handler wins over the animator. With neither of them, the attack ends on
            // the next frame.
            if (attackHandler != null)
            {
                if(!attackHandler.isPlaying)
                    DefaultState();
            }
            else if (anim != null)
            {
               
                if (!anim.isPlaying)
                    DefaultState();
            }
            else
                DefaultState();
        }
        
    }


    void FixedUpdate()
    {
        // FreeRoam enemies always move. Runnable enemies move only once the player is known.
        // FixedPosition enemies are never driven here.
        if (type == EnemyType.FreeRoam || (type == EnemyType.Runnable && player != null))
        {
            // Horizontal speed is zero unless Running. Non-FreeRoam enemies also stop while the
            // player is to their left.
            if ((type != EnemyType.FreeRoam && player.position.x - transform.position.x < 0) || state != EnemyStates.Running) vel.x = 0;
            else if (dir == EnemyMoveDirection.Right)
                vel.x = Mathf.Clamp(GetComponent<Rigidbody2D>().velocity.x, minSpeed, maxSpeed);
            else
                vel.x = Mathf.Clamp(GetComponent<Rigidbody2D>().velocity.x, -maxSpeed, -minSpeed);

            // The vertical velocity is kept, so gravity and jumps still act.
            vel.y = GetComponent<Rigidbody2D>().velocity.y;
            GetComponent<Rigidbody2D>().velocity = vel;
        }
    }

    bool IsPlayerInRange()
    {
        // Only the horizontal distance counts, and range is exclusive.
        return Mathf.Abs(player.position.x - transform.position.x) < range && PlayerController.instance.playerState != PlayerStates.Die;
    }

    void Attack()
    {
        if (anim != null)
            anim.attack();

        state = EnemyStates.Attack;

        if (attackHandler != null)
        {
            attackHandler.attack();
        }
        // The attack count grows on every attack and is checked when the attack ends.
        attackCount ++;

        if (attackClip)
        {
            GetComponent<AudioSource>().loop = false;
            AudioController.PlaySound(GetComponent<AudioSource>(), attackClip);
        }
    }

    void DefaultState()
    {
        // A maxAttacks of 0 means no limit. Update handles neither Freeze nor Die, so a frozen
        // enemy stays inert, and FixedUpdate gives it no horizontal speed because it is not
        // Running.
        if (maxAttacks > 0 && attackCount >= maxAttacks)
        {
            state = EnemyStates.Freeze;
            return;
        }

        if (type == EnemyType.FixedPosition)
        {
            if (anim != null)
                anim.idle();
            state = EnemyStates.Idle;
        }
        else
        {
            if (anim != null)
                anim.run();
            state = EnemyStates.Running;
        }


        if (roarClip)
        {
            // The roar loops while the enemy idles or runs. The attack and death clips turn
            // looping off before they play.
            GetComponent<AudioSource>().loop = true;
            AudioController.PlaySound(GetComponent<AudioSource>(), roarClip);
        }
    }

    public void Die()
    {
        // Repeated calls do nothing once the enemy is dead, so the animation and sound play only
        // once.
        if (state == EnemyStates.Die)
            return;

        if (anim != null)
            anim.die();
        state = EnemyStates.Die;
        collider.enabled = false;
        if (deathClip)
        {
            GetComponent<AudioSource>().loop = false;
            AudioController.PlaySound(GetComponent<AudioSource>(), deathClip);
        }
    }



    public void SetDirection(EnemyMoveDirection dir)
    {
        if (this.dir == dir)
            return;
        this.dir = dir;
        // Turning 180 degrees about the vertical axis mirrors the sprite to face the new
        // direction.
        transform.RotateAround(transform.position, Vector3.up, 180.0f);
    }
}
