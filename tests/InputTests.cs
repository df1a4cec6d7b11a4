/*
 * Checks that taps and the Escape key during a level do nothing while messages to the CMS object
 * have turned user interaction off, and work again once it is turned back on.
 */
using Xunit;

public class InputTests : GameTest
{
	[Fact]
	public void TapsAndEscapeAreIgnoredWhileUserInteractionIsOff()
	{
		ToLevel("send ZenvirixCMS TurnOffUserInteraction", "tap");
		Assert.False(GlobalVariables.gameStarted);
		Play("send ZenvirixCMS TurnOnUserInteraction", "tap", "send ZenvirixCMS TurnOffUserInteraction", "key Escape");
		Assert.True(GlobalVariables.gameStarted);
		Assert.False(GlobalVariables.gamePaused);
		Play("send ZenvirixCMS TurnOnUserInteraction", "key Escape");
		Assert.True(GlobalVariables.gamePaused);
	}
}
