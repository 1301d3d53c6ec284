/// <summary>
/// Names two orders, Sequential and Random, as plain enumeration values.
/// </summary>
public enum SetType
{
	Sequential,
	Random
}
