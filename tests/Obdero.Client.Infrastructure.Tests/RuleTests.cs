/*
 * Covers behaviour shared across the API services rather than any one route. It tests how HTTP
 * statuses and error bodies turn into results, how the JWT handler sends and refreshes tokens, how
 * an API key replaces the JWT, how the configured address is checked, and what an unreachable
 * server yields. The authentication tests put Wire under the named client, so only the login and
 * refresh calls reach the local server.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.DependencyInjection;
using Obdero.Client.Infrastructure.Services.Api.Branches;
using Obdero.Client.Infrastructure.Services.Authentication;
using Obdero.Client.Infrastructure.Wrapper;

namespace Obdero.Client.Infrastructure.Tests;

public class RuleTests
{
    /// <summary>
    /// 503 has no status of its own and falls to GenericError, while 500 maps to
    /// InternalServerError. A 201 with a body succeeds as Created.
    /// </summary>
    [Theory]
    [InlineData(201, """{"branchId":1}""", ResultStatus.Created, null)]
    [InlineData(409, """{"errors":["Taken"],"traceId":"t9"}""", ResultStatus.Conflict, "Taken")]
    [InlineData(500, null, ResultStatus.InternalServerError, "InternalServerError, without any details")]
    [InlineData(503, null, ResultStatus.GenericError, "GenericError, without any details")]
    public async Task ResultExtensions_map_status_and_errors(int status, string body, ResultStatus expected, string error)
    {
        await using var erp = await Erp.StartAsync([new("GET", "branches/1", body, status), new("PUT", "branches/1", body, status)]);
        var branches = erp.Get<IBranchService>();
        // The GET and the PUT get the same status and body, so both request paths must map them
        // alike.
        foreach (var r in new IResult[] { await branches.GetBranchAsync(1), await branches.UpdateBranchAsync(1, new()) })
        {
            Assert.Equal(expected, r.StatusCode);
            Assert.Equal(error == null, r.HasSucceeded);
            Assert.Contains(error ?? "", string.Join(",", r.Errors));
        }
    }

    [Theory]
    [InlineData(true, "Bearer " + Erp.Jwt + ",Bearer A2", ResultStatus.Success)]
    [InlineData(false, "", ResultStatus.Unauthorized)]
    public async Task JwtAuthenticationHandler_sends_the_token_and_retries_a_401_once_refreshed(bool login, string sent, ResultStatus expected)
    {
        // Only the refreshed token A2 is let through; the token from login, or no token at all,
        // gets 401.
        var wire = new Wire(q => q.Headers.Authorization?.Parameter == "A2" ? HttpStatusCode.OK : HttpStatusCode.Unauthorized);
        // Registering the client named with an empty string puts Wire under the branch calls. The
        // refresh still goes to the server, and Sent records it because Sent drops only the exact
        // path erp/sessions.
        await using var erp = await Erp.StartAsync([new("POST", "sessions/refresh", """{"accessToken":"A2","refreshToken":"R2"}""")],
            more: s => s.AddHttpClient("").ConfigurePrimaryHttpMessageHandler(() => wire), login: login);
        var r = await erp.Get<IBranchService>().GetBranchAsync(1);
        Assert.Equal(expected, r.StatusCode);
        Assert.Equal(sent, string.Join(",", wire.Auth));
        // The refresh sends R1, the refresh token that the login answer handed out.
        Assert.Equal(login, erp.Sent.Contains(new("POST", "erp/sessions/refresh", """{"refreshToken":"R1"}""")));
    }

    [Theory]
    [InlineData(null, "Bearer " + Erp.Jwt)]
    [InlineData("K1", "ApiKey K1")]
    public async Task AddNamedHttpClients_uses_the_api_key_instead_of_the_jwt(string apiKey, string sent)
    {
        var wire = new Wire(_ => HttpStatusCode.OK);
        await using var erp = await Erp.StartAsync([], c => { if (apiKey != null) c.WithApiKeyAuthentication(_ => apiKey); },
            s => s.AddHttpClient("").ConfigurePrimaryHttpMessageHandler(() => wire));
        Assert.True((await erp.Get<IBranchService>().GetBranchAsync(1)).HasSucceeded);
        Assert.Equal(sent, wire.Auth.Single());
    }

    [Theory]
    [InlineData(" ", "No address configured!")]
    [InlineData("erp/", "Invalid address configured!")]
    public async Task AddNamedHttpClients_checks_the_address(string address, string error)
    {
        await using var erp = await Erp.StartAsync([], c => c.WithApiAddress(_ => address), login: false);
        var r = await erp.Get<IBranchService>().GetBranchAsync(1);
        Assert.Equal(ResultStatus.GenericError, r.StatusCode);
        Assert.EndsWith(error, r.Errors.Single());
    }

    [Fact]
    public async Task No_server_gives_a_failed_result_carrying_the_error()
    {
        // Binding port 0 lets the system pick a free port, and stopping the listener leaves
        // nothing there, so the connection is refused.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        await using var erp = await Erp.StartAsync([], c => c.WithApiAddress(_ => $"http://127.0.0.1:{port}/erp/"), login: false);
        // Both the login and a service call come back as failed results that carry the socket
        // error instead of throwing.
        foreach (var r in new IResult[] { await erp.Get<IAuthenticationService>().LoginAsync("ann", "pw", 101), await erp.Get<IBranchService>().GetBranchAsync(1) })
        {
            Assert.False(r.HasSucceeded);
            Assert.Contains("Connection refused", r.Errors.Single());
        }
    }
}
