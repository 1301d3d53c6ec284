/// <summary>The cInput action names that a player's controller reads.</summary>
[System.Serializable]
public class PlayerControlsConfig
{
	public string Up = "Up";
	public string Down = "Down";
	public string Left = "Left";
	public string Right = "Right";
	public string Jump = "Jump";
	public string Dash = "Dash";
	public string Run = "Run";
}
