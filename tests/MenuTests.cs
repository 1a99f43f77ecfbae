using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TitleTapOpensTheMapScreen()
	{
		Play.Start();
		Assert.True(Play.Drew("\"COUNTER SNIPER SHOOT\""));
		Assert.True(Play.Drew("\"TAP TO START\""));
		Play.Tap(500, 300);
		Assert.True(Play.Heard("button"));
		Assert.Equal(1, MainMenu.lever);
		Assert.True(Play.Drew("scenea"));
	}
}
