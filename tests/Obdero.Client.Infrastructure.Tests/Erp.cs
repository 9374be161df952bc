/*
 * Starts a local API server with a test's canned answers, wires the Obdero infrastructure services
 * to its erp/ path and, unless told otherwise, logs in through it before the test runs. Tests
 * resolve services with Get, then read what reached the server through Sent or Last and compare
 * results as JSON through Json. Wire replaces the network under a named HTTP client: it answers
 * each request with a status chosen per request and records the Authorization header that request
 * carried. DisposeAsync releases the service provider before it stops the server.
 */
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using ApiServer;
using Microsoft.Extensions.DependencyInjection;
using Obdero.Client.Infrastructure.Configuration;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Authentication;

namespace Obdero.Client.Infrastructure.Tests;

/// <summary>An answer of the stand-in; the path is under erp/.</summary>
public record A(string Method, string Path, string Body = null, int Status = 200);

/// <summary>The stand-in started with the test's answers and 001 registered against it, logged in.</summary>
public sealed class Erp : IAsyncDisposable
{
    public const string Jwt = "eyJhbGciOiJub25lIn0.eyJleHAiOjQxMDI0NDQ4MDB9.";
    public RunningServer Server { get; private init; }
    public ServiceProvider Provider { get; private init; }

    public static async Task<Erp> StartAsync(A[] answers, Action<IObderoConfigurator> configure = null, Action<IServiceCollection> more = null, bool login = true)
    {
        // The login answer goes last, after the test's own answers. Every path gets the erp/
        // prefix, and each body is parsed so that it is embedded as JSON rather than as a string.
        var list = new JsonArray(answers.Append(new A("POST", "sessions", $$"""{"accessToken":"{{Jwt}}","refreshToken":"R1"}"""))
            .Select(a => (JsonNode)new JsonObject { ["method"] = a.Method, ["path"] = "erp/" + a.Path, ["status"] = a.Status, ["body"] = a.Body == null ? null : JsonNode.Parse(a.Body) }).ToArray());
        var server = await ApiServerHost.StartAsync(new JsonObject { ["answers"] = list }.ToJsonString());
        // The address is set before configure runs, so a test's configure can replace it.
        var services = new ServiceCollection().AddLogging().AddObderoInfrastructure(c => { c.WithApiAddress(_ => server.BaseUrl + "erp/"); configure?.Invoke(c); });
        more?.Invoke(services);
        var erp = new Erp { Server = server, Provider = services.BuildServiceProvider() };
        if (login)
            Assert.True((await erp.Get<IAuthenticationService>().LoginAsync("ann", "pw", 101)).HasSucceeded);
        return erp;
    }

    /// <summary>
    /// Each call opens a new scope, so two calls never share a scoped service.
    /// </summary>
    public T Get<T>() => Provider.CreateScope().ServiceProvider.GetRequiredService<T>();

    /// <summary>The requests after the login.</summary>
    public RecordedRequest[] Sent => Server.Requests.Where(r => r.Path != "erp/sessions").ToArray();

    /// <summary>
    /// Unlike Sent, this can be the login request itself.
    /// </summary>
    public RecordedRequest Last => Server.Requests[^1];

    /// <summary>A parsed value as JSON with its own (also internal) type's property names.</summary>
    public static string Json(object value) => JsonSerializer.Serialize(value, value.GetType());

    public async ValueTask DisposeAsync()
    {
        await Provider.DisposeAsync();
        await Server.DisposeAsync();
    }
}

/// <summary>Stands in for the network under the authenticated client; records each Authorization header.</summary>
public sealed class Wire(Func<HttpRequestMessage, HttpStatusCode> status) : HttpMessageHandler
{
    public List<string> Auth { get; } = [];

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        Auth.Add(request.Headers.Authorization?.ToString());
        return Task.FromResult(new HttpResponseMessage(status(request)) { Content = new StringContent("{}") });
    }
}
