// Job 16: the tutorial, entered from the level menu of either mode, typed as a player would.
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// Returns the text before the first slash on the one screen line containing "/Picture [", so
	/// "Step2/Picture [...]" gives "Step2"; Single throws unless exactly one such line exists.
	/// </summary>
	static string Step() { return Engine.Screen().Split('\n').Single(l => l.Contains("/Picture [")).Split('/')[0]; }

	[Fact]
	public void StepsGoBothWaysWhenReadyAndLeavingReturnsToTheLevelMenuOfTheMode()
	{
		var s = MenuTests.Menu();
		foreach (var mode in new[] { "LevelMenu", "LevelMenuEndless" })
		{
			// Story uses button2 and endless uses button3; button8 opens the tutorial.
			MenuTests.Go(s, "MainMenu_button1", mode == "LevelMenu" ? "StoryOrFreeMenu_button2" : "StoryOrFreeMenu_button3", mode + "_button8");
			s.Execute("wait 1");
			Assert.Equal("Step1", Step());
			s.Execute("click Back");
			s.Execute("click Next");
			s.Execute("click Next");
			s.Execute("wait 1");
			Assert.Equal("Step2", Step());
			// Two steps forward and one back takes Step2 to Step3.
			MenuTests.Go(s, "Next", "Next", "Back");
			Assert.Equal("Step3", Step());
			MenuTests.Go(s, "Exit");
			s.Execute("wait 1");
			Assert.Equal(mode, LevelTests.Find<GUIManager>().GetActualMenu().ToString());
			Assert.Contains(mode + "/" + mode + "_button8 \"Tutorial\"", Engine.Screen());
			// Backs out so the next mode starts again from MainMenu_button1.
			MenuTests.Go(s, mode + "_button9", "StoryOrFreeMenu_button4");
		}
	}
}
