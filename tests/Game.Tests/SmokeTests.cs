using UnityEngine;
using Xunit;

public class SmokeTests
{
	[Fact]
	public void LaunchShowsTheMainMenu()
	{
		Run.Start();
		Assert.Contains("panel MainMenu(Clone)", Run.Look());
		Assert.Equal(0, Host.Errors);
	}
}
