// Stand-in for the app's web service: the app POSTs one JSON object to <base>/<Method> and reads
// one JSON value back. Each method is a static function marked [Endpoint] in the Endpoints_*.cs
// files; it does the work from what it was sent over the records of the Store. The photos the
// app sent are served at the paths of their addresses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace PCL_Service
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class EndpointAttribute : Attribute
    {
        public EndpointAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public static class Service
    {
        static readonly Dictionary<string, Func<Store, JsonNode, JsonNode>> endpoints = Find_Endpoints();

        public static IReadOnlyCollection<string> Endpoint_Names => endpoints.Keys;

        static Dictionary<string, Func<Store, JsonNode, JsonNode>> Find_Endpoints()
        {
            var found = new Dictionary<string, Func<Store, JsonNode, JsonNode>>(StringComparer.Ordinal);
            foreach (var m in typeof(Service).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                foreach (var a in m.GetCustomAttributes<EndpointAttribute>())
                    found.Add(a.Name, (Func<Store, JsonNode, JsonNode>)m.CreateDelegate(typeof(Func<Store, JsonNode, JsonNode>)));
            return found;
        }

        /// <summary>The service on the given address (127.0.0.1 only), its records kept in the store file.</summary>
        public static WebApplication Build(string urls, string store_file)
        {
            foreach (var u in urls.Split(';'))
                if (!IPAddress.TryParse(new Uri(u).Host, out var ip) || !IPAddress.IsLoopback(ip))
                    throw new ArgumentException("The service listens on 127.0.0.1 only, not " + u);
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(urls);
            builder.Logging.ClearProviders();
            var app = builder.Build();
            var store = new Store(store_file, Path.Combine(AppContext.BaseDirectory, "seed.json"));
            // The photos the app sent, by GET and HEAD at the path the app reads each from (404 when none).
            Directory.CreateDirectory(store.Photo_Folder);
            app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(store.Photo_Folder) });
            app.MapPost("/{method}", async (string method, HttpContext http) =>
            {
                if (!endpoints.TryGetValue(method, out var handler)) return Results.NotFound("No method " + method);
                JsonNode request;
                using (var reader = new StreamReader(http.Request.Body))
                {
                    string body = await reader.ReadToEndAsync();
                    request = body.Trim() == "" ? new JsonObject() : JsonNode.Parse(body);
                }
                JsonNode reply;
                try
                {
                    lock (store) reply = handler(store, request);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(method + ": " + ex);
                    return Results.Problem(method + ": " + ex.Message);
                }
                return Results.Text(reply?.ToJsonString() ?? "null", "application/json; charset=utf-8");
            });
            app.MapGet("/", () => "PCL service stand-in: " + endpoints.Count + " methods");
            return app;
        }
    }
}
