/*
 * Drives the leaderboard client against a GameCenterServer on a loopback port. Players register as
 * guests or with a social id, post scores through a coroutine and read ranked lists back, while
 * the login is recorded in PlayerPrefs. Each registration or post is followed by a "wait" Play so
 * that its pending work runs before the asserts. One test round-trips the score XML through a file
 * and through text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest
{
	/// <summary>
	/// Starts the stand-in server on a free loopback port and points WBGameCenter at it.
	/// </summary>
	[ModuleInitializer]
	internal static void StartServer()
	{
		// Binding to port 0 lets the system pick a free port. The probe is stopped to release that
		// port so the server can take it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		GameCenterServer.Start(port);
		Environment.SetEnvironmentVariable("WBGC_SERVER_URL", "http://127.0.0.1:" + port + "/GameCenter");
	}

	static void Register(string facebookId, string name)
	{
		// Logging out first resets the stored login, so each registration starts from the "none"
		// values checked at the end of the first test.
		WBGameCenter.LogOut();
		WBGameCenter.StartWBGameCenter();
		if (facebookId == null)
			WBGameCenter.RegisterGuest();
		else
			WBGameCenter.RegisterFacebok(facebookId, name);
	}

	static void Post(int score, int discipline)
	{
		WBGameCenter.gameCenterSingleton.StartCoroutine(WBGameCenter.PostScore(score, discipline, false));
	}

	[Fact]
	public void PlayersRegisterAndReadRankedScores()
	{
		Register(null, null);
		Play("wait");
		// A guest's stored name is "Guest" followed by the user id that registration stored.
		string guest = PlayerPrefs.GetString("WBGCUserId");
		Assert.Equal("Guest" + guest, PlayerPrefs.GetString("WBGCUserName"));
		Assert.Equal("Guest" + guest, WBGameCenter.GetUsername());
		Post(5, 2);
		Register("fb24", "Ann & Bo");
		Play("wait");
		Assert.Equal("Ann & Bo", WBGameCenter.GetUsername());
		Assert.Equal(new[] { "1", "fb24" }, new[] { PlayerPrefs.GetInt("WBGCLoggedIn").ToString(), PlayerPrefs.GetString("WBGCFbId") });
		Post(9, 2);
		Play("wait");
		// The list is taken before the post of 1 below, and that lower score does not appear in
		// it. The expected list holds the player's best of 9 twice at rank 1, then the guest's 5
		// at rank 2.
		List<Score> scores = WBGameCenter.GetScoreForTimePeriod("alltime", 2);
		Post(1, 2);
		Play("wait");
		Assert.Equal("Ann & Bo 9 1;Ann & Bo 9 1;Guest" + guest + " 5 2", string.Join(";", scores.Select(s => s.name + " " + s.score + " " + s.rank)));
		WBGameCenter.LogOut();
		// LogOut puts "none" into the ids and the name and 0 into the logged-in flag, and a read
		// made after it gives null.
		Assert.Equal("none none none 0", string.Join(" ", PlayerPrefs.GetString("WBGCUserId"), PlayerPrefs.GetString("WBGCFbId"), WBGameCenter.GetUsername(), PlayerPrefs.GetInt("WBGCLoggedIn")));
		Assert.Null(WBGameCenter.GetScoreForTimePeriod("alltime", 2));
	}

	[Fact]
	public void UnknownPlayerIsRefusedAndPostingGivesUpAfterFourRetries()
	{
		// A logged-in flag paired with an id the server does not know makes every post come back
		// refused.
		PlayerPrefs.SetInt("WBGCLoggedIn", 1);
		PlayerPrefs.SetString("WBGCUserId", "unknown");
		WBGameCenter.StartWBGameCenter();
		Post(1, 1);
		string printed = Play("wait 1");
		// Five NO answers are the first try plus four retries, and the last retry prints attempt
		// 4.
		Assert.Equal(5, printed.Split('\n').Count(l => l.Trim() == "<message status=\"NO\" />"));
		Assert.Contains("Failed to post score, attempt: 4", printed);
		// A success sets the shared retry count back; then the server is out of reach.
		Register(null, null);
		Play("wait");
		// serverBaseUrl is private and static, so reflection points it at port 1, where nothing
		// listens. The old value is put back afterwards because later tests share it.
		FieldInfo url = typeof(WBGameCenter).GetField("serverBaseUrl", BindingFlags.NonPublic | BindingFlags.Static);
		string server = (string)url.GetValue(null);
		url.SetValue(null, "http://127.0.0.1:1/GameCenter");
		Post(1, 1);
		printed = Play("wait 1");
		url.SetValue(null, server);
		// An unreachable server also gives up at attempt 4, so failed requests count against the
		// same retry limit as refusals.
		Assert.Contains("Failed to post score, attempt: 4", printed);
	}

	[Fact]
	public void ScoreXmlReadsBackThroughLoadAndLoadFromText()
	{
		Score ann = new Score { name = "Ann", score = "9", rank = "1", facebookId = "fb", playerId = "2" };
		Score bo = new Score { name = "Bo", score = "3", rank = "2", facebookId = "none", playerId = "5" };
		ScoreContainer saved = new ScoreContainer { status = "YES", userScore = bo, scores = new List<Score> { ann, bo } };
		Directory.CreateDirectory("Resources");
		// The file lands under Resources, so Load("scores") finds it by name with any extension
		// through the Resources stub. LoadFromText parses the same text, and both must give every
		// field back.
		saved.Save("Resources/scores.xml");
		foreach (ScoreContainer read in new[] { ScoreContainer.Load("scores"), ScoreContainer.LoadFromText(File.ReadAllText("Resources/scores.xml")) })
			Assert.Equal("YES Bo 3 2 none 5;Ann 9 1 fb 2;Bo 3 2 none 5", read.status + " " + string.Join(";", new[] { read.userScore }.Concat(read.scores).Select(s => string.Join(" ", s.name, s.score, s.rank, s.facebookId, s.playerId))));
	}

	[Fact]
	public void GameCenterTestButtonLogsTheFirstTwoScores()
	{
		Register("fb26", "Bo");
		Play("wait");
		Post(3, 1);
		string id = PlayerPrefs.GetString("WBGCUserId");
		WBGameCenter.scoreCheck = false;
		// "wait 6" carries the splash through to the main menu, where the GameCenterTest button
		// is.
		string printed = Play("wait 6", "click GameCenterTest", "wait");
		// The block is one entry (name, user id, social id, rank, score) printed twice, because a
		// single player fills both of the first two places. Removing carriage returns lets the
		// "\n" join match on any platform.
		Assert.Contains(string.Join("\n", "Bo", id, "fb26", "1", "3", "Bo", id, "fb26", "1", "3"), printed.Replace("\r", ""));
	}
}
