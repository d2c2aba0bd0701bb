// Stand-in for the score server at http://scores.example, written from the game's calls:
// checkName.php, update.php and Wasps.php. Players are kept in memory.
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public static class ScoresServer
{
    public static void Main(string[] args) => Create(args).Run();

    public static WebApplication Create(string[] args)
    {
        WebApplication app = WebApplication.Create(args);
        if (app.Configuration["urls"] == null)
        {
            app.Urls.Add("http://127.0.0.1:5080");
        }
        ConcurrentDictionary<string, (int highscore, int total)> players = new ConcurrentDictionary<string, (int, int)>();
        app.MapGet("/checkName.php", (string name) => players.ContainsKey(name) ? "yes" : "no");
        app.MapGet("/update.php", (string name, int highscore, int celkem) => { players[name] = (highscore, celkem); });
        app.MapGet("/Wasps.php", () => Results.Content("<html><body><table>" + string.Concat(players
            .OrderByDescending(p => p.Value.highscore)
            .Select(p => $"<tr><td>{WebUtility.HtmlEncode(p.Key)}</td><td>{p.Value.highscore}</td><td>{p.Value.total}</td></tr>"))
            + "</table></body></html>", "text/html; charset=utf-8"));
        return app;
    }
}
