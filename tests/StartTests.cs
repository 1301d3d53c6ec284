/*
 * Feeds 300 "Right" lines to Program.Main through Console input and expects the log to show one
 * key taken with the door closed before the door opens.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class StartTests : Scene
{
	[Fact]
	public void HoldingRightTakesTheKeyAndOpensTheDoor()
	{
		Console.SetIn(new StringReader(string.Join("\n", Enumerable.Repeat("Right", 300))));
		Program.Main();
		string[] lines = log.ToString().Split('\n');
		int key = Array.FindIndex(lines, l => l.Contains("keys 1 door closed"));
		int door = Array.FindIndex(lines, l => l.Contains("keys 1 door open"));
		Assert.InRange(key, 0, door - 1);
	}
}
