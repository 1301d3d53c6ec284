using UnityEngine;

[RequireComponent(typeof(CharacterController2D), typeof(BoxCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class PlatformControllerPhysics : MonoBehaviour
{
	#region [Controle]
	/// <summary>
	/// These are cInput action names, replaced by SetControls.
	/// </summary>
	public string UpKey = "Up", DownKey = "Down", LeftKey = "Left", RightKey = "Right", JumpKey = "Jump", DashKey = "Dash", RunKey = "Run";
	public void SetControls(PlayerControlsConfig config) {
		UpKey = config.Up; 
		DownKey = config.Down;
		LeftKey = config.Left;
		RightKey = config.Right;
		JumpKey = config.Jump;
		DashKey = config.Dash;
		RunKey = config.Run;
	}
	#endregion

	public bool useGravity = true, useJump = true, useWalljump = true, useDash = true, useRun = true, useWallSlide = true, useCrouch = true;
    public float gravity = -25f;
	public float walkSpeed = 4f, runSpeed = 8f;
    public float groundDamping = 20f, inAirDamping = 5f;
    public float jumpHeight = 3.025f;
	/// <summary>
	/// Counts the ground jump too. An air jump is allowed while NumJumps &lt; MaxJumps.
	/// </summary>
	public int MaxJumps = 2;
	public float jumpAscentTime = .2f, jumpAscentGravityReduction = .1f;
	public float maxVelocityY = 20f;
	public float wallJumpHorizontal = 7f, wallJumpHeight = 3.025f, wallSlideReduction = 0.9f;
	public float crouchStopFactor = 10f;
	public float StairClimbSpeed = 160f;
	public float dashDoubleTapTime = 0.2f;
	public float dashTime = 2f;
	public float dashMultiplier = 2.5f;

	#region [Events]
	public delegate void OnPlayerAction();
	public delegate void OnPlayerAction2(int dir);

	public event OnPlayerAction OnStartJump;
	public event OnPlayerAction OnStartJumpInAir;
	public event OnPlayerAction OnStartJumpDown;
	public event OnPlayerAction2 OnWallJumpAction;
	public event OnPlayerAction OnHitGround;

	public event OnPlayerAction OnEnterLadder;
	public event OnPlayerAction OnExitLadder;

	public event OnPlayerAction OnDashStart;
	public event OnPlayerAction OnDashing;
	public event OnPlayerAction OnDashEnd;

	public event OnPlayerAction2 OnSliding; // + para right, - para left
	public event OnPlayerAction OnCrouch;
	#endregion

	//reseta quando pega o input
	private bool soltou = true; //evita que controle chegue ao chão e afete a tecla de pressionado de novo alterando o estado do cctrlr quando a tecla ainda está pressionada, nós checamos se o botão já foi pressionado somente depois que ele for solto antes de alterar o cctrlr alterando a força de pulo. 

	private Vector3 extraVelocity = Vector2.zero;

    #region [Public props]
    public bool OnGround { get { return cctrlr.isGrounded; } }
	public bool isCrouched { get { return crouched; } }
    /// <summary>
    /// Facing comes from the sign of localScale.x, which horizontal input flips.
    /// </summary>
    public int FACING_DIR { get { return transform.localScale.x > 0 ? 1 : -1; } }
    public Vector3 Velocity { get { return cctrlr.velocity; } }
    #endregion

	#region [Controle de jogador travado]
	public bool Trava = false;

	//chamar esses métodos pressuponham que o player tem compnente controlador do jogador
	void FreezePlayer() { TravaControle(); }
	void UnfreezePlayer() { DestravaControle(); }
	void TravaControle() { Trava = true; }
	void DestravaControle() { Trava = false; }
	#endregion

	[HideInInspector]
    public AnimState animState = new AnimState();
    private CharacterController2D cctrlr;
    private Animator anim;
    private RaycastHit2D lastControllerColliderHit;
    private Vector3 velocity;

    private float airTime = 0.0f;
    private bool wasGrounded = false;
    private bool wallSliding = false;
	private bool walljumped = false;
	private bool crouched = false;

	private bool checkStair = false;
    private bool onStair = false;
    private float stairCenterX;
	private bool onDash = false;
	private float dashTimer = 0.0f;

    [HideInInspector]
    private float normalizedHorizontalSpeed = 0;
    private int NumJumps = 0;

    private bool JumpCanAscent = false;
	private float jumpTime = 0.0f;

	void Awake()
    {
		// The four lock handlers are registered by name, so these strings must match the method
		// names.
		BaseBehavior.AddListener(gameObject, "TravaControle");
		BaseBehavior.AddListener(gameObject, "DestravaControle");
		BaseBehavior.AddListener(gameObject, "FreezePlayer");
		BaseBehavior.AddListener(gameObject, "UnfreezePlayer");

        anim = GetComponent<Animator>();
        cctrlr = GetComponent<CharacterController2D>();

        cctrlr.onControllerCollidedEvent += onControllerCollider;
        cctrlr.onTriggerEnterEvent += onTriggerEnterEvent;
        cctrlr.onTriggerExitEvent += onTriggerExitEvent;
    }

    void onControllerCollider(RaycastHit2D hit)
    {
        //Platform movel
        if (hit.collider.tag == "PlatformMovingPlatform" && cctrlr.isGrounded)
        {
            // Parenting carries the player with a moving platform. Any other contact unparents.
            transform.parent = hit.collider.transform;
        }else
        {
            transform.parent = null;
        }

        // Flat ground contacts end here. The rest only handles near-vertical surfaces, whose
        // normal is almost perpendicular to up.
        if (hit.normal.y == 1f)
        {
            return;
        }
			
			
        //Walljump
        if (Mathf.Abs (Vector2.Dot (hit.normal, Vector2.up)) < 0.01f) {
			if (useWalljump && soltou == true && cInput.GetKey(JumpKey)) {
				soltou = false;
                extraVelocity.y += Mathf.Sqrt(2f * wallJumpHeight * -gravity);

				// Pushes away from the wall along its normal at twice wallJumpHorizontal: 7 * 2 =
				// 14 units per second.
				extraVelocity.x += hit.normal.x * wallJumpHorizontal * 2;

				walljumped = true;
				if(OnWallJumpAction != null)
					OnWallJumpAction((hit.normal.x > 0)? -1: 1);

				// After a wall jump, one more air jump remains while MaxJumps is 2.
				NumJumps = 1; 
				JumpCanAscent = true;
				jumpTime = 0f;

				if(onDash) {
					onDash = false; 
					if(OnDashEnd != null) OnDashEnd();
				}
			}
			else if (useWallSlide && !cctrlr.isGrounded) {
				wallSliding = true;
				// Leaving a wall slide with NumJumps at 0 makes the ledge jump path available
				// again.
				NumJumps = 0;

				if (onDash) { 
					onDash = false;
					if (OnDashEnd != null) OnDashEnd();
				}
			}
        }
			
    }

    void onTriggerEnterEvent(Collider2D col)
    {
        if (col.CompareTag("PlatformLadder"))
        {
            checkStair = true;
            stairCenterX = col.transform.position.x;
        }

    }

    void onTriggerExitEvent(Collider2D col)
    {
        if (col.CompareTag("PlatformLadder"))
        {
            checkStair = false;
        }
    }

    // the Update loop contains a very simple example of moving the character around and controlling the animation
    void Update()
    {
        velocity = cctrlr.velocity;

		// Runs before the Trava check, so the tap timers keep running while frozen. The results
		// are read through the tapped fields.
		CheckDoubleTapLeft(LeftKey);	
		CheckDoubleTapRight(RightKey);
		CheckDoubleTapUp(UpKey);
		CheckDoubleTapDown(DownKey);
		
		if (Trava) {
			// Returns before move, so a frozen player does not move at all this frame.
			velocity.x = velocity.y = 0;
			return;
		}
			

		// Fires only on the frame that changes from airborne to grounded, comparing with the
		// previous frame's state.
		if (!wasGrounded && wasGrounded != cctrlr.isGrounded && OnHitGround != null)
			OnHitGround();
		
		wasGrounded = cctrlr.isGrounded;
	    airTime += Time.deltaTime;

		
        if (cctrlr.isGrounded)
        {
            velocity.y = 0;
            airTime = 0f;
            NumJumps = 0;
            JumpCanAscent = false;
			jumpTime = 0f;

        }
        if (cInput.GetKey(RightKey))
        {
            normalizedHorizontalSpeed = 1;
            if (transform.localScale.x < 0f)
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
        else if (cInput.GetKey(LeftKey))
        {
            normalizedHorizontalSpeed = -1;
            if (transform.localScale.x > 0f)
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		} else {
			normalizedHorizontalSpeed = 0;
		}
        // soltou only becomes true on release, so holding jump never repeats a jump.
        if (cInput.GetKeyUp(JumpKey))
        {
            soltou = true;
        }
        bool jumped = false;
        bool jumpedDown = false;
        bool jumpedAny = false;

        // Down plus jump is a drop-through request. Every jump branch skips while jumpedDown is
        // set, so it never also jumps.
        if (cInput.GetKey(DownKey))
        {
            if (cInput.GetKey(JumpKey))
            {
                jumpedDown = true;
            }
        }

        LayerMask oneWayPlatformMask = cctrlr.oneWayPlatformMask;
        float rayDistance = 0.5f;
        int numPlatformsBelow = 0;
        int rayCount = 2;
        // Casts rayCount + 1 rays (t = 0, 0.5, 1 across the controller). The first one-way
        // platform hit within rayDistance is enough to allow dropping.
        for (int i = 0; i <= rayCount; i++)
        {
            float t = (float)i / rayCount;

            Debug.DrawRay(cctrlr.getRaycastOrigin(t), 1f * Vector3.down, Color.blue);

            RaycastHit2D rayhit = Physics2D.Raycast(cctrlr.getRaycastOrigin(t), Vector2.down, rayDistance, oneWayPlatformMask);
            if (rayhit.collider != null)
            {
                numPlatformsBelow++;
                break;
            }
        }
        if (numPlatformsBelow == 0)
        {
            jumpedDown = false;
        }

        // Air jump. NumJumps > 0 means a ground jump or wall jump was already used, and jumps stop
        // once NumJumps reaches MaxJumps.
        if (useJump && NumJumps > 0 && NumJumps < MaxJumps && soltou && cInput.GetKey(JumpKey) && !jumpedDown && !wallSliding) //pulos na aere limitados pela questão soltou e o de jumps mas esse de jumps só tem de serfeito para verificar caso double jump
        {
            soltou = false; //jump odem ser provocado independento da tecla ser soltada só para tirar o problema de ainda ser possível pular mas depois soltar a tecla
            // Launch speed for a given height under constant gravity, v = sqrt(2 * h * -gravity).
            // With 3.025 and -25 that is sqrt(151.25) ≈ 12.3. Gravity must stay negative or the
            // root is NaN.
            velocity.y = Mathf.Sqrt(2f * jumpHeight * -gravity);
            jumpedAny = true;
            
            if (OnStartJump != null)
                OnStartJump();

            if (OnStartJumpInAir != null)
                OnStartJumpInAir();

            NumJumps++;
            JumpCanAscent = true;
            jumpTime = 0f;

            if(onDash) { 
                onDash = false;
                if(OnDashEnd != null) OnDashEnd();
            }
        }

       

        // Jump after walking off a ledge: no jump used yet and past the 0.1 s grace window. It
        // needs MaxJumps of at least 2 and sets NumJumps to 2, so with the default it is the only
        // air jump left.
        if (useJump && NumJumps == 0 && NumJumps < MaxJumps -1 && airTime >= 0.1f && soltou && cInput.GetKey(JumpKey) && !jumpedDown && !wallSliding && !cctrlr.isGrounded && !onStair)
        {
            Debug.Log("caso extra");
            soltou = false;
            velocity.y = Mathf.Sqrt(2f * jumpHeight * -gravity);
            jumpedAny = true;

            if (OnStartJump != null)
                OnStartJump();

            if (OnStartJumpInAir != null)
                OnStartJumpInAir();

			NumJumps = 2;
            JumpCanAscent = true;
            jumpTime = 0f;

            if (onDash)
            {
                onDash = false;
                if (OnDashEnd != null) OnDashEnd();
            }
        }

        // Grace window: a ground jump is still accepted up to 0.1 s after leaving the ground,
        // since airTime is only zeroed while grounded. Each jump branch clears soltou, so only one
        // of the three fires per press.
        if (useJump && airTime < 0.1f && soltou && cInput.GetKey(JumpKey) && !jumpedDown) 
        {
            soltou = false; 
            velocity.y = Mathf.Sqrt(2f * jumpHeight * -gravity);
            jumpedAny = true;

            if(OnStartJump != null)
                OnStartJump();

			NumJumps = 1;
			JumpCanAscent = true;
			jumpTime = 0f;

			if(onDash) { 
				onDash = false;
				if(OnDashEnd != null) OnDashEnd();
			}
		}
			

        if (JumpCanAscent)
        {
            jumpTime = jumpTime + Time.deltaTime;
            if (jumpTime > jumpAscentTime)
            {
                jumpTime = 0f;
                JumpCanAscent = false;
            }
        }

        crouched = false;
        if (useCrouch && !jumpedAny && cctrlr.isGrounded && cInput.GetKey(DownKey))
        {
            crouched = true;
            if(onDash) { 
                onDash = false;
                if(OnDashEnd != null) OnDashEnd();
            }
        }

        bool running = false;
		if (useRun && !crouched && cInput.GetKey(RunKey)) {
            running = true;
		}

        bool dashKeyPressed = cInput.GetKeyDown (DashKey);
        bool CheckDoubleTapWork = false;

        float multiplier = 1f;
        // Only left and right double taps start a dash.
        CheckDoubleTapWork = tappedLeft || tappedRight;

        if (useDash)
        {
            if (CheckDoubleTapWork || dashKeyPressed)
            {
                // A dash only starts on the ground, off a ladder, and when not already dashing.
                if (!onDash && !onStair && cctrlr.isGrounded)
                {
                    onDash = true;
                    dashTimer = 0;
                    if(OnDashStart != null) OnDashStart();
                }
            }
        }	

		if (onDash) {
			dashTimer += Time.deltaTime;
            if (OnDashing != null) OnDashing();

            // Running is forced off so the dash speed, walkSpeed * dashMultiplier = 4 * 2.5 = 10,
            // is used instead of runSpeed.
            if(running) running = false;

            if (dashTimer > dashTime) {
				onDash = false;
                if(OnDashEnd != null) OnDashEnd();
			} else {
                multiplier = dashMultiplier;
			}


			// tappedLeft and tappedRight clear when their key is released. Letting go of the tapped
			// direction ends the dash unless the dash key is held.
			if (velocity.x < 0 && !tappedLeft && !cInput.GetKey(DashKey)) {
				onDash = false;
				if(OnDashEnd != null) OnDashEnd();
			}
			if (velocity.x > 0 && !tappedRight && !cInput.GetKey(DashKey)) {
				onDash = false;
				if(OnDashEnd != null) OnDashEnd();
			}
		}
		// apply horizontal speed smoothing it
		var smoothedMovementFactor = cctrlr.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		
        if (onDash)
        {
            int CurrentFacing = (transform.localScale.x > 0) ? 1 : -1;
            // Lerp clamps t to 1. At 60 fps t = 20 / 60 ≈ 0.33 on the ground, so speed closes a
            // third of the gap per frame; below 20 fps it snaps.
            velocity.x = Mathf.Lerp(velocity.x, CurrentFacing *( walkSpeed * multiplier), Time.deltaTime * smoothedMovementFactor);
        } else if (!crouched)
        {
            // runSpeed applies only on the ground. In the air the target falls back to walkSpeed *
            // multiplier.
            velocity.x = Mathf.Lerp(velocity.x, normalizedHorizontalSpeed * ((running && cctrlr.isGrounded) ? runSpeed : (walkSpeed * multiplier)), Time.deltaTime * smoothedMovementFactor);
        }
        else
        {
			velocity.x = Mathf.Lerp (velocity.x, 0f, crouchStopFactor * Time.deltaTime);
		}

        // apply gravity before moving
     
        if (useGravity)
        {
            if (JumpCanAscent && cInput.GetKey(JumpKey))
            {
                // While JumpCanAscent is set and jump is held, only 10% of gravity applies: -25 *
                // 0.1 = -2.5 per second, for up to jumpAscentTime (0.2 s). Holding jump gives a
                // higher arc.
                velocity.y += gravity * jumpAscentGravityReduction* Time.deltaTime;
            }
            else
            {
                velocity.y += gravity * Time.deltaTime;
            }
            
        }

        if (wallSliding) { 
			// Keeps 90% of vertical speed each frame while touching the wall. OnSliding gets the
			// opposite of the input direction.
			velocity.y *= wallSlideReduction;
			if(OnSliding != null) {				
				OnSliding((int)(-normalizedHorizontalSpeed));
			}
		}
		// deslizar só parede

        if(extraVelocity.x != 0)
            velocity.x = extraVelocity.x;
        if (extraVelocity.y != 0)
            velocity.y = extraVelocity.y;

        // extraVelocity from a wall jump replaces the computed velocity for one Update only.
        // Clearing it here keeps it from repeating.
        extraVelocity.x = extraVelocity.y = 0;;
		
        // The exit check runs before the enter check, so holding Up on the ground re-enters the
        // ladder in the same frame.
        if (!checkStair || cctrlr.isGrounded)
        {
            if (onStair && OnExitLadder != null) OnExitLadder();
            onStair = false;
        }

		if (!onStair && checkStair && cInput.GetKey(UpKey))
        {
            onStair = true;
            Debug.Log("subir escada!!");
            if (OnEnterLadder != null) OnEnterLadder();
        }
			
        if (onStair)
        {
            if (soltou == true && cInput.GetKey(JumpKey))
            {
                onStair = false;
                soltou = false;
                // Jumping off with the Vertical axis pushed down gives zero launch speed, so the
                // player just lets go.
                velocity.y = Mathf.Sqrt(2f * jumpHeight * -gravity * (cInput.GetAxis("Vertical")<0? 0 : 1));
                jumpedAny = true;
                if (OnStartJump != null)
                    OnStartJump();
                if (OnExitLadder != null)
                    OnExitLadder();

            }
            else
            {
                velocity.x = 0;
                velocity.y = cInput.GetAxis("Vertical") * StairClimbSpeed;
                // Eases the player toward the ladder's x at 10 * deltaTime per frame.
                transform.position = Vector3.Lerp(transform.position, new Vector3(stairCenterX, transform.position.y, transform.position.z), 10f * Time.deltaTime);
            }

        }


        bool droppedDown = false;
        // Needs a fresh jump press. It nudges down by skinWidth before the main move, which also
        // gets droppedDown. Velocity gets ten times one frame of gravity: at 60 fps, about -4.2.
        if (soltou && jumpedDown && cctrlr.isGrounded)
        {
            Debug.Log("down!!");
            droppedDown = true;
            soltou = false;
            velocity.y += 10*gravity * Time.deltaTime;

            cctrlr.move(-Vector3.up * cctrlr.skinWidth, true);

            if(OnStartJumpDown != null)
                OnStartJumpDown();

            if (crouched)
                crouched = false;
        }

        if(crouched)
        {
            if (OnCrouch != null)
                OnCrouch();
        }

        animState.onGround = cctrlr.isGrounded;
		animState.walljump = walljumped;
        // Read before this frame's move, so these hold the result of the previous move.
        animState.velocity = cctrlr.velocity;
        animState.velocityX = cctrlr.velocity.x;
        animState.velocityY = cctrlr.velocity.y;
        animState.jumped = jumpedAny;
        animState.jumpedDown = droppedDown;
        animState.normSpeedX = normalizedHorizontalSpeed;
        animState.running = running;
        // walljumped and wallSliding last one frame. The collision handler sets them again while
        // the contact holds.
        walljumped = false;
        animState.wallSliding = wallSliding;
        wallSliding = false;
        animState.crouch = crouched;
        animState.onStair = onStair;
        animState.onDash = onDash;

        // Only falling speed is capped. Upward speed is not.
        if (velocity.y < -maxVelocityY)
        {
            velocity.y = -maxVelocityY;
        }

        cctrlr.move(velocity * Time.deltaTime, droppedDown);
    }

	/// <summary>
	/// Each later Play call here replaces an earlier one, so priority runs Fall, Jump, Sliding,
	/// Stair, then the ground states.
	/// </summary>
	void LateUpdate() {
		if (animState.onGround) {
			if (animState.crouch) {
				anim.Play (Animator.StringToHash ("Crouch"));
			} else if (Mathf.Abs (animState.normSpeedX) > 0.1f) {

                if (animState.onDash)
                {
                    anim.Play(Animator.StringToHash("Dash"));
                }
                else if (animState.running) {
					anim.Play (Animator.StringToHash ("Run"));
				} else {
					anim.Play (Animator.StringToHash ("Walk"));
				}

			} else {
				anim.Play (Animator.StringToHash ("Idle"));
			}
		}
		if (animState.onStair) {
			anim.Play (Animator.StringToHash ("Stair"));
		}
		if (animState.wallSliding) {			
			anim.Play (Animator.StringToHash ("Sliding"));
		}

		if (animState.walljump) {
			anim.Play (Animator.StringToHash ("Jump"));
		}
		if (animState.jumped) {
			anim.Play (Animator.StringToHash ("Jump"));
		}
		if (animState.jumpedDown) {
			anim.Play (Animator.StringToHash ("Fall"));
		}
	}

    #region [Verificação de Toque Duplo]
    //Verificação de toque duplo
    float lastPressedTimeLeft = -10000, lastPressedTimeRight = -10000, lastPressedTimeUp = -10000, lastPressedTimeDown = -10000;
    bool tappedLeft, tappedRight, tappedUp, tappedDown;

    /// <summary>
    /// tappedLeft is set when a second press comes within dashDoubleTapTime (0.2 s). It lasts only
    /// while a dash is active, and until the key is released. The -10000 start time keeps the first
    /// press from counting.
    /// </summary>
    bool CheckDoubleTapLeft(string key)
    {
        if (!onDash && tappedLeft)
        {
            tappedLeft = false;
        }

        //Checa se está pressionando a tecla
        bool isPressed = cInput.GetKeyDown(key);
        
        if (isPressed)
        {
            //Verifica a quanto tempo foi pressionada
            float currentTime = Time.time - lastPressedTimeLeft;

            //Se não faz tanto tempo o a tecla foi pressionada duas vezes
            if (currentTime < dashDoubleTapTime)

            {
                // The timestamp also moves on a double tap, so a third quick press counts again.
                lastPressedTimeLeft = Time.time;
                tappedLeft = true; //Done!
            }
            else
            {
                //Verifica o tempo que a tecla foi pressionada, essa verificação é usada para a próxima vez que o usuário pressionar a tecla
                lastPressedTimeLeft = Time.time;
            }
        }
        //Para saber quando a tecla for solta, para resetar a verificação.
        //Você pode remover essa verificação se você usar dash ou correr como uma Ação dependendo da duração que a tecla é pressionadada

        bool isReleased = cInput.GetKeyUp(key);

        if ((isReleased) && (tappedLeft))
        {
            tappedLeft = false; //Double tap works ONLY after that key has been released then it is properly pressed second time.
        }
        return tappedLeft;
    }

    bool CheckDoubleTapRight(string key)
    {
        if (!onDash && tappedRight)
        {
            tappedRight = false;
        }

        //Checa se está pressionando a tecla
        bool isPressed = cInput.GetKeyDown(key);

        if (isPressed)
        {
            //Verifica a quanto tempo foi pressionada
            float currentTime = Time.time - lastPressedTimeRight;

            //Se não faz tanto tempo o a tecla foi pressionada duas vezes
            if (currentTime < dashDoubleTapTime)
            {
                lastPressedTimeRight = Time.time;
                tappedRight = true; //Done!
            }
            else
            {
                //Verifica o tempo que a tecla foi pressionada, essa verificação é usada para a próxima vez que o usuário pressionar a tecla
                lastPressedTimeRight = Time.time;
            }
        }
        //Para saber quando a tecla for solta, para resetar a verificação.
        //Você pode remover essa verificação se você usar dash ou correr como uma Ação dependendo da duração que a tecla é pressionadada

        bool isReleased = cInput.GetKeyUp(key);

        if ((isReleased) && (tappedRight))
        {
            tappedRight = false; //Double tap works ONLY after that key has been released then it is properly pressed second time.
        }
        return tappedRight;
    }

    bool CheckDoubleTapUp(string key)
    {
        if (!onDash && tappedUp)
        {
            tappedUp = false;
        }

        //Checa se está pressionando a tecla
        bool isPressed = cInput.GetKeyDown(key);

        if (isPressed)
        {
            //Verifica a quanto tempo foi pressionada
            float currentTime = Time.time - lastPressedTimeUp;

            //Se não faz tanto tempo o a tecla foi pressionada duas vezes
            if (currentTime < dashDoubleTapTime)

            {
                lastPressedTimeUp = Time.time;
                tappedUp = true; //Done!
            }
            else
            {
                //Verifica o tempo que a tecla foi pressionada, essa verificação é usada para a próxima vez que o usuário pressionar a tecla
                lastPressedTimeUp = Time.time;
            }
        }
        //Para saber quando a tecla for solta, para resetar a verificação.
        //Você pode remover essa verificação se você usar dash ou correr como uma Ação dependendo da duração que a tecla é pressionadada

        bool isReleased = cInput.GetKeyUp(key);

        if ((isReleased) && (tappedUp))
        {
            tappedUp = false; //Double tap works ONLY after that key has been released then it is properly pressed second time.
        }
        return tappedUp;
    }
    bool CheckDoubleTapDown(string key)
    {
        if (!onDash && tappedDown)
        {
            tappedDown = false;
        }

        //Checa se está pressionando a tecla
        bool isPressed = cInput.GetKeyDown(key);

        if (isPressed)
        {
            //Verifica a quanto tempo foi pressionada
            float currentTime = Time.time - lastPressedTimeDown;

            //Se não faz tanto tempo o a tecla foi pressionada duas vezes
            if (currentTime < dashDoubleTapTime)

            {
                lastPressedTimeDown = Time.time;
                tappedDown = true; //Done!
            }
            else
            {
                //Verifica o tempo que a tecla foi pressionada, essa verificação é usada para a próxima vez que o usuário pressionar a tecla
                lastPressedTimeDown = Time.time;
            }
        }
        //Para saber quando a tecla for solta, para resetar a verificação.
        //Você pode remover essa verificação se você usar dash ou correr como uma Ação dependendo da duração que a tecla é pressionadada

        bool isReleased = cInput.GetKeyUp(key);

        if ((isReleased) && (tappedDown))
        {
            tappedDown = false; //Double tap works ONLY after that key has been released then it is properly pressed second time.
        }
        return tappedDown;
    }
    #endregion
    /// <summary>
    /// Snapshot written at the end of Update and read in LateUpdate to pick the animation.
    /// </summary>
    public class AnimState
    {
        public bool onGround;
        public float normSpeedX;
        public Vector3 velocity;
        public float velocityX;
        public float velocityY;
        public bool jumped;
        public bool jumpedDown;
		public bool walljump;
		public bool wallSliding;
		public bool running;
        public bool crouch;
        public bool onStair;
        public bool onDash;
    }
}
