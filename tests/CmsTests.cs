/*
 * Checks the CMS singleton in two directions. Its requests must come out as native calls, which
 * the AndroidJavaObject stub prints as "android: name(args)" lines. Messages sent back to it by
 * name must set its static flags and print their status lines. Each test reads the printed text
 * through Play, which also clears it, so an empty Play() discards what booting printed.
 */
using System.Linq;
using Xunit;

public class CmsTests : GameTest
{
	[Fact]
	public void RequestsReachTheNativeSideWithTheirArguments()
	{
		ZenvirixCMS cms = ZenvirixCMS.Instance;
		// This empty Play clears all output so far, so the Play at the end returns only what the
		// calls below printed.
		Play();
		cms.StartCMSAction("a");
		cms.ShowBanner("b");
		cms.HideBanner();
		cms.GetValueFromServer("o", "v");
		cms.GetCurrentTimeFromServer();
		cms.IsActionLoaded("c");
		cms.IsVideoReady(3);
		cms.ShowZenvirixCMSInterstial(4);
		cms.IsInterstitialReady(5);
		// The int overload of ShowBanner reaches the native side as showBanner() with no
		// arguments, as the expected list shows.
		cms.ShowBanner(6);
		// SetOptionID and SetFieldID print no native call. They store 10 and 83 for the
		// argument-less GetValueFromServer below, which sends getValueFromServer(10, 83). That is
		// why 14 calls give 12 expected lines.
		cms.SetOptionID(10);
		cms.SetFieldID(83);
		cms.GetValueFromServer();
		cms.GetValueFromServerWithValues(12, 100);
		// Substring(9) drops the nine characters of "android: ". Trim drops a trailing carriage
		// return where the console writes one.
		string[] calls = Play().Split('\n').Where(l => l.StartsWith("android: ")).ToArray();
		// The expected lines follow the call order one for one, so a native call that is missing,
		// extra or out of place fails here.
		Assert.Equal(new[] { "startAction(a)", "showBanner(b)", "hideBanner()", "getValue(o, v)", "getCurrentTimeFromServer()", "isActionLoaded(c)", "isVideoReady(3)", "ShowZenvirixCMSInterstitial(4)", "IsInterstitialReady(5)", "showBanner()", "getValueFromServer(10, 83)", "getValueFromServer(12, 100)" }, calls.Select(c => c.Substring(9).Trim()));
	}

	[Fact]
	public void ObsoleteGetValueWithValuesNeedsNoStoredIds()
	{
		// This runs on a fresh boot with no ids stored first, so only its own two arguments reach
		// the native call.
		ZenvirixCMS.Instance.GetValueFromServerWithValues(12, 100);
		Assert.Contains("android: getValueFromServer(12, 100)", Play());
	}

	[Fact]
	public void CallbacksSetTheirFlagsAndLogTheirStatus()
	{
		Assert.Contains("CMS je inicijalizovan :)", Play("send ZenvirixCMS onCMSReady true"));
		Assert.True(ZenvirixCMS.cmsReady);
		// True and false in the message set cmsReady either way, so the flag follows the last
		// message rather than latching.
		Play("send ZenvirixCMS onCMSReady false");
		Assert.False(ZenvirixCMS.cmsReady);
		// These arguments pack several values with '#' between them. For example,
		// "opt#dailyReward#5" carries option, field and value, which the first expected status
		// line below reads back in that order.
		string printed = Play("send ZenvirixCMS ValueFromServer opt#dailyReward#5", "send ZenvirixCMS BannerAlert Ready", "send ZenvirixCMS RewardFinished 10", "send ZenvirixCMS isActionLoadedResult NotReady#goInterstitial", "send ZenvirixCMS CurrentTime 05.03.2024 14:07:09", "send ZenvirixCMS InterstitialStatus Ready#4", "send ZenvirixCMS VideoADAlert Ended");
		Assert.True(ZenvirixCMS.bannerReady);
		// Unavailable clears the bannerReady flag that Ready set just above.
		Assert.Contains("Banner unavailable!", Play("send ZenvirixCMS BannerAlert Unavailable"));
		Assert.False(ZenvirixCMS.bannerReady);
		// Only the fixed prefix of the server-time line is checked, not the time text itself.
		foreach (string line in new[] { "Procitana vrednost za option:opt i field:dailyReward sa servera je: 5", "Banner ready!", "Reward finnished Nagrade : 10", "Action sa imenom: goInterstitial nije dostupan", "Trenutno vreme na serveru je: ", "Interstitial sa ID-jem: 4 je dostupan", "VIDEO AD ENDED" })
			Assert.Contains(line, printed);
	}

	[Fact]
	public void ObsoleteReturnedValueIsLogged()
	{
		// "7#10#83" is read as the value, then the option id, then the field id, in the order the
		// logged line prints them.
		Assert.Contains("Procitana vrednost 1 sa servera je: 7 , za optionID: 10 , za fieldID: 83", Play("send ZenvirixCMS ReturnedValueFromServer 7#10#83"));
	}
}
