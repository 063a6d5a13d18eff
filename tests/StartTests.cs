using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LaunchGivesANewPlayerAHundredLightsAndEscapeAsksToQuit()
	{
		StartMenu();
		Assert.Equal(100, Global.lightCount);
		Do("key Escape");
		Assert.Contains("quit", Get<Text>("UIRoot/Popup(Clone)/Message").text);
		Do("click UIRoot/Popup(Clone)/Buttons/1");
		Assert.True(EngineHost.QuitRequested);
	}
}
