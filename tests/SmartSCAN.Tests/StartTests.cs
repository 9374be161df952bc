/*
 * Covers first-run setup and login. A fresh start shows the about screen with a prompt that no
 * client URL is set. Scanning the server's setup barcode and confirming loads settings and opens
 * login, and that screen is kept across a restart. The login tests check the session and login
 * requests that are sent, and that a wrong pin or an unknown device stores no login response.
 */
namespace SmartSCAN.Tests;

public class StartTests
{
    [Fact]
    public async Task SetupScanOpensLoginAndIsKept()
    {
        await using var app = await AppHarness.StartAsync();
        var about = app.Host.Screen();
        Assert.StartsWith("AboutActivity", about);
        Assert.Contains("dialog: \"Client URL Not Setup\"", about);
        // Both sends are concatenated, so the setup prompt is found whichever of the two screens
        // shows it.
        Assert.Contains("Setup Application", app.Send("dialog Ok") + app.Send("scan " + app.Server.Barcode));
        Assert.StartsWith("EmployeeLoginActivity", app.Send("dialog Yes"));
        Assert.True(app.Sent("GET", "api/Settings"));
        Assert.StartsWith("EmployeeLoginActivity", app.Restart());
    }

    [Fact]
    public async Task InvalidSetupBarcodeIsRefused()
    {
        await using var app = await AppHarness.StartAsync();
        app.Send("dialog Ok");
        Assert.Contains("dialog: \"Invalid Setup Barcode\"", app.Send("scan not-a-setup-barcode"));
        // A refused setup barcode must not reach the server, so no request at all is recorded.
        Assert.Empty(app.Requests);
    }

    [Fact]
    public async Task LoginOpensHome()
    {
        await using var app = await AppHarness.LoggedInAsync();
        Assert.True(app.Sent("POST", "erp/sessions"));
        Assert.True(app.Sent("PUT", $"api/Login/SmartSCANLogin?code={AppHarness.Code}&pin={AppHarness.Pin}"));
        Assert.Equal("Tess Tester", Database.Instance.LoginResponse.empName);
    }

    [Fact]
    public async Task LoginRefusesWrongPinAndUnknownDevice()
    {
        // Code 1002 answers with deviceId 0, and login is expected to reject it with the mobility
        // asset message.
        await using var app = await AppHarness.StartAsync(new A("PUT", "api/Login/SmartSCANLogin?code=1002&pin=1234",
            new { empName = "No Device", empId = 12, deviceId = 0, branchId = 41, token = "t", APIVersion = "23.23.1" }));
        app.SetUp();
        // A wrong pin stays on the login screen with a login error dialog, which must be closed
        // before the next attempt.
        var wrong = app.LogIn(pin: "9999");
        Assert.StartsWith("EmployeeLoginActivity", wrong);
        Assert.Contains("dialog: \"Login Error\"", wrong);
        app.Send("dialog ok");
        Assert.Contains("\"Device not setup as a Mobility Asset\"", app.LogIn(code: "1002"));
        Assert.Null(Database.Instance.LoginResponse);
    }
}
