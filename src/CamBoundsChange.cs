/*
 * Swaps the followed camera's bounds to newBounds while this entity collides with a "player"
 * entity, applying them only when they differ from the current ones.
 */
using UnityEngine;

public class CamBoundsChange : MonoBehaviour
{
	public CameraFollowTarget cam;

	public CameraBounds newBounds;

	private DPEntity dpe;

	private void Start()
	{
		dpe = GetComponent<DPEntity>();
	}

	private void Update()
	{
		if (!(newBounds == null) && dpe.Collide("player", dpe.x, dpe.y) != null)
		{
			Debug.Log("Colidiu com player");
			if (cam.camBounds != newBounds)
			{
				Debug.Log("mudou para " + newBounds);
				cam.camBounds = newBounds;
				cam.SetCameraBoundsRect(newBounds);
			}
		}
	}
}
