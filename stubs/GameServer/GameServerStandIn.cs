// Stand-in for the game's servers (not rebuilt): one small HTTP server on this machine that answers
// the routes the game calls. It serves each game version's config diff from abconfig.json, keeps
// the fight logs, analytics events and save games it is sent (a save's store receipts must name
// their product and purchase token, or the save is refused), and records what each player did,
// which the user-activity route reports. The leaderboards rank the scores they were sent, each
// player's best; their seasons and the player-versus-player season come from leaderboards.json,
// started an hour before the server. Players are told apart by their session token; a guest has none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

public sealed class GameServerStandIn : IDisposable
{
    static readonly Regex ConfigRoute = new Regex("^/abquery/games/warriors/versions/([^/]+)/$");
    static readonly Regex BoardRoute = new Regex("^/battle-braves/leaderboard/([^/]+)(?:/(metadata|friends|aroundme/\\d+|-?\\d+))?$");

    /// <summary>Each board's scores, the best each player sent.</summary>
    readonly Dictionary<string, Dictionary<string, double>> mScores = new Dictionary<string, Dictionary<string, double>>();
    JsonElement mLeaderboards;
    readonly DateTime mStarted = DateTime.UtcNow;

    readonly TcpListener mListener;
    readonly object mLock = new object();

    /// <summary>Each game version's config diff, as JSON.</summary>
    public readonly Dictionary<string, string> ConfigDiffs = new Dictionary<string, string>();
    public readonly List<string> FightLogs = new List<string>();
    public readonly List<string> Events = new List<string>();
    /// <summary>Each player's last save game, as JSON.</summary>
    public readonly Dictionary<string, string> Saves = new Dictionary<string, string>();
    /// <summary>The purchase tokens of the store receipts that came with the saves.</summary>
    public readonly HashSet<string> ValidatedPurchases = new HashSet<string>();
    readonly Dictionary<string, List<string>> mActivity = new Dictionary<string, List<string>>();

    /// <summary>Listens at url (such as http://127.0.0.1:8765/) until disposed.</summary>
    public GameServerStandIn(string url)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "abconfig.json");
        if (File.Exists(file))
        {
            foreach (var version in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                ConfigDiffs[version.Name] = version.Value.GetRawText();
        }
        string boards = Path.Combine(AppContext.BaseDirectory, "leaderboards.json");
        mLeaderboards = JsonDocument.Parse(File.Exists(boards) ? File.ReadAllText(boards) : "{}").RootElement;
        Uri uri = new Uri(url.Trim());
        mListener = new TcpListener(IPAddress.Parse(uri.Host), uri.Port);
        mListener.Start();
        new Thread(Serve) { IsBackground = true, Name = "GameServerStandIn" }.Start();
    }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = mListener.AcceptTcpClient(); }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
            using (client)
            {
                try { Answer(client.GetStream()); }
                catch (IOException) { }
            }
        }
    }

    /// <summary>Reads one HTTP/1.1 request and writes its answer, closing the connection after it.</summary>
    void Answer(NetworkStream stream)
    {
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
        Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
        {
            int colon = line.IndexOf(':');
            if (colon > 0)
                headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
        }
        char[] content = new char[headers.TryGetValue("Content-Length", out string length) ? int.Parse(length) : 0];
        for (int read = 0; read < content.Length;)
            read += Math.Max(1, reader.Read(content, read, content.Length - read));
        if (requestLine.Length < 2)
            return;

        headers.TryGetValue("X-Identity-Session-Token", out string player);
        string[] target = requestLine[1].Split('?');
        int count = target.Length > 1 && target[1].StartsWith("count=") ? int.Parse(target[1].Substring(6)) : 10;
        int status = Route(requestLine[0], target[0], new string(content), player ?? "guest", count, out string answer);
        byte[] body = Encoding.UTF8.GetBytes(answer);
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : status == 403 ? " Forbidden" : " Not Found")
            + "\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(body, 0, body.Length);
    }

    int Route(string method, string path, string body, string player, int count, out string answer)
    {
        answer = "{}";
        lock (mLock)
        {
            Match board = BoardRoute.Match(path);
            if (board.Success)
                return Leaderboard(method, board.Groups[1].Value, board.Groups[2].Value, player, count, out answer);
            if (method == "GET" && path == "/warriors/pvp/season/metadata")
            {
                answer = JsonSerializer.Serialize(new[] { Season(mLeaderboards.TryGetProperty("pvpSeason", out JsonElement season) ? season : default) });
                return 200;
            }
            Match config = ConfigRoute.Match(path);
            if (method == "GET" && config.Success)
            {
                if (ConfigDiffs.TryGetValue(config.Groups[1].Value, out string diff))
                {
                    answer = diff;
                    return 200;
                }
            }
            else if (method == "GET" && path == "/warriors/user-activity")
            {
                mActivity.TryGetValue(player, out List<string> activity);
                answer = JsonSerializer.Serialize(new Dictionary<string, object> { { "activity", activity ?? new List<string>() } });
                return 200;
            }
            else if (method == "POST" && path == "/battle-braves/admin/fightlogs/")
            {
                FightLogs.Add(body);
                Record(player, "fight log");
                return 200;
            }
            else if (method == "GET" && path == "/battle-braves/check/")
            {
                answer = "OK " + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                return 200;
            }
            else if (method == "DELETE" && path == "/warriors/user-activity")
            {
                mActivity.Remove(player);
                return 200;
            }
            else if (method == "POST" && path == "/battle-braves/save/")
            {
                // every store receipt must name its product and purchase token
                List<string> tokens = new List<string>();
                JsonElement save = JsonDocument.Parse(body).RootElement;
                if (save.TryGetProperty("receipts", out JsonElement receipts) && receipts.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement receipt in receipts.EnumerateArray())
                    {
                        JsonElement purchase = JsonDocument.Parse(receipt.GetProperty("_Receipt").GetString() ?? "{}").RootElement;
                        if (!purchase.TryGetProperty("productId", out JsonElement product) || string.IsNullOrEmpty(product.GetString())
                            || !purchase.TryGetProperty("purchaseToken", out JsonElement token) || string.IsNullOrEmpty(token.GetString()))
                            return 403;
                        tokens.Add(token.GetString());
                    }
                }
                ValidatedPurchases.UnionWith(tokens);
                Saves[player] = body;
                return 200;
            }
            else if (method == "POST" && path == "/events/")
            {
                foreach (var analyticsEvent in JsonDocument.Parse(body).RootElement.EnumerateArray())
                    Events.Add(analyticsEvent.GetRawText());
                return 200;
            }
        }
        return 404;
    }

    /// <summary>A score sent for a player on a board; the board keeps each player's best.</summary>
    public void AddScore(string board, string player, double score)
    {
        lock (mLock)
        {
            if (!mScores.TryGetValue(board, out Dictionary<string, double> scores))
                mScores[board] = scores = new Dictionary<string, double>();
            scores[player] = scores.TryGetValue(player, out double best) ? Math.Max(best, score) : score;
        }
    }

    /// <summary>The board's players, best first (ties by name), as leaderboard entries.</summary>
    List<Dictionary<string, object>> Ranked(string board)
    {
        mScores.TryGetValue(board, out Dictionary<string, double> scores);
        return (scores ?? new Dictionary<string, double>()).OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal)
            .Select(p => new Dictionary<string, object> { { "user", new Dictionary<string, object> { { "userId", p.Key }, { "username", p.Key } } }, { "score", p.Value } }).ToList();
    }

    int Leaderboard(string method, string board, string rest, string player, int count, out string answer)
    {
        List<Dictionary<string, object>> ranked = Ranked(board == "PVPAllTime" ? "pvp" : board);
        int mine = ranked.FindIndex(entry => (string)((Dictionary<string, object>)entry["user"])["userId"] == player);
        answer = "{}";
        if (method == "POST" && int.TryParse(rest, out int score))
        {
            AddScore(board, player, score);
            Record(player, "score " + board);
            answer = JsonSerializer.Serialize(new Dictionary<string, object> { { "score", (int)mScores[board][player] } });
            return 200;
        }
        if (method != "GET")
            return 404;
        if (board == "PVPAllTime")
        {
            answer = JsonSerializer.Serialize(new Dictionary<string, object> { { "window", ranked.Take(count) }, { "myScore", mine < 0 ? null : ranked[mine] }, { "totalSize", ranked.Count }, { "myRank", mine } });
            return 200;
        }
        if (rest == "metadata")
        {
            long start = Milliseconds(mStarted.AddHours(-1)), end = Milliseconds(mStarted.AddDays(7));
            JsonElement schema = mLeaderboards.TryGetProperty("boards", out JsonElement boards) && boards.TryGetProperty(board, out JsonElement known) ? known.GetProperty("rewardSchema") : JsonDocument.Parse("[]").RootElement;
            answer = JsonSerializer.Serialize(new[] { new Dictionary<string, object> { { "startTime", start }, { "endTime", end }, { "state", "Started" }, { "rewardSchema", schema } } });
            return 200;
        }
        if (rest == "friends")
            return 403; // friends boards need a Facebook sign-in, which no player has here
        if (rest.StartsWith("aroundme/"))
        {
            // the window around the player and the player's place counted from 0; the top of the board and -1 for a player not on it
            int window = int.Parse(rest.Substring(9)), first = mine < 0 ? 0 : Math.Max(0, mine - window / 2);
            answer = JsonSerializer.Serialize(new Dictionary<string, object> { { "window", ranked.Skip(first).Take(window) }, { "rank", mine } });
            return 200;
        }
        answer = JsonSerializer.Serialize(ranked.Take(count));
        return 200;
    }

    /// <summary>The season from leaderboards.json, started an hour before the server and running for four weeks.</summary>
    Dictionary<string, object> Season(JsonElement season)
    {
        return new Dictionary<string, object>
        {
            { "id", season.ValueKind == JsonValueKind.Object ? season.GetProperty("id").GetString() : "season" },
            { "startTime", Milliseconds(mStarted.AddHours(-1)) }, { "endTime", Milliseconds(mStarted.AddDays(28)) }, { "state", "Started" },
            { "rewardSchema", season.ValueKind == JsonValueKind.Object ? season.GetProperty("rewardSchema") : JsonDocument.Parse("[]").RootElement },
        };
    }

    static long Milliseconds(DateTime time) { return (long)(time - DateTime.UnixEpoch).TotalMilliseconds; }

    void Record(string player, string activity)
    {
        if (!mActivity.ContainsKey(player))
            mActivity[player] = new List<string>();
        mActivity[player].Add(activity);
    }

    public void Dispose()
    {
        mListener.Stop();
    }
}
