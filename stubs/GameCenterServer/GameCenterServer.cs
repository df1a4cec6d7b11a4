// Stand-in for the game's leaderboard web server (not the real one). It listens on 127.0.0.1 (port
// from its argument, 8080 by default) and answers the three requests that WBGameCenter makes under
// /GameCenter/: register2.php, submit2.php and getScore2.php, in the XML shapes that its classes
// read. Players and scores are kept in memory, a board per game and discipline; every period is
// answered from all the scores. What it cannot serve, such as an unknown player, gets status NO.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

public static class GameCenterServer
{
	class Player
	{
		public string id;
		public string name;
		public string facebookId = "none";
	}

	const string No = "<message status=\"NO\" />";
	static Dictionary<string, Player> players = new Dictionary<string, Player>();
	static Dictionary<string, int> scores = new Dictionary<string, int>();

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		Start(port);
		Console.WriteLine("game center: http://127.0.0.1:" + port + "/GameCenter");
		Thread.Sleep(Timeout.Infinite);
	}

	public static void Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/GameCenter/");
		listener.Start();
		Thread thread = new Thread(() =>
		{
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string answer;
				lock (players)
					answer = Answer(context.Request.Url.Segments.Last(), context.Request.QueryString);
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.ContentType = "text/xml";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		});
		thread.IsBackground = true;
		thread.Start();
	}

	static string Answer(string page, NameValueCollection query)
	{
		Player player;
		players.TryGetValue(query["playerID"] ?? "", out player);
		if (page == "register2.php" && query["playerID"] == "0")
		{
			player = new Player();
			player.id = (players.Count + 1).ToString();
			player.name = "Guest" + player.id;
			players[player.id] = player;
		}
		if (player == null)
			return No;
		string board = query["identityID"] + "/" + query["disciplineID"] + "/";
		switch (page)
		{
			case "register2.php":
				if (!string.IsNullOrEmpty(query["userName"]))
					player.name = query["userName"];
				if (!string.IsNullOrEmpty(query["faceID"]))
					player.facebookId = query["faceID"];
				return "<message status=\"YES\"><user id=\"" + player.id + "\" name=\"" + SecurityElement.Escape(player.name) + "\" /></message>";
			case "submit2.php":
				int score, best;
				if (!int.TryParse(query["score"], out score))
					return No;
				if (query["save"] == "YES" || !scores.TryGetValue(board + player.id, out best) || score > best)
					scores[board + player.id] = score;
				return "<message status=\"YES\" />";
			case "getScore2.php":
				List<Player> ranked = players.Values.Where(p => scores.ContainsKey(board + p.id)).OrderByDescending(p => scores[board + p.id]).ToList();
				StringBuilder xml = new StringBuilder("<message status=\"YES\">");
				xml.Append(Entry("scoreUser", player, board, ranked.IndexOf(player) + 1));
				foreach (Player p in ranked.Take(10))
					xml.Append(Entry("score", p, board, ranked.IndexOf(p) + 1));
				return xml.Append("</message>").ToString();
		}
		return No;
	}

	static string Entry(string element, Player p, string board, int rank)
	{
		int score;
		scores.TryGetValue(board + p.id, out score);
		return string.Format("<{0} name=\"{1}\" score=\"{2}\" rank=\"{3}\" facebookId=\"{4}\" pid=\"{5}\" />", element, SecurityElement.Escape(p.name), score, rank, SecurityElement.Escape(p.facebookId), p.id);
	}
}
