/*
 * Runs the auto-running player. Update reads the jumpKey and attackKey flags, moves between
 * PlayerStates, kills the player below y = -5 and reports distance as score, while FixedUpdate
 * turns speed, jump input and warp into a clamped Rigidbody2D velocity. Contact with layer 0 ends
 * jumps and resets the double-jump counters, and triggers on layers 9, 12 and 14 fight, collect or
 * end the game. Magnet, jetpack, warp and invisibility end through an Invoke that each new
 * activation restarts. Die sets GameState to Pause and opens the revive UI a second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Start and cleared in OnDestroy; the attack handlers, tutorial and revive effect reach
    /// the player through it.
    /// </summary>
    public static PlayerController instance;
    public float speed;
    public float maxSpeed;
    private float initialSpeed;
    public Vector2 vel;
    /// <summary>
    /// 1 normally and 0 after Die; it multiplies the horizontal velocity, so a dead player moves
    /// only by warpSpeed.
    /// </summary>
    private int runInput = 1;
    /// <summary>
    /// 1 only for the Update in which a jump is accepted; FixedUpdate uses it for the upward push
    /// and the raised lower velocity clamp.
    /// </summary>
    private int jumpInput = 0;
    public DAnimator anim;
    public DAttackable attackHandler;
    public GameObject revive;
	public bool jumpKey;
	/// <summary>
	/// jumpCount is accepted jumps since the last landing and jumpTimer the time since the last
	/// one; both reset on ground contact.
	/// </summary>
	private int jumpCount = 0;
	private float jumpTimer = 0f;
	public bool attackKey;
	public bool magnetEnabled;
    /// <summary>
    /// While true, FixedUpdate zeroes the velocity every step; Jump and Attack clear it.
    /// </summary>
    private bool playerFreeze;
    /// <summary>
    /// Makes Die return at once; set by the attack handlers and by invisibility.
    /// </summary>
    public bool immortality;

    public AudioClip spiritTransformClip;
    public AudioClip deathClip;
    public AudioClip attackClip;
    public AudioClip coinCollect;
    private Vector3 vec3 = Vector3.zero;
    private Vector2 vec2 = Vector2.zero;
    public float jumpForce = 100f;
    public float startTime;
    public GameObject JetPack;
    private Rigidbody2D myRigidBody;
    public PlayerStates playerState = PlayerStates.Jumping;
    /// <summary>
    /// A mid-air jump needs fewer than 2 accepted jumps since landing and more than 0.2 s since the
    /// previous one.
    /// </summary>
    private int allowedJumpTaps = 2;
	private float nextJumpTime = 0.2f;
    /// <summary>
    /// x at the first ground contact; the distance score is measured from it.
    /// </summary>
    private float startX;
    /// <summary>
    /// On a jump frame the lowest allowed vertical velocity rises from -5 to -5 + 9 = 4.
    /// </summary>
    public float jumpYClampValue = 9;

    Color transp = new Color(1, 1, 1, 0.5f);
    Color cOpaque = new Color(1, 1, 1, 1);

    /// <summary>
    /// Original colors of the child sprite renderers, in GetComponentsInChildren order, used to
    /// restore them after transparency.
    /// </summary>
    List<Color> playerColors = new List<Color>();
    public GameObject spehere;


	void Start()
	{

        instance = this;
        startTime = Time.time;
        initialSpeed = speed;

        foreach (SpriteRenderer renderer in gameObject.GetComponentsInChildren<SpriteRenderer>())
        {
            playerColors.Add(renderer.color);
        }
        if (JetPack != null)
        {
            JetPack.SetActive(false);
        }
        myRigidBody = GetComponent<Rigidbody2D>();
        initialGravity = myRigidBody.gravityScale;

    }

    private void OnDestroy()
    {
        instance = null;
    }

    void IncreaseSpeedWithTime()
    {
        float timeElapsed = Time.time - startTime;
        // Speed grows linearly with time: after 500 s it is initialSpeed plus maxSpeed, and after
        // 250 s initialSpeed plus half of maxSpeed.
        float multiplier = timeElapsed / 500;
        speed = initialSpeed + multiplier * maxSpeed;
    }
	// Update is called once per frame
	void Update()
	{
        // Runs before the death check, so speed keeps rising while the player is dead.
        IncreaseSpeedWithTime();
        if (playerState == PlayerStates.Die)
        {
            return;
        }

		CheckInput();

		// The attack state ends when the handler stops playing, else when the animation stops,
		// else at once; it returns to Jumping, and the next ground contact turns that into
		// Running.
		if(playerState == PlayerStates.Attacking || playerState == PlayerStates.JumpAndAttack)
		{
			if(attackHandler!=null)
			{
				if(!attackHandler.isPlaying){
					playerState = PlayerStates.Jumping;
                    if (anim != null)
                    {
                        anim.run();
                    }
				}
			}
			else if(anim!=null)
			{
				if(!anim.isPlaying){
					playerState = PlayerStates.Jumping;
                    if (anim != null)
                    {
                        anim.run();
                    }
				}
			}else{
				playerState = PlayerStates.Jumping;
                if (anim != null)
                {
                    anim.run();
                }
			}
		}

		if(transform.position.y < -5){
			Die();
		}

        UpdateDistanceScore();
	}


    private void UpdateDistanceScore() {
        // Example: startX 2 and x 14.7 give a score of 12.
        int distanceScore = Mathf.FloorToInt(transform.position.x - startX);
        LevelController.instance.Score = distanceScore;
    }

	private void CheckInput()
	{
        if (jumpKey)
        {
			// Any jump press also closes an open tutorial box.
			if(TutorialManager.Instance!=null)
			{
				TutorialManager.Instance.continueGame();
			}
        }

		if(jumpKey)
		{
            // From the ground any tap jumps; in the air it needs the counter and delay rules.
            // Example: a jump from Running sets count 1, a tap 0.3 s later passes and sets count
            // 2, and further taps fail until landing.
            if((playerState != PlayerStates.Jumping && playerState != PlayerStates.JumpAndAttack ) || (jumpCount < allowedJumpTaps && jumpTimer>nextJumpTime))
			{
				jumpCount++;
				jumpTimer = 0f;
                jumpInput = 1;
				Jump();
			}else{
                jumpInput = 0;
            }
        }
        else
        {
            jumpInput = 0;
		}

		// The delay only counts once a jump has happened since landing.
		if(jumpCount > 0)
		{
			jumpTimer += Time.deltaTime;
		}

        // An attack cannot restart while one is in progress.
        if (attackKey && playerState != PlayerStates.Attacking && playerState != PlayerStates.JumpAndAttack)
        {
			Attack();
        }


	}



	void OnCollisionStay2D(Collision2D hit)
	{
        // Only layer 0 contacts count as ground.
        if (hit.gameObject.layer != 0)
        {
            return;
        }

		if(startX == 0)
		{
			startX = transform.position.x;
		}
        // vel holds the last FixedUpdate velocity; at 1.3 or more upward the player is still
        // rising, so the contact does not count as a landing and the jump counters survive.
        if(vel.y >= 1.3f)
        {
            return;
        }


        // Landing turns Jumping into Running and JumpAndAttack into Attacking.
        if (playerState == PlayerStates.Jumping)
        {
            playerState = PlayerStates.Running;
            if (anim != null)
            {
                anim.run();
            }
        }
        else if (playerState == PlayerStates.JumpAndAttack)
        {
            playerState = PlayerStates.Attacking;
        }

        jumpCount = 0;
        jumpTimer= 0f;
	
	}

	void OnCollisionExit2D(Collision2D hit)
	{
		if(playerState == PlayerStates.Jumping && anim != null && anim.isRun)
		{
            if (anim != null)
            {
                anim.run();
            }
		}
	}

    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.layer == 9)
        { //enemy 
            // While attacking, the hit object is sent Die; only objects tagged Enemy add a kill,
            // the effect and the sound. Otherwise the player dies unless immortal.
            if (playerState == PlayerStates.Attacking || playerState == PlayerStates.JumpAndAttack)
            {
                hit.SendMessage("Die",SendMessageOptions.DontRequireReceiver);
                if (hit.tag.Equals("Enemy"))
                {
                    GamePlay.instance.KillEffect();
                    LevelController.instance.EnemyKilled++;
                    if(attackClip){
                        AudioController.PlaySound(GetComponent<AudioSource>(), attackClip);
                    }
                    
                }
            }
            else
            {
                Die();
            }

        }
        if (hit.gameObject.layer == 14)
        {   
            Die();//game over layer
        }
        else if (hit.gameObject.layer == 12)
        {
            //collect light
            GetComponent<AudioSource>().loop = false;

            AudioController.PlaySound(GetComponent<AudioSource>(),coinCollect);
            hit.SendMessage("Collect", SendMessageOptions.DontRequireReceiver);
        }

    }


	void FixedUpdate()
	{
        // Velocity is zeroed every physics step while frozen; ToggleFreezePlayer also locks Y.
        if (playerFreeze)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            return;
        }

        // The upward push is jumpForce × jumpInput × fixedDeltaTime: 100 × 1 × 0.02 = 2 on a jump
        // step, 0 otherwise.
        vec3 = Vector3.right * speed + Vector3.up * jumpForce * jumpInput * Time.fixedDeltaTime;
        vec2.x = vec3.x;
        vec2.y = vec3.y;

         vel = vec2 + GetComponent<Rigidbody2D>().velocity;
        // Horizontal velocity is replaced, not added: min(maxSpeed, speed) × runInput + warpSpeed,
        // e.g. speed 7, maxSpeed 10 and warp 60 give 67.
        vel.x = Mathf.Min(maxSpeed, vec2.x) * runInput + warpSpeed;
        // The upper bound is 10, or 0 once dead so a dead player cannot rise.
        vel.y = Mathf.Clamp(vel.y, -5 + jumpYClampValue * jumpInput, 10*(playerState == PlayerStates.Die?0:1));

        GetComponent<Rigidbody2D>().velocity = vel;

        if (magnetEnabled)
        {
            MagnetEffect();
        }
	}

    private void Jump()
    {
        playerFreeze = false;
        Debug.Log(this + " jumping .. " +" state: "+playerState+" ");
        // Jumping during an attack keeps the attack going as JumpAndAttack without playing the
        // jump animation.
        if (playerState == PlayerStates.Attacking || playerState == PlayerStates.JumpAndAttack)
        {
            playerState = PlayerStates.JumpAndAttack;
        }
        else
        {
            playerState = PlayerStates.Jumping;
            if (anim != null)
            {
                anim.jump();
            }
        }
      
    }

    void Die()
    {
        // Repeated calls and calls while immortal are ignored.
        if (playerState == PlayerStates.Die || immortality)
        {
            return;
        }
        runInput = 0;
        jumpInput = 0;
        playerState = PlayerStates.Die;
        if (anim != null)
        {
            anim.die();
        }
        DestroyHud();
        // Cleared so input held at death does not act after a revive.
        jumpKey = attackKey = false;
		GameState.state = GameState.States.Pause;
        Invoke("ShowReviveUI", 1);
        if(deathClip)
        AudioController.PlaySound(GetComponent<AudioSource>(),deathClip);
    }

    void DestroyHud()
    {
        HudUI.instance.ButtonVisibility(false);
    }
    void ShowReviveUI()
    {
        // The revive UI opens only if the game has not moved to Over during the one-second delay.
        if (GameState.state != GameState.States.Over)
        {
            ReviveUI.CreateUI();

        }
    }

    void Attack()
    {
        playerFreeze = false;


		if(TutorialManager.Instance!=null)
		{
			TutorialManager.Instance.continueGame();
		}
        playerState = PlayerStates.Attacking;
        if (anim != null)
        {
            anim.attack();
        }

        if (attackHandler != null)
        {
            attackHandler.attack();
        }

        if (spiritTransformClip)
            AudioController.PlaySound(GetComponent<AudioSource>(), spiritTransformClip);


    }


    /// <summary>
    /// Reached by SendMessage from the revive effect; Jumping becomes Running at the next landing.
    /// </summary>
    void Revive()
    {
        runInput = 1;
        playerState = PlayerStates.Jumping;
        if (anim != null)
        {
            anim.jump();
        }
        HudUI.instance.ButtonVisibility(true);
    }


    void Reset()
    {
        StatsManager.I.AddEvent(StatEventType.PlayerRevived, 1);
        GameObject rev = Instantiate(revive) as GameObject;
        rev.SetActive(true);
    }

    public void ChangeTransparency(bool opaque)
    {

        // Restores colors by position, so the child renderers must match those found in Start in
        // count and order.
        if (opaque)
        {
            int index = 0;
            foreach (SpriteRenderer renderer in gameObject.GetComponentsInChildren<SpriteRenderer>())
            {
                renderer.color = playerColors[index];
                
                
                index++;
            }
        }
        else
        {
            foreach (SpriteRenderer renderer in gameObject.GetComponentsInChildren<SpriteRenderer>())
            {
                renderer.color = transp;
            }
        }
    }

    /// <summary>
    /// Invisibility ties immortality to the half-transparent look.
    /// </summary>
    public void ChangeInvisiblityToEnemies(bool invisible)
    {
        immortality = invisible;
        ChangeTransparency(!invisible);
    }


   

    float pullRadius = 5;
    float pullForce = 1000;

    /// <summary>
    /// Every collider tagged Coin within pullRadius (5 units) gets MoveToPlayer set; each must
    /// carry a LightCollection component.
    /// </summary>
    void MagnetEffect()
    {
        //pull objects
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, pullRadius);
        foreach (Collider2D collider in colliders)
        {
            if (collider.tag != "Coin")
            {
                continue;
            }

            collider.gameObject.GetComponent<LightCollection>().MoveToPlayer = true;

        }
    }

    void DisableMagnet()
    {
        magnetEnabled = false;
    }

    public void EnableMagnetForTime(float time)
    {
        magnetEnabled = true;
        // Cancelling first makes a repeat pickup extend the effect: enabled for 10 s, then again 6
        // s later, it ends 16 s after the first.
        CancelInvoke("DisableMagnet");
        Invoke("DisableMagnet", time);
    }


    public void EnableJetPackForTime(float time)
    {
        JetPack.SetActive(true);
        CancelInvoke("DisableJetPack");
        Invoke("DisableJetPack", time);
    }

    void DisableJetPack()
    {
        JetPack.SetActive(false);
    }

    public bool warpEnabled = false;
    float initialGravity;
    public void EnableWarpForTime(float time)
    {
        warpEnabled = true;
        myRigidBody.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        // Invisibility lasts 2 s longer than the warp, so the player is still protected when
        // normal speed returns.
        MakeInvisibleForTime(time + 2);
        warpSpeed = 60;
        CancelInvoke("DisableWarp");
        Invoke("DisableWarp", time);
    }

    void DisableWarp()
    {
        warpEnabled = false;
        // Unfreezes Y and drops the 60 added to horizontal velocity.
        myRigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
        warpSpeed = 0;
    }

    void MakeVisible()
    {
        ChangeInvisiblityToEnemies(false);
    }

    public void MakeInvisibleForTime(float time)
    {

        ChangeInvisiblityToEnemies(true);
        CancelInvoke("MakeVisible");
        Invoke("MakeVisible", time);
    }

    float warpSpeed = 0;



	public void ToggleFreezePlayer(bool freeze)
	{

        playerFreeze = freeze;
        if(freeze)
        {

            // Locking Y together with the zeroed velocity in FixedUpdate holds the player in
            // place.
            myRigidBody.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        }else{
            myRigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
	}


}
