using Xunit;

public class FumoTest
{
	[Fact]
	public void OgniScenaParte()
	{
		foreach (string s in Scene.scene.Keys) { Gioco.Carica(s); Gioco.Fai("frames 5"); }
	}
}
