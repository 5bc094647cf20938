/*
 * Stand-in for the game's user API server: serves one account, given by its user ID and access
 * token, on 127.0.0.1 (port 5080 unless told otherwise). A request whose userId and Access-Token
 * headers don't match the account gets code 1002. It gives the user's details, stores an edited
 * birthday, introduction (refused with code 7020 when it holds a sensitive word) or picture link,
 * and saves uploaded files in its folder, answering their link. It prints each request it answers
 * and what it stored.
 *   dotnet run --project stubs/Server -- USERID TOKEN
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Server
{
    public class UserApiServer
    {
        static readonly string[] SensitiveWords = { "scam", "cheat" };
        static readonly string[] EditableFields = { "birthday", "details", "picUrl" };

        public readonly Dictionary<string, string> Account;
        public readonly string FilesFolder;
        readonly string accessToken;
        WebApplication app;

        public UserApiServer(string userId, string accessToken, string filesFolder)
        {
            Account = new Dictionary<string, string> { ["userId"] = userId, ["birthday"] = "", ["details"] = "", ["picUrl"] = "" };
            this.accessToken = accessToken;
            FilesFolder = filesFolder;
        }

        public static async Task Main(string[] args)
        {
            UserApiServer server = new UserApiServer(args[0], args[1], Path.Combine(AppContext.BaseDirectory, "files"));
            Console.WriteLine("user API server on " + await server.StartAsync("http://127.0.0.1:5080"));
            await server.app.WaitForShutdownAsync();
        }

        /// <summary>
        /// Starts listening on the URL (port 0 takes a free port) and gives the address it listens on.
        /// </summary>
        public async Task<string> StartAsync(string url)
        {
            Directory.CreateDirectory(FilesFolder);
            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            app = builder.Build();
            app.Use(async (context, next) =>
            {
                Console.WriteLine($"server: {context.Request.Method} {context.Request.Path}{context.Request.QueryString}");
                if (context.Request.Headers["userId"] != Account["userId"] || context.Request.Headers["Access-Token"] != accessToken)
                    await Reply(1002, "Invalid user or access token", null).ExecuteAsync(context);
                else
                    await next();
            });
            app.MapGet("/user/api/v1/user/details", () => Reply(1, "SUCCESS", Account));
            app.MapPut("/user/api/v1/user/info", EditInfo);
            app.MapPost("/user/api/v1/file", SaveFile);
            await app.StartAsync();
            return app.Urls.First();
        }

        public Task StopAsync()
        {
            return app.StopAsync();
        }

        async Task<IResult> EditInfo(HttpRequest request)
        {
            IFormCollection form = await request.ReadFormAsync();
            foreach (string field in EditableFields.Where(form.ContainsKey))
            {
                string value = form[field];
                if (field == "details" && SensitiveWords.Any(word => value.Contains(word, StringComparison.OrdinalIgnoreCase)))
                    return Reply(7020, "The text holds a sensitive word", null);
                Account[field] = value;
                Console.WriteLine($"server: stored {field} = {value}");
            }
            return Reply(1, "SUCCESS", Account);
        }

        async Task<IResult> SaveFile(HttpRequest request, string fileName)
        {
            IFormFile file = (await request.ReadFormAsync()).Files["file"];
            string path = Path.Combine(FilesFolder, Path.GetFileName(fileName));
            using (FileStream stream = File.Create(path))
            {
                await file.CopyToAsync(stream);
            }
            Console.WriteLine($"server: saved {file.Length} bytes in {path}");
            return Reply(1, "SUCCESS", $"{request.Scheme}://{request.Host}/files/{Path.GetFileName(path)}");
        }

        static IResult Reply(int code, string message, object data)
        {
            return Results.Json(new { code, message, data });
        }
    }
}
