using UnityEngine;

[RequireComponent(typeof(DPEntity))]
public class CameraBounds : MonoBehaviour
{
	[HideInInspector]
	public float MinX;

	[HideInInspector]
	public float MaxX = 2048f;

	[HideInInspector]
	public float MinY;

	[HideInInspector]
	public float MaxY = 1024f;

	private DPEntity dpe;

	[Header("Ajuste o DPE para ser a hitbox")]
	public int Width = 640;

	public int Height = 180;

	private void Start()
	{
		dpe = GetComponent<DPEntity>();
		dpe.type = "CameraBounds";
		MinX = base.transform.position.x - (float)(Width / 2);
		MinY = base.transform.position.y;
		MaxX = base.transform.position.x + (float)(Width / 2);
		MaxY = base.transform.position.y + (float)Height;
	}

	private void OnDrawGizmos()
	{
		float num = base.transform.position.x - (float)(Width / 2);
		float y = base.transform.position.y;
		float num2 = base.transform.position.x + (float)(Width / 2);
		float num3 = base.transform.position.y + (float)Height;
		Vector3 vector = new Vector3(num, y, 0f);
		Vector3 vector2 = new Vector3(num2, y, 0f);
		Vector3 vector3 = new Vector3(num2, num3, 0f);
		Vector3 vector4 = new Vector3(num, num3, 0f);
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine(vector, vector2);
		Gizmos.DrawLine(vector2, vector3);
		Gizmos.DrawLine(vector3, vector4);
		Gizmos.DrawLine(vector4, vector);
	}
}
