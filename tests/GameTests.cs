using Xunit;

// The tests share the scene's static state, so they stay in one class and run one at a time.
public class GameTests
{
	[Fact]
	public void EaseOutHoldsItsEndsAndEasesBetween()
	{
		Assert.Equal(2f, Utility.easeOut(2f, 10f, 0f));
		Assert.Equal(10f, Utility.easeOut(2f, 10f, 1f));
		Assert.Equal(2f, Utility.easeOut(2f, 10f, -1f));
		Assert.Equal(10f, Utility.easeOut(2f, 10f, 2f));
		Assert.Equal(0.75f, Utility.easeOut(0f, 1f, 0.5f));
	}
}
