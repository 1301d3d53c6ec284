/*
 * Checks BaseBehavior's static message bus. A message sent by name reaches the listeners
 * registered for it, including a component on a listener's child. Removing or clearing listeners
 * stops delivery, and a send with no listeners is logged.
 */
using UnityEngine;
using Xunit;

public class MessageBusTests : Scene
{
	[Fact]
	public void ListenersGetTheArgumentInTheirPrivateMethodAlsoOnAChild()
	{
		GameObject cam = new GameObject("cam");
		AdjustZoom zoom = cam.AddComponent<AdjustZoom>();
		GameObject rig = new GameObject("rig");
		AdjustZoom childZoom = Child(rig, "child").AddComponent<AdjustZoom>();
		BaseBehavior.ClearListeners();
		BaseBehavior.AddListener(cam, "CameraZoomPlayerControls");
		BaseBehavior.AddListener(rig, "CameraZoomPlayerControls");

		BaseBehavior.MySendMessage("CameraZoomPlayerControls", false, null);

		Assert.False(zoom.PlayerControlsZoom);
		Assert.False(childZoom.PlayerControlsZoom);

		BaseBehavior.RemoveListener(rig, "CameraZoomPlayerControls");
		// Only cam hears true now; the child of the removed rig keeps false.
		BaseBehavior.MySendMessage("CameraZoomPlayerControls", true, null);
		Assert.True(zoom.PlayerControlsZoom);
		Assert.False(childZoom.PlayerControlsZoom);

		BaseBehavior.ClearListeners();
		BaseBehavior.MySendMessage("CameraZoomPlayerControls", false, null);
		Assert.True(zoom.PlayerControlsZoom);
		Assert.Contains("Mensagem não cadastrada: CameraZoomPlayerControls", log.ToString());
	}
}
