using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void ThrustFliesThroughTheFirstRingAndTheNextLevelStartsSixSecondsLater()
	{
		GameController controller = Play.StartGame();
		Engine.axes["Thrust"] = 1;
		Play.Until(() => controller.glevelPassed);
		float passed = Time.time;
		Assert.Equal(1, controller.level);
		Assert.Contains("play levelPassed", Play.output.ToString());
		Play.Until(() => controller.level == 2);
		Assert.InRange(Time.time - passed, 5, 7);
	}
}
