/*
 * Drives the app through AppHarness to check its background work. A forced update after login
 * downloads a package, shows its progress and raises an install intent, and leaving the update
 * screen stops it. Earlier log files are zipped and uploaded after login and again on the "alarm"
 * command, and login errors and device information reach the device API in a form set by the
 * settings' APIVersion. Battery and connectivity broadcasts reach the log and the login and about
 * screens. Logs reads every text log in DebugLogWriter.Instance's folder, and OldLog plants files
 * with a chosen last-access time that the start-up zipping reads.
 */
using System.IO.Compression;
using System.Text.Json.Nodes;

namespace SmartSCAN.Tests;

/// <summary>Forced update, log upload, remote logging, battery and network notices.</summary>
public class BackgroundTests
{
    const string ZipUpload = "api/ZippedLogFiles/SmartSCANZip";
    /// <summary>
    /// Serialised, the body is {"apk":"…"} with 5000 'A' characters: 8 characters before the run
    /// and 2 after, so 5010 bytes. That is the file length checked after the download.
    /// </summary>
    static readonly A Update = new("PUT", "api/SmartSCAN/DownloadUpdate", new { apk = new string('A', 5000) });

    /// <summary>
    /// The code is part of the answer's path, so a login with another code gets no answer from it.
    /// The version sets the APIVersion the app reads after login, and forceUpdate sets the
    /// ForceUpdate flag that sends a login to DownloadUpdateActivity.
    /// </summary>
    static A Login(string code = AppHarness.Code, string version = "23.23.1", bool forceUpdate = false) => new("PUT", $"api/Login/SmartSCANLogin?code={code}&pin={AppHarness.Pin}",
        new { empName = "Tess Tester", empId = 11, deviceId = 21, entityId = 1, branchId = 41, token = "t", APIVersion = version, ForceUpdate = forceUpdate });

    /// <summary>Every DebugLogWriter file of the app, one text.</summary>
    internal static string Logs => string.Concat(Directory.GetFiles(DebugLogWriter.Instance.DefaultFolderPath, "*.txt").Select(File.ReadAllText));

    /// <summary>A log file in the app's files folder last read the given number of days ago.</summary>
    internal static string OldLog(string name, int daysAgo = 1)
    {
        var path = Path.Combine(DebugLogWriter.Instance.DefaultFolderPath, name);
        // The text "line of " plus the name lets a test find this exact content again inside a zip
        // entry.
        File.WriteAllText(path, "line of " + name);
        // Zipping goes by last access, not by the date in the name: daysAgo 0 keeps the file on
        // today, so it stays out of the zip.
        File.SetLastAccessTime(path, DateTime.Now.AddDays(-daysAgo));
        return path;
    }

    [Fact]
    public async Task ForcedUpdateDownloadsAndAsksTheHostToInstall()
    {
        // The login answer carries ForceUpdate = true, so LogIn ends on the update screen instead
        // of Home.
        await using var app = await AppHarness.StartAsync(Login(forceUpdate: true), Update);
        app.SetUp();
        var screen = app.LogIn();
        // The download is written into the log folder under this name. DebugLogWriterTests shows
        // that the next start deletes any .apk there.
        var apk = Path.Combine(DebugLogWriter.Instance.DefaultFolderPath, "jaixpud-update.apk");
        Assert.StartsWith("DownloadUpdateActivity", screen);
        Assert.Contains("SoftwareUpdateStatusTextView TextView \"Download Finished\"", screen);
        Assert.Contains("SoftwareUpdateProgressBar ProgressBar 100/100", screen);
        Assert.Contains($"intent: android.intent.action.VIEW file://{apk} application/vnd.android.package-archive", screen);
        Assert.Equal(5010, new FileInfo(apk).Length); // the answer's body: {"apk":"AAA…"}
        Assert.True(app.Sent("PUT", Update.Path));
        Assert.True(app.Sent("POST", "api/SmartSCAN/LogInformation?message=SOFTWARE UPDATE - Download started - 5.0kB"));
    }

    [Fact]
    public async Task MissingUpdateShowsTheFailure()
    {
        // The same update path now answers 404 with no body. The failure dialog names the step and
        // the status code, and no install intent follows.
        await using var app = await AppHarness.StartAsync(Login(forceUpdate: true), Update with { Status = 404, Body = null });
        app.SetUp();
        var screen = app.LogIn();
        Assert.Contains("dialog: \"Api Request Failure\" \"At:DownloadUpdate\nError:NotFound", screen);
        Assert.DoesNotContain("intent:", screen);
    }

    [Fact]
    public async Task LeavingTheUpdateStopsIt()
    {
        await using var app = await AppHarness.LoggedInAsync(Update);
        // The update screen is opened by hand from Home. ForceUpdate is set on the stored login
        // response first, rather than logging in again with a forced-update answer.
        app.Host.Run(() =>
        {
            Database.Instance.LoginResponse.ForceUpdate = true;
            var home = app.Host.CurrentActivity;
            home.StartActivity(new Android.Content.Intent(home, typeof(DownloadUpdateActivity)));
            // the user leaves the update screen right after it opens, while the download is under way
            SynchronizationContext.Current.Post(_ => app.Host.CurrentActivity.Finish(), null);
        });
        // Home as the top screen with no intent shows that the download, once cancelled, never
        // reached the install step.
        var screen = app.Host.Screen();
        Assert.StartsWith("HomeActivity", screen);
        Assert.DoesNotContain("intent:", screen);
    }

    [Theory]
    [InlineData(200, 1)]
    [InlineData(500, 2)]
    public async Task EarlierLogsAreZippedAndUploadedAfterLoginAndAtNight(int status, int uploads)
    {
        // For 200 the zip goes once after login and the alarm finds nothing left, so 1 upload. For
        // 500 the zip stays, the alarm tries again, one zip remains and an error line goes to
        // LogDebug.
        await using var app = await AppHarness.StartAsync(new A("PUT", ZipUpload, null, status));
        OldLog("App_01012024.txt");
        // The old log has to exist before Restart, because the zipping happens at start-up.
        app.Restart();
        app.SetUp();
        app.LogIn();
        var sent = JsonNode.Parse(app.Requests.Single(r => r.Path == ZipUpload).Body);
        // FileBytesString holds the zip as base64. The planted file comes back as an entry under
        // its own name, with its own content.
        using var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String((string)sent["FileBytesString"])));
        Assert.Equal("line of App_01012024.txt", new StreamReader(zip.GetEntry("App_01012024.txt").Open()).ReadToEnd());
        Assert.EndsWith(".zip", (string)sent["FileName"]);

        app.Send("alarm");
        Assert.Equal(uploads, app.Requests.Count(r => r.Path == ZipUpload));
        Assert.Equal(status == 200 ? 0 : 1, Directory.GetFiles(DebugLogWriter.Instance.DefaultFolderPath, "*.zip").Length);
        Assert.Equal(status != 200, app.Sent("POST", "api/SmartSCAN/LogDebug?message=Upload zip filest - Error: InternalServerError"));
    }

    [Theory]
    [InlineData("23.23.1", "POST", "api/SmartSCAN/LogError?message=EmployeeLoginActivity.QueryLoginDetails", true)]
    [InlineData("21.16", "PUT", "api/SmartSCAN/LogException", false)]
    public async Task ErrorsAndInformationReachTheDeviceApi(string version, string method, string errorPath, bool information)
    {
        // Three answers: settings carrying the version, a login for code 1002 whose empId is not a
        // number (this makes the login fail), and a good login for the default code. With 23.23.1
        // the error goes as a POST to LogError with the text in the query, and device information
        // is logged. With 21.16 it goes as a PUT to LogException, and no device information is
        // sent.
        await using var app = await AppHarness.StartAsync(new A("GET", "api/Settings", $$"""{"APIVersion":"{{version}}","ErpApiService":"{self}/erp/"}"""),
            new A("PUT", $"api/Login/SmartSCANLogin?code=1002&pin={AppHarness.Pin}", """{"empId":"not a number"}"""), Login(version: version));
        app.SetUp();
        Assert.Contains("\"An error has occured with the login process.", app.LogIn(code: "1002"));
        var error = app.Requests.Single(r => r.Method == method && r.Path.StartsWith(errorPath));
        // The text is looked for in path and body together, because one API version puts it in the
        // query and the other in the body.
        Assert.Contains("EmployeeLoginActivity.QueryLoginDetails", error.Path + error.Body);
        app.Send("dialog ok");
        Assert.StartsWith("HomeActivity", app.LogIn());
        Assert.Equal(information, app.Sent("POST", "api/SmartSCAN/LogInformation?message=Device Information - Manu:[Zebra Technologies]"));
    }

    [Fact]
    public async Task BatteryBroadcastsAreLoggedAndLowBatteryIsShown()
    {
        await using var app = await AppHarness.StartAsync();
        app.SetUp();
        // The charge comes from level/scale, so 12 of 100 shows as 12%. The BATTERY_LOW toast and
        // log line use this last reading.
        app.Send("broadcast android.intent.action.BATTERY_CHANGED level=12 scale=100 status=3 plugged=0");
        Assert.Contains("toast: battery LOW. Charge: 12%", app.Send("broadcast android.intent.action.BATTERY_LOW"));
        // Status 2 with plugged 1 reads as Charging on Ac. The POWER_CONNECTED after it logs
        // Prev:Discharging (status 3 before) and Now:Charging, and BATTERY_OKAY then reports 50%.
        app.Send("broadcast android.intent.action.BATTERY_CHANGED level=50 scale=100 status=2 plugged=1");
        app.Send("broadcast android.intent.action.ACTION_POWER_CONNECTED");
        app.Send("broadcast android.intent.action.BATTERY_OKAY");
        // Status 3 again, so the disconnect below logs Prev:Charging - Now:Discharging.
        app.Send("broadcast android.intent.action.BATTERY_CHANGED level=30 scale=100 status=3 plugged=0");
        app.Send("broadcast android.intent.action.ACTION_POWER_DISCONNECTED");
        var log = Logs;
        Assert.Contains("BatteryLowMonitor BATTERY IS LOW. Charge: 12%", log);
        Assert.Contains("BatteryChargeMonitor PowerConnectedChanged. Prev:Discharging - Now:Charging. ChargeType:Ac", log);
        Assert.Contains("BatteryOkMonitor BATTERY IS OK. Charge: 50%", log);
        Assert.Contains("BatteryChargeMonitor PowerConnectedChanged. Prev:Charging - Now:Discharging.", log);
    }

    [Fact]
    public async Task ConnectivityChangesReachLoginAndAbout()
    {
        await using var app = await AppHarness.StartAsync();
        app.SetUp();
        // noConnectivity=true shows the no-network label and disables the Login button until a
        // connected broadcast arrives.
        var off = app.Send("broadcast android.net.conn.CONNECTIVITY_CHANGE noConnectivity=true");
        Assert.Contains("noConnectionLabel TextView \"No network connection\"", off);
        Assert.Contains("buttonTryLogin Button \"Login\" (disabled)", off);
        Assert.Contains("AboutNetworkStateTextView TextView \"No Available Network\"", app.Send("menu login_menu_opt_about"));
        app.Send("back");
        // networkType=0 counts as connected and re-enables Login. The about screen later names
        // this as MOBILE.
        Assert.DoesNotContain("(disabled)", app.Send("broadcast android.net.conn.CONNECTIVITY_CHANGE networkType=0"));
        app.Send("broadcast android.net.conn.CONNECTIVITY_CHANGE"); // no extras: ignored
        Assert.Contains("AboutNetworkStateTextView TextView \"Network:MOBILE - Status:Connected\"", app.Send("menu login_menu_opt_about"));
        Assert.Contains("Connection State Changed. From:IsNotAvailable To:Connected", Logs);
    }
}
