// The start: plays one small level from standard input (filled by the start issue).
public static class Program
{
	public static void Main()
	{
	}
}
