using System.Text.Json;
using System.Text.Json.Nodes;
using Android.Content;
using Android.Host;
using ApiServer;
using Microsoft.Extensions.DependencyInjection;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartSCAN.Tests;

/// <summary>An answer of the back-end stand-in: Body is JSON text or an object to serialize.</summary>
public record A(string Method, string Path, object Body = null, int Status = 200);

/// <summary>The back-end stand-in with the test's answers and the app on the Android host, on a fresh data folder.</summary>
public sealed class AppHarness : IAsyncDisposable
{
    public const string Code = "1001", Pin = "1234";

    /// <summary>Settings, the device login for Code/Pin (entity 1, warehouse 31, depot 61), the ERP login and entity 1's WMS settings.</summary>
    public static readonly A[] Base =
    [
        new("GET", "api/Settings", """{"APIVersion":"23.23.1","ErpApiService":"{self}/erp/","Settings":{"CompanyName":"Test Co"}}"""),
        new("PUT", $"api/Login/SmartSCANLogin?code={Code}&pin={Pin}", """
            {"empName":"Tess Tester","empId":11,"deviceCode":"SCAN01","deviceId":21,"warehouseId":31,"whName":"Main Warehouse","entityId":1,
             "branchId":41,"branchName":"Branch","depotId":61,"depotName":"Depot","accessAccId":51,"token":"user-token","idleTimeout":30,"APIVersion":"23.23.1"}
            """),
        new("POST", "erp/sessions", """{"accessToken":"eyJhbGciOiJub25lIn0.eyJleHAiOjQxMDI0NDQ4MDB9.","refreshToken":"R1"}"""),
        new("GET", "erp/entities/1/warehouse-settings", """{"entityId":1}"""),
    ];

    public RunningServer Server { get; private set; }
    public AndroidHost Host { get; private set; }
    public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "smartscan-test-" + Guid.NewGuid().ToString("N"));
    public IReadOnlyList<RecordedRequest> Requests => Server.Requests;

    /// <summary>Starts both; the test's answers come before Base, so they win over it.</summary>
    public static async Task<AppHarness> StartAsync(params A[] answers)
    {
        var list = new JsonArray(answers.Concat(Base).Select(a => (JsonNode)new JsonObject
        {
            ["method"] = a.Method, ["path"] = a.Path, ["status"] = a.Status,
            ["body"] = a.Body is string s ? JsonNode.Parse(s) : JsonSerializer.SerializeToNode(a.Body),
        }).ToArray());
        var h = new AppHarness { Server = await ApiServerHost.StartAsync(new JsonObject { ["secret"] = "test-secret", ["answers"] = list }.ToJsonString()) };
        h.Restart();
        return h;
    }

    /// <summary>Started, set up and logged in: Home is open.</summary>
    public static async Task<AppHarness> LoggedInAsync(params A[] answers)
    {
        var h = await StartAsync(answers);
        h.SetUp();
        Assert.StartsWith("HomeActivity", h.LogIn());
        return h;
    }

    /// <summary>Quits the app and starts it again on the same data folder.</summary>
    public string Restart()
    {
        Host?.Dispose();
        Host = new AndroidHost();
        Host.Start(typeof(SmartSCANApp).Assembly, DataFolder);
        return Host.Screen();
    }

    public string Send(string command) => Host.Send(command);

    /// <summary>From About with its "Client URL Not Setup" dialog: scans the stand-in's setup barcode and says Yes.</summary>
    public string SetUp()
    {
        Send("dialog Ok");
        Send("scan " + Server.Barcode);
        return Send("dialog Yes");
    }

    public string LogIn(string code = Code, string pin = Pin)
    {
        Send("type editTextLoginCode " + code);
        Send("type editTextLoginPin " + pin);
        return Send("click buttonTryLogin");
    }

    /// <summary>Puts the app in the state a licensed login leaves: the flags, the ids, for WMS the entity's WMS
    /// settings loaded through the app's own ERP client (Base answers entity 1), and Home opened again as the login
    /// opens it (the unlicensed Home turned scanning off); returns Home's screen.</summary>
    public async Task<string> LicenseAsync(bool wms = false, bool freight = false, int? warehouseId = null, int? depotId = null)
    {
        var login = Database.Instance.LoginResponse ?? throw new InvalidOperationException("log in first");
        Obdero.Contracts.Frontend.Entities.GetWarehouseSettings.IWarehouseSettings settings = null;
        if (wms)
        {
            using var scope = Startup.CreateScope();
            var r = await scope.ServiceProvider.GetRequiredService<IEntityService>().GetWarehouseSettingsAsync(login.entityId);
            Assert.True(r.HasSucceeded, string.Join("; ", r.Errors));
            settings = r.Value;
        }
        Host.Run(() =>
        {
            login.wmsLicensed = wms;
            login.freightLicensed = freight;
            login.warehouseId = warehouseId ?? login.warehouseId;
            login.depotId = depotId ?? login.depotId;
            Database.Instance.EntityLevelWmsSettings = settings;
        });
        return Start<HomeActivity>(i => i.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.ClearTask));
    }

    /// <summary>Starts an activity from the current one with an intent that fill may add extras to; returns the screen.</summary>
    public string Start<T>(Action<Intent> fill = null) where T : Android.App.Activity
    {
        Host.Run(() =>
        {
            var intent = new Intent(Host.CurrentActivity, typeof(T));
            fill?.Invoke(intent);
            Host.CurrentActivity.StartActivity(intent);
        });
        return Host.Screen();
    }

    public bool Sent(string method, string pathStart) => Requests.Any(r => r.Method == method && r.Path.StartsWith(pathStart, StringComparison.OrdinalIgnoreCase));

    public async ValueTask DisposeAsync()
    {
        Host?.Dispose();
        await Server.DisposeAsync();
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }
}
