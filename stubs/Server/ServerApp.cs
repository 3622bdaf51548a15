// Replacement for the app's backend server: hosting on 127.0.0.1, the POST API dispatch and the static GET pages and images.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class ServerApp
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var app = Start(port);
            Console.WriteLine("Server listening on http://127.0.0.1:" + port);
            app.WaitForShutdown();
        }

        /// <summary>Starts a server with a fresh in-memory store seeded from seed.json; stop it with StopAsync.</summary>
        public static WebApplication Start(int port)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            var app = builder.Build();
            var store = new Store(JObject.Parse(File.ReadAllText(SeedPath(), Encoding.UTF8)));
            app.Run(ctx => Handle(ctx, store));
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        static string SeedPath()
        {
            foreach (var dir in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(typeof(ServerApp).Assembly.Location) ?? "" })
            {
                var p = Path.Combine(dir, "seed.json");
                if (File.Exists(p)) return p;
            }
            throw new FileNotFoundException("seed.json not found next to the server assembly");
        }

        static async Task Handle(HttpContext ctx, Store store)
        {
            string path = ctx.Request.Path.Value ?? "/";
            string b = ctx.Request.Scheme + "://" + ctx.Request.Host;
            var parts = path.Trim('/').Split('/');
            if (HttpMethods.IsPost(ctx.Request.Method) && parts.Length == 1 && store.Api.ContainsKey(parts[0]))
            {
                string body;
                using (var sr = new StreamReader(ctx.Request.Body, Encoding.UTF8)) body = await sr.ReadToEndAsync();
                var req = ParseBody(body);
                foreach (var q in ctx.Request.Query)
                    if (req[q.Key] == null) req[q.Key] = q.Value.ToString();
                var reply = store.Call(parts[0], req, b);
                await Send(ctx, 200, "application/json; charset=utf-8", Json(reply.Result, reply.Desc, reply.Data));
                return;
            }
            if (HttpMethods.IsGet(ctx.Request.Method) || HttpMethods.IsHead(ctx.Request.Method))
            {
                string name = parts.Length == 2 ? parts[1] : null;
                if (parts.Length == 2 && parts[0] == "article" && name.EndsWith(".htm"))
                {
                    var html = store.ArticlePage(name.Substring(0, name.Length - 4), b);
                    if (html != null) { await Send(ctx, 200, "text/html; charset=utf-8", html); return; }
                }
                else if (parts.Length == 2 && parts[0] == "images" && name.Length > 0)
                {
                    await Send(ctx, 200, "image/png", Png(name)); return;
                }
                else if (parts.Length == 2 && parts[0] == "portrait" && name.EndsWith(".jpg"))
                {
                    var bytes = store.PortraitBytes(name.Substring(0, name.Length - 4));
                    if (bytes != null) { await Send(ctx, 200, "image/jpeg", bytes); return; }
                }
                else if (path == "/sys/img_path.htm")
                {
                    await Send(ctx, 200, "text/plain; charset=utf-8", b + "/images/appbk.png"); return;
                }
                else if (path == "/sys/img_path_content.htm")
                {
                    await Send(ctx, 200, "text/html; charset=utf-8", "<img src=\"" + b + "/images/appbk.png\" style=\"width:100%\"/>"); return;
                }
                else if (parts.Length == 2 && parts[0] == "pages" && name.EndsWith(".htm"))
                {
                    var html = store.Page(name.Substring(0, name.Length - 4), b);
                    if (html != null) { await Send(ctx, 200, "text/html; charset=utf-8", html); return; }
                }
                else if (path == "/feedback/list")
                {
                    await Send(ctx, 200, "application/json; charset=utf-8", Json(1, "成功", store.FeedbackList())); return;
                }
            }
            await Send(ctx, 404, "text/plain; charset=utf-8", "Not Found");
        }

        static JObject ParseBody(string s)
        {
            s = (s ?? "").Trim();
            if (s.StartsWith("{"))
            {
                try { return JObject.Parse(s); } catch (JsonException) { return new JObject(); }
            }
            var o = new JObject();
            if (s.Length > 0)
                foreach (var kv in QueryHelpers.ParseQuery(s)) o[kv.Key] = kv.Value.ToString();
            return o;
        }

        static string Json(int result, string desc, JToken data)
        {
            return new JObject { ["result"] = result, ["Desc"] = desc, ["data"] = data ?? JValue.CreateNull() }.ToString(Formatting.None);
        }

        static Task Send(HttpContext ctx, int status, string type, string text)
        {
            return Send(ctx, status, type, Encoding.UTF8.GetBytes(text));
        }

        static async Task Send(HttpContext ctx, int status, string type, byte[] bytes)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength = bytes.Length;
            if (!HttpMethods.IsHead(ctx.Request.Method)) await ctx.Response.Body.WriteAsync(bytes, 0, bytes.Length);
        }

        /// <summary>A valid 4x4 RGB PNG whose colour comes from the name.</summary>
        public static byte[] Png(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            const int n = 4;
            var raw = new byte[n * (1 + n * 3)];
            for (int y = 0; y < n; y++)
                for (int x = 0; x < n; x++)
                {
                    int p = y * (1 + n * 3) + 1 + x * 3;
                    raw[p] = (byte)(h >> 16); raw[p + 1] = (byte)(h >> 8); raw[p + 2] = (byte)h;
                }
            byte[] idat;
            using (var ms = new MemoryStream())
            {
                using (var z = new ZLibStream(ms, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
                idat = ms.ToArray();
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", new byte[] { 0, 0, 0, n, 0, 0, 0, n, 8, 2, 0, 0, 0 });
            Chunk(png, "IDAT", idat);
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(BigEndian((uint)data.Length), 0, 4);
            s.Write(body, 0, body.Length);
            uint c = 0xFFFFFFFF;
            foreach (byte x in body)
            {
                c ^= x;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            s.Write(BigEndian(~c), 0, 4);
        }

        static byte[] BigEndian(uint v)
        {
            return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        }

        internal static string Html(string title, string body)
        {
            return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><meta name=\"viewport\" content=\"width=device-width\"><title>"
                + WebUtility.HtmlEncode(title) + "</title></head><body>" + body + "</body></html>";
        }
    }
}
