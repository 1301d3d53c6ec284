/*
 * A moving one-way platform that travels between pontoA and pontoB, both relative to its start
 * position. Update runs the state machine and slows the platform near either end. MoveBy
 * accumulates fractional steps so the transform shifts by whole units, and LateUpdate rounds the
 * position again. FixedUpdate first releases an attached player that no longer touches the
 * platform one unit up in y, then parents a player that lands from above. Reaching B switches to
 * endState2, and a Stopped end fires OnEnd.
 */
using UnityEngine;

[AddComponentMenu("DP2/Level Platform")]
[RequireComponent(typeof(DPEntity))]
public class PlataformaMove : MonoBehaviour {

	public float speed = 50.0f;
	public Vector3 pontoA = new Vector3(0, 100, 0);
	public Vector3 pontoB = new Vector3(0, 0, 0);
	public PlatformState	currentState = PlatformState.GoingToA;
	int state=0;
	int endState=0;
	public PlatformState endState2 = PlatformState.GoingToA;
    float distanceToReduceSpeed = 20.0f;
	
	public delegate void EndPlatform();
    public event EndPlatform OnEnd;
	
	public enum PlatformState
	{
		Stopped = 0,
		GoingToA = 1,
		GoingToB = 2			
	}
	
	Vector3 startPos;
	Transform tranf;
	Animator anim;
	
	private DPEntity attachedEntity;
	private DPEntity entity;
	private DPEntity player;
	
	public AudioClip platformMove;
	public AudioClip platformEnd;

	private SpriteRenderer sp;
	
	// Use this for initialization
	void Start () {
		
		tranf = transform;
		anim = GetComponent<Animator>();
		entity = GetComponent<DPEntity>();
		// The entity type is overwritten at runtime, replacing any value set on the DPEntity.
		entity.type = "OneWayPlatform";
		
		attachedEntity = null;
		
		player = DPEngine.GetInstance("player");
		
		startPos = tranf.position;
	}
	
	public void SetColor(Color cor)
	{
		GetComponent<SpriteRenderer>().color = cor;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		transform.position = new Vector3(
			Mathf.RoundToInt(transform.position.x), 
			Mathf.RoundToInt(transform.position.y), 
			Mathf.RoundToInt(transform.position.z)
		);

		
	}
	
	//detaches attached entities
	void Detach()
	{
		if(attachedEntity!=null)
		{
			attachedEntity.transform.parent = null;
			attachedEntity = null;
		}
	}
	
	void CheckDetach()
	{
		// Detaching happens when the attached entity no longer collides with the platform shifted
		// one unit in y.
		if (attachedEntity != null && entity.CollideWith(attachedEntity, entity.x, entity.y + 1) == null)
		{
			Detach();
		}
	}
	
		
	void CheckCollision()
	{	
		//player collision
		player = entity.Collide("player", entity.x, entity.y + HeightTolerance);
		if(player != null)
		{
			
			PlatformControllerPhysics controller = player.GetComponent<PlatformControllerPhysics>();
			// Only a player that is falling or resting, with its bottom at or above the platform's
			// bottom, is picked up. A player rising through the platform is left alone.
			if (controller.Velocity.y <= 0 && player.bottom >= entity.bottom)
			{
				// Pushes the player one unit at a time until it no longer overlaps, then parents
				// it so it rides along with the platform's translations.
				while (entity.CollideWith(player, entity.x, entity.y) != null) {player.y ++;}
				player.transform.parent = this.gameObject.transform;
				attachedEntity = player;	
			}
			
		}
	}
	
	int HeightTolerance = 8;
	
	static int sign(float value)
	{
		return value < 0 ? -1 : value > 0 ? 1 : 0;
	}

    float _moveX;
    float _moveY;

    private void FixedUpdate()
    {
		CheckDetach();
		
		CheckCollision();
    }

	// Update is called once per frame
	void Update()
	{
		if(currentState == PlatformState.GoingToA)
		{
			anim.SetInteger("state", 1);
			
			Vector3 targetDir = (pontoA+startPos) - tranf.position;
			Vector3 fromDir = (pontoB+startPos) - tranf.position;

			// Arrival counts within 2 units; the platform then heads toward B.
			if (targetDir.magnitude < 2.0f)
			{
				state = 1;
				currentState = PlatformState.GoingToB;
			}
			else
			{
				// The speed factor is the distance to the nearer end, clamped to 0.2..20 and
				// divided by 20. Example: 5 units from an end gives 0.25 of speed. The minimum of
				// 0.01 keeps the platform from stalling.
				float multiplicator = Mathf.Clamp(targetDir.magnitude, 0.2f, distanceToReduceSpeed) / distanceToReduceSpeed;
				float multiplicator2 = Mathf.Clamp(fromDir.magnitude, 0.2f, distanceToReduceSpeed) / distanceToReduceSpeed;
				multiplicator = Mathf.Min(multiplicator, multiplicator2);
				
				Vector3 newPos = Vector3.MoveTowards(tranf.position, pontoA+startPos, multiplicator * speed * Time.deltaTime) - tranf.position;
				
				MoveBy(newPos.x, newPos.y);
			}
		}
		else if (currentState == PlatformState.GoingToB)
		{
			anim.SetInteger("state", 2);

			Vector3 targetDir = (pontoB+startPos) - tranf.position;
			Vector3 fromDir = (pontoA+startPos) - tranf.position;

			if (targetDir.magnitude < 2.0f)
			{
				// If endState2 is GoingToA the platform loops; if it is Stopped it halts and the
				// block below fires OnEnd once.
				state = endState;
				currentState = endState2;

                if (endState2 == PlatformState.Stopped)
                {
                    anim.SetInteger("state", 0);
                    if(OnEnd != null)
                    {
                        OnEnd();
                    }
                }
			}
			else
			{
				float multiplicator = Mathf.Clamp(targetDir.magnitude, 0.2f, distanceToReduceSpeed) / distanceToReduceSpeed;
				float multiplicator2 = Mathf.Clamp(fromDir.magnitude, 0.2f, distanceToReduceSpeed) / distanceToReduceSpeed;
				multiplicator = Mathf.Min(multiplicator, multiplicator2);
				
				Vector3 newPos = Vector3.MoveTowards(tranf.position, pontoB+startPos, multiplicator * speed * Time.deltaTime) - tranf.position;

				MoveBy(newPos.x, newPos.y);
			}
		}
	}
	
	
	void MoveBy(float x, float y)
    {
        _moveX += x;
        _moveY += y;

        // Only whole units move, and the remainder carries over. Example: steps of 0.4 give 0.4
        // (no move), then 0.8 (move 1, keep -0.2), then 0.2 (no move).
        x = Mathf.RoundToInt(_moveX);
        y = Mathf.RoundToInt(_moveY);
        _moveX -= x;
        _moveY -= y;

        tranf.Translate(x, y, 0);
    }
    
	void OnDrawGizmos()
	{
		// In edit mode only, draws boxes of the entity's size at both ends, offset from its
		// Center, joined by a line.
		if(Application.isPlaying) return;
		Vector3 c = GetComponent<DPEntity>().Center;
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(c+pontoA, new Vector3(GetComponent<DPEntity>().width, GetComponent<DPEntity>().height,1));
		
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireCube(c+pontoB, new Vector3(GetComponent<DPEntity>().width, GetComponent<DPEntity>().height,1));
		
		Gizmos.DrawLine(c+pontoA,c+pontoB);
	}
}
