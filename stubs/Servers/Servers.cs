// Stand-in for the program's servers, which can't be had here: the activation server (a licence server, so it
// always refuses), the sessions server (keeps the uploaded session files), the update server (serves a version and
// a change log from a folder) and the bundle server (serves bundle files from a folder), all on one loopback port.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class StandInServers
{
    /// <summary>
    /// Starts the servers on 127.0.0.1 (port 0: a free one) and returns them; their address is app.Urls.First().
    /// updatesFolder holds version.html and changelog.html; bundlesFolder holds Bundles/&lt;version&gt;/&lt;platform&gt;/&lt;scene&gt;;
    /// uploaded sessions are written to sessionsFolder.
    /// </summary>
    public static WebApplication Start(string updatesFolder, string bundlesFolder, string sessionsFolder, int port = 0)
    {
        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls("http://127.0.0.1:" + port);
        var app = builder.Build();

        // A licence server that can't be had here refuses every key.
        app.MapPost("/webservices/api/activation", () => Results.Json(new { result = 1, message = "Ключ не прошел активацию", userID = "" }));
        app.MapPost("/webservices/api/checkSN", () => Results.Json(new { result = 1, message = "Ключ не прошел активацию" }));

        app.MapPost("/webservices/api/addSessions", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            var folder = Path.Combine(sessionsFolder, form["registrationID"].ToString());
            Directory.CreateDirectory(folder);
            foreach (var file in form.Files)
            {
                using (var stream = File.Create(Path.Combine(folder, Path.GetFileName(file.FileName))))
                {
                    await file.CopyToAsync(stream);
                }
            }
            return Results.Json(new { result = 0 });
        });

        app.MapGet("/{file}.html", (string file) => ServeFile(Path.Combine(updatesFolder, file + ".html"), "text/html"));
        app.MapGet("/Bundles/{**path}", (string path) => ServeFile(Path.Combine(bundlesFolder, "Bundles", path), "application/octet-stream"));

        app.StartAsync().Wait();
        return app;
    }

    static IResult ServeFile(string path, string contentType)
    {
        return File.Exists(path) ? Results.File(File.ReadAllBytes(path), contentType) : Results.NotFound();
    }

    /// <summary>Runs the servers until stopped: Servers [port] [updatesFolder] [bundlesFolder] [sessionsFolder].</summary>
    public static void Main(string[] args)
    {
        var app = Start(args.Length > 1 ? args[1] : ".", args.Length > 2 ? args[2] : ".", args.Length > 3 ? args[3] : "Sessions",
            args.Length > 0 ? int.Parse(args[0]) : 8080);
        Console.WriteLine("Servers listening on " + app.Urls.First());
        app.WaitForShutdown();
    }
}
