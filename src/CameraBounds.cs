/*
 * Defines a rectangle, centred horizontally on this object with its bottom edge at the object's y,
 * whose limits other code reads as camera bounds. It also outlines the same rectangle in the
 * editor.
 */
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
		// Width / 2 is integer division, so Width 641 at x 0 gives -320 and 320. The limits are
		// computed once, so moving the object later leaves them unchanged.
		MinX = base.transform.position.x - Width / 2;
		MinY = base.transform.position.y;
		MaxX = base.transform.position.x + Width / 2;
		MaxY = base.transform.position.y + Height;
	}

	private void OnDrawGizmos()
	{
		float minX = base.transform.position.x - Width / 2;
		float minY = base.transform.position.y;
		float maxX = base.transform.position.x + Width / 2;
		float maxY = base.transform.position.y + Height;
		Vector3 bottomLeft = new Vector3(minX, minY, 0f);
		Vector3 bottomRight = new Vector3(maxX, minY, 0f);
		Vector3 topRight = new Vector3(maxX, maxY, 0f);
		Vector3 topLeft = new Vector3(minX, maxY, 0f);
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine(bottomLeft, bottomRight);
		Gizmos.DrawLine(bottomRight, topRight);
		Gizmos.DrawLine(topRight, topLeft);
		Gizmos.DrawLine(topLeft, bottomLeft);
	}
}
