/// <summary>
/// Names the curves that Tools.getEase turns into a function of t.
/// </summary>
public enum EasingType
{
	Linear,
	QuartIn,
	Rand
}
