/*
 * Moves the child named bloco between an origin offset from its placed position and that placed
 * position. While a player entity overlaps this entity, the block eases to the placed spot;
 * otherwise it eases back to the origin. Each switch restarts the timer from the block's current
 * position and plays the AudioSource, so a reversal mid-move continues smoothly.
 */
using UnityEngine;

[RequireComponent(typeof(DPEntity))]
public class MoveParaPosicaoQuandoPerto : MonoBehaviour {
	
	
	private Vector3 Origem;
	public Vector3 OrigemOffset = Vector3.zero;
	private Vector3 Destino;
	private Vector3 Inicio;
	
	private DPEntity player;
	
	/// <summary>
	/// Starting above time's default keeps the block parked at Origem until the first switch.
	/// </summary>
	private float timer = 4;
	public float time = 3.0f;
	
	private bool ativa;
	
	public EasingType easingType;
	private Tools.EaseFunction func = Tools.linear;
	
	private	DPEntity dpe;
	private DPEntity realBlock;

	private string[] tipos = new string[]{"player"};
	
	void Start () 
	{
		func = Tools.getEase(easingType);
		
		realBlock = transform.Find("bloco").GetComponent<DPEntity>();
		
		dpe = GetComponent<DPEntity>();
		player = DPEngine.GetInstance("player");
		
		Destino = realBlock.transform.position;
		Origem = Destino + OrigemOffset;
		Inicio = Origem;
		
		realBlock.transform.position =Origem;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(player==null)
			return;
		
		if(dpe.CollideTypes(tipos, dpe.x, dpe.y)!=null)
		{
			if(!ativa)
			{
				timer= 0;
				Inicio = realBlock.transform.position;
				GetComponent<AudioSource>().Play();
			}
			
			ativa = true;
		}
		else
		{
			if(ativa)
			{
				timer= 0;
				Inicio = realBlock.transform.position;
				GetComponent<AudioSource>().Play();
			}
			ativa = false;
		}
		
		
		if(ativa)
		{
			MoveParaDestino();
		}
		else
		{
			MoveParaOrigem();
		}
	}
	
	private void MoveParaDestino()
	{
		timer+= Time.deltaTime;
		// Example: with time 3 and timer 1.5, t is 0.5, which passes through the easing function
		// before the Lerp.
		float t = timer/time;
		// Once past time, the block snaps exactly to the end point, avoiding easing overshoot from
		// t above 1.
		if(timer > time)
		{
			realBlock.transform.position = Destino;
			return;
		}
		
		realBlock.transform.position = Vector3.Lerp(Inicio,Destino,func(t));
	}
	
	private void MoveParaOrigem()
	{
		timer+= Time.deltaTime;
		float t = timer/time;
		
		if(timer > time)
		{
			realBlock.transform.position = Origem;
			return;
		}
		
		realBlock.transform.position = Vector3.Lerp(Inicio,Origem,func(t));
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(transform.Find("bloco").transform.position+OrigemOffset, 8.0f);
	}
}
