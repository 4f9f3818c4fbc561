// Stand-in for the game's ranking server: records each player's latest score per game and server
// and answers the ranking, kept in memory. Reached through http_proxy, so any host name will do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

public class RanksServer {
	static readonly Dictionary<string, Dictionary<string, int>> boards = new Dictionary<string, Dictionary<string, int>>();

	public static void Main(string[] args) {
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		Start(port);
		Console.WriteLine("Ranking stand-in on port " + port);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port) {
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		Task.Run(() => {
			while (listener.IsListening) {
				try {
					Answer(listener.GetContext());
				} catch (Exception) {
				}
			}
		});
		return listener;
	}

	/// <summary>
	/// GET /api/v1/games/GAME/ranks?s_name=S&amp;name=N&amp;score=K records N's score, then lists
	/// the players of that game and server, highest score first.
	/// </summary>
	static void Answer(HttpListenerContext context) {
		Match route = Regex.Match(context.Request.Url.AbsolutePath, "^/api/v1/games/([^/]+)/ranks$");
		string name = context.Request.QueryString["name"] ?? "";
		int score;
		if (!route.Success || !int.TryParse(context.Request.QueryString["score"], out score)) {
			context.Response.StatusCode = 404;
			context.Response.Close();
			return;
		}
		string board = route.Groups[1].Value + "\n" + context.Request.QueryString["s_name"];
		object players;
		lock (boards) {
			if (!boards.ContainsKey(board)) {
				boards[board] = new Dictionary<string, int>();
			}
			boards[board][name] = score;
			players = boards[board].OrderByDescending(p => p.Value).Select((p, i) => new { rank = i + 1, name = p.Key, score = p.Value, you = p.Key == name, skin_id = 0 }).ToList();
		}
		context.Response.ContentType = "application/json";
		context.Response.Close(JsonSerializer.SerializeToUtf8Bytes(new { players }), false);
	}
}
