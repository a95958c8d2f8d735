using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class JobTests
{
	/// <summary>
	/// Last line of each frame: panel closed, or open with cursor freed and camera and controller
	/// off.
	/// </summary>
	const string Closed = "cursor Locked False camera True controller True", Open = "cursor None True camera False controller False";

	static string Play(string input, string config = null)
	{
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), bin = AppDomain.CurrentDomain.BaseDirectory;
		// Fresh folder per run; the config path is relative to the working directory and named
		// after the plug-in GUID.
		Directory.CreateDirectory(folder + "/BepInEx/config");
		if (config != null)
			File.WriteAllText(folder + "/BepInEx/config/Advanced_Pickaxe.cfg", config);
		ProcessStartInfo start = new ProcessStartInfo("mono", $"\"{bin}/Game.exe\" \"{bin}/AdvancedPickaxe.dll\"") { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process game = Process.Start(start))
		{
			game.StandardInput.Write(input);
			// Closing input ends the game's read loop, so ReadToEnd returns.
			game.StandardInput.Close();
			return game.StandardOutput.ReadToEnd();
		}
	}

	[Theory]
	[InlineData(null, "dig radius 1.5 offset -0.5 ")]
	[InlineData("[General]\nMod_Enable = false\n", "dig radius 2 offset -0.5 ")]
	public void ModEnableDecidesWhetherDigsChange(string config, string dig)
	{
		Assert.Contains(dig, Play("dig 4 4 digg\n", config));
	}

	[Fact]
	public void RightMouseWithPickaxeOpensPanelAndEachCloseRestores()
	{
		string output = Play("key Mouse1\nequip club\nkey Mouse1\nequip pickaxe_bronze\nkey Mouse1\nkey Escape\nkey Mouse1\nclick X\nkey Mouse1\nkey Mouse1\n");
		// One entry per input line: neither an empty hand nor a club opens the panel.
		Assert.Equal(new[] { Closed, Closed, Closed, Closed, Open, Closed, Open, Closed, Open, Closed }, output.Split('\n').Where(line => line.StartsWith("cursor")));
		Assert.Contains("window Pickaxe", output);
	}

	[Fact]
	public void SlidersShowTheirValueAndButtonsTurnGreenWhenOn()
	{
		// The trailing empty line adds a frame that shows the clicked button; 40 and 12 land on
		// the sliders' maxima, 30 and 10.
		string output = Play("equip pickaxe_bronze\nkey Mouse1\nslider 0 40\nslider 1 12\nclick Ignore World Limit\\n(test)\n\n");
		Assert.EndsWith("label Pickaxe AOE: 30\nlabel Pickaxe Depth: 10\nbutton Ignore World Limit\\n(test) green\nbutton Reverse Pickaxe red\n" + Open + "\n", output);
		Assert.Contains("button Ignore World Limit\\n(test) red", output);
	}

	[Theory]
	[InlineData("dig 4 4 digg", "dig radius 2.5 offset -2.5 row 30 30 27.5 27.5 27.5 27.5 27.5 30 30")]
	[InlineData("click Reverse Pickaxe\ndig 4 4 digg", "dig radius 2.5 offset 2.5 row 30 30 32.5 32.5 32.5 32.5 32.5 30 30")]
	[InlineData("dig 4 4 road", "dig radius 2 offset -0.5 row 30 30 29.5 29.5 29.5 29.5 29.5 30 30")]
	public void PickaxeDigTakesPanelSettingsAndHoeDigIsLeftAlone(string actions, string dig)
	{
		Assert.Contains(dig, Play("equip pickaxe_bronze\nkey Mouse1\nslider 0 2\nslider 1 3\n" + actions + "\n"));
	}

	[Theory]
	[InlineData("water 15\ndig 4 4 digg", "row 30 30 30 9.5 9.5 9.5 30 30 30")]
	[InlineData("water 14\ndig 4 4 digg", "row 30 30 30 29.5 29.5 29.5 30 30 30")]
	[InlineData("water 20\nclick Reverse Pickaxe\ndig 4 4 digg", "row 30 30 30 40.5 40.5 40.5 30 30 30")]
	[InlineData("water 20\ndig 4 4 digg\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\ndig 2 12 road\ndig 8 12 road", "row 9.5 9.5 9.5 9.5 9.5 30 29.5 29.5 29.5 29.5 29.5 30")]
	public void IgnoreWorldLimitRewritesHeightsForThirtyFrames(string actions, string row)
	{
		Assert.Contains(row, Play("equip pickaxe_bronze\nkey Mouse1\nclick Ignore World Limit\\n(test)\n" + actions + "\n"));
	}
}
