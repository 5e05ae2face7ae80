using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void Job01_Splash_FadesInShowsLoadplaneAndAsksForLogoscreenOnceAfterFourSeconds()
	{
		Fresh.Process();
		Host.Reset(1024, 768);
		Scenes.Register();
		Host.LoadLevel("splash");
		GameObject plane = GameObject.Find("pureplane");
		Host.Frames(15, 0.02f);
		Assert.Equal(0.6f, plane.renderer.material.color.a, 2);
		Host.Frames(130, 0.02f);
		Assert.False(GameObject.Find("loadplane"));
		Host.Frames(20, 0.02f);
		Assert.True(GameObject.Find("loadplane"));
		Assert.Empty(Host.LevelsAsked);
		Host.Frames(40, 0.02f);
		Assert.Equal(new[] { "logoscreen" }, Host.LevelsAsked);
	}
}
