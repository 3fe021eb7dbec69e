// Stand-in for the game's online highscore server (the real server is not available here).
// Answers the form posts of HighscoreOnline: option=save|topten|online|positionbyscore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

/// <summary>
/// Answers HighscoreOnline's form posts on a local HttpListener, one at a time, from Entry records
/// kept only in memory. Save rejects blank names, names containing the &amp; or | separators,
/// blocked words and unparsable numbers. Topten gives up to ten entries of a level, ordered by
/// score and then by earlier save, as name&amp;score&amp;level|||. Positionbyscore returns the
/// counts of that level's scores at or above the given one, first for today and then for all time.
/// </summary>
class Entry
{
    public string Name;
    public int Level;
    public int Score;
    public DateTime Saved;
}

static class Program
{
    static readonly string[] Blacklist = { "fuck", "shit", "bitch", "cunt", "asshole" };
    static readonly List<Entry> scores = new List<Entry>();

    static void Main(string[] args)
    {
        int port = 8080;
        int i = Array.IndexOf(args, "--port");
        if (i >= 0 && i + 1 < args.Length) port = int.Parse(args[i + 1]);

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
        Console.Out.Flush();

        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string body;
            using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            byte[] answer = Encoding.UTF8.GetBytes(Answer(HttpUtility.ParseQueryString(body, Encoding.UTF8), DateTime.Now));
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = answer.Length;
            ctx.Response.OutputStream.Write(answer, 0, answer.Length);
            ctx.Response.Close();
        }
    }

    static string Answer(System.Collections.Specialized.NameValueCollection form, DateTime now)
    {
        int level, score;
        switch (form["option"])
        {
            case "online":
                return "1";
            case "save":
                string name = form["playername"] ?? "";
                if (name.Trim() == "" || name.Contains('&') || name.Contains('|')
                    || !int.TryParse(form["level"], out level) || !int.TryParse(form["score"], out score))
                    return "cant=error";
                if (Blacklist.Any(w => name.Contains(w, StringComparison.OrdinalIgnoreCase)))
                    return "cant=error_blacklist";
                scores.Add(new Entry { Name = name, Level = level, Score = score, Saved = now });
                return "cant=1";
            case "topten":
                if (!int.TryParse(form["level"], out level)) return "";
                DateTime day = now.Date;
                Func<Entry, bool> inRange;
                switch (form["time"])
                {
                    case "today": inRange = e => e.Saved.Date == day; break;
                    case "yesterday": inRange = e => e.Saved.Date == day.AddDays(-1); break;
                    case "alltime": inRange = e => true; break;
                    default: return "";
                }
                StringBuilder list = new StringBuilder();
                foreach (Entry e in scores.Where(e => e.Level == level && inRange(e))
                    .OrderByDescending(e => e.Score).ThenBy(e => e.Saved).Take(10))
                    list.Append(e.Name).Append('&').Append(e.Score).Append('&').Append(e.Level).Append("|||");
                return list.ToString();
            case "positionbyscore":
                if (!int.TryParse(form["level"], out level) || !int.TryParse(form["score"], out score))
                    return "cant=error";
                // number of scores ahead of this one (equal scores saved earlier stay ahead); the client adds 1
                IEnumerable<Entry> ahead = scores.Where(e => e.Level == level && e.Score >= score);
                return ahead.Count(e => e.Saved.Date == now.Date) + "&" + ahead.Count();
            default:
                return "cant=error";
        }
    }
}
