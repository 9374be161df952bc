// Stand-in for the two back-end servers the app talks to: the device API (RestServiceFunctions,
// served at the root) and the Obdero ERP API (001's services, served under /erp/). It answers from
// the caller's data, keeps what is put, records every request and refuses device licences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Encodings.Web;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public sealed record RecordedRequest(string Method, string Path, string Body);

    public static class ApiServerHost
    {
        /// <summary>
        /// Starts the server on 127.0.0.1:port (0 picks a free port). dataJson is
        /// { "secret": "...", "answers": [{ "method", "path", "status", "body" }] } or just the answers
        /// array (paths as the app asks, e.g. "api/Settings", "erp/..."); "{self}" in a body becomes
        /// the server's address without the trailing slash, e.g. "{self}/erp/".
        /// </summary>
        public static async Task<RunningServer> StartAsync(string dataJson, int port = 0)
        {
            using var doc = JsonDocument.Parse(dataJson);
            var root = doc.RootElement;
            var list = root.ValueKind == JsonValueKind.Array ? root : root.GetProperty("answers");
            var answers = list.EnumerateArray().Select(a => new Answer(
                a.GetProperty("method").GetString(),
                a.GetProperty("path").GetString().TrimStart('/'),
                a.TryGetProperty("status", out var s) ? s.GetInt32() : 200,
                a.TryGetProperty("body", out var b) && b.ValueKind != JsonValueKind.Null ? b.GetRawText() : null)).ToList();
            string secret = root.ValueKind == JsonValueKind.Object && root.TryGetProperty("secret", out var sec) ? sec.GetString() : "";

            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
            var app = builder.Build();
            var server = new RunningServer(app, answers);
            app.Run(server.HandleAsync);
            await app.StartAsync();

            string self = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First().TrimEnd('/');
            server.Started(self, SetupBarcode(self + "/", secret));
            return server;
        }

        /// <summary>
        /// The setup barcode that AboutActivity.DESDecrypt reads: Base64 of DES (CBC, PKCS7) over the
        /// ASCII of "url#secret", with AboutActivity's key and IV.
        /// </summary>
        static string SetupBarcode(string url, string secret)
        {
            using var des = DES.Create();
            using var enc = des.CreateEncryptor(Encoding.ASCII.GetBytes("KEY_HERE"), Encoding.ASCII.GetBytes("IV_HERE_"));
            var plain = Encoding.ASCII.GetBytes(url + "#" + secret);
            return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
        }
    }

    sealed record Answer(string Method, string Path, int Status, string Body);

    public sealed class RunningServer : IAsyncDisposable
    {
        const string LoginPath = "api/Login/SmartSCANLogin";
        static readonly string[] Keeping = { "PUT", "POST", "PATCH", "DELETE" };

        readonly WebApplication _app;
        readonly List<Answer> _answers;
        readonly List<Answer> _kept = new List<Answer>();
        readonly List<RecordedRequest> _requests = new List<RecordedRequest>();
        string _self;

        internal RunningServer(WebApplication app, List<Answer> answers)
        {
            _app = app;
            _answers = answers;
        }

        /// <summary>The device API's address, with a trailing slash; the ERP API is at BaseUrl + "erp/".</summary>
        public string BaseUrl => _self + "/";

        /// <summary>The setup barcode text for BaseUrl and the data's secret.</summary>
        public string Barcode { get; private set; }

        /// <summary>Every request so far (path without the leading slash, with its query, unescaped).</summary>
        public IReadOnlyList<RecordedRequest> Requests { get { lock (_requests) return _requests.ToArray(); } }

        internal void Started(string self, string barcode)
        {
            _self = self;
            Barcode = barcode;
        }

        /// <summary>Puts an answer before the data's others, as the back end's data changes (e.g. once a pick is made).</summary>
        public void Answer(string method, string path, string body, int status = 200)
        {
            lock (_requests) _answers.Insert(0, new Answer(method, path.TrimStart('/'), status, body));
        }

        public Task WaitForShutdownAsync() => _app.WaitForShutdownAsync();

        public Task StopAsync() => _app.StopAsync();

        public ValueTask DisposeAsync() => _app.DisposeAsync();

        internal async Task HandleAsync(HttpContext ctx)
        {
            var req = ctx.Request;
            string path = req.Path.Value.TrimStart('/');
            string full = path + Uri.UnescapeDataString(req.QueryString.Value ?? "");

            if (HttpMethods.IsGet(req.Method) && path == "_requests")
            {
                ctx.Response.ContentType = "application/json";
                await ctx.Response.WriteAsync(JsonSerializer.Serialize(Requests, new JsonSerializerOptions(JsonSerializerDefaults.Web) { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
                return;
            }

            string body = await new StreamReader(req.Body).ReadToEndAsync();
            Answer answer;
            lock (_requests)
            {
                _requests.Add(new RecordedRequest(req.Method, full, body));
                answer = Find(req.Method, path, Pairs(req.QueryString.Value).Concat(BodyPairs(body)).ToArray());
                if (answer == null && Keeping.Contains(req.Method.ToUpperInvariant()))
                {
                    _kept.Add(new Answer("GET", path + req.QueryString.Value, 200, body));
                    answer = new Answer(req.Method, full, 200, null);
                }
            }

            if (answer == null)
            {
                ctx.Response.StatusCode = 404;
                return;
            }

            ctx.Response.StatusCode = answer.Status;
            string text = answer.Body?.Replace("{self}", _self);
            if (string.Equals(path, LoginPath, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(text))
                text = RefuseLicences(text);
            if (!string.IsNullOrEmpty(text))
            {
                ctx.Response.ContentType = "application/json; charset=utf-8";
                await ctx.Response.WriteAsync(text);
            }
        }

        /// <summary>
        /// Answers with a query first (the one with most parameters, each of which the request has in
        /// its query or as a top-level value of its JSON body: so the login's app version need not be
        /// in the data, and a scan's answer can follow the barcode it sends), then answers without one; the
        /// latest kept body before the data's answers.
        /// </summary>
        Answer Find(string method, string path, string[] query)
        {
            var all = Enumerable.Reverse(_kept).Concat(_answers).Where(a => string.Equals(a.Method, method, StringComparison.OrdinalIgnoreCase)
                && string.Equals(a.Path.Split('?')[0], path, StringComparison.OrdinalIgnoreCase)).ToList();
            return all.Select(a => (a, q: Pairs(a.Path.Split('?', 2).ElementAtOrDefault(1))))
                .Where(x => x.q.Length > 0 && x.q.All(p => query.Contains(p, StringComparer.OrdinalIgnoreCase)))
                .OrderByDescending(x => x.q.Length).Select(x => x.a).FirstOrDefault()
                ?? all.FirstOrDefault(a => !a.Path.Contains('?'));
        }

        static IEnumerable<string> BodyPairs(string body)
        {
            try { return body.StartsWith('{') && JsonNode.Parse(body) is JsonObject o ? o.Where(p => p.Value is JsonValue).Select(p => $"{p.Key}={p.Value}").ToList() : []; }
            catch (JsonException) { return []; }
        }

        static string[] Pairs(string query) =>
            (query ?? "").TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();

        /// <summary>
        /// The app reads the login answer with Newtonsoft, whose names match in any case, so every
        /// casing of the licence flags is dropped and both are sent as false; a body that can't be
        /// read here (e.g. a kept one) is not sent at all.
        /// </summary>
        static string RefuseLicences(string json)
        {
            try
            {
                if (JsonNode.Parse(json) is not JsonObject login)
                    return json;
                foreach (var key in login.Select(p => p.Key).Where(k => k.Equals("wmsLicensed", StringComparison.OrdinalIgnoreCase)
                    || k.Equals("freightLicensed", StringComparison.OrdinalIgnoreCase)).ToList())
                    login.Remove(key);
                login["wmsLicensed"] = false;
                login["freightLicensed"] = false;
                return login.ToJsonString();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
