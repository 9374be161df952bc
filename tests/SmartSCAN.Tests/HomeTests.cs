/*
 * Drives the Home screen through AppHarness with scripted server answers. It checks what the main
 * menu offers with and without a licence, where a scanned or typed barcode leads, and how logout
 * and the idle alarm return to the login screen. For scans, a QueryScan answer that names a result
 * takes precedence over a WMS match. When it names none, the WMS stock search, docket lookup and
 * group-pick lookup decide what Home shows. Tests build their answers from the helpers at the top,
 * LicensedHomeAsync appends NoStock after them, and Alarms reads the idle-logout alarm by
 * reflection.
 */
using System.Reflection;
using Android.App;
using Android.Content;

namespace SmartSCAN.Tests;

public class HomeTests
{
    // WMS answers for "nothing here": tests put theirs first, so theirs win.
    static readonly A[] NoStock = [new("POST", "erp/stock/search", """{"stock":[]}"""), new("GET", "erp/dockets", """{"dockets":[]}""")];

    /// <summary>
    /// Builds one detailedStockOnHand entry, using conv as both the UOM id and its baseConversion.
    /// For example, Line("Carton", 12, 12, "LP902") is 12 base units held as one 12-unit carton.
    /// extra is spliced raw inside the object, so it must begin with a comma.
    /// </summary>
    static string Line(string uom, int conv, int qty, string lp = "LP1", string extra = "") =>
        $$"""{"licensePlate":{"number":"{{lp}}"},"baseQuantity":{{qty}},"product":{"id":1,"code":"W1","description":"Widget","gtin13":"9300000000001"},"pickPutProductUom":{"id":{{conv}},"name":"{{uom}}","baseConversion":{{conv}}}{{extra}}}""";

    /// <summary>
    /// Answers the stock search with the given JSON and the detailed-stock lookup with the lines
    /// joined into one array.
    /// </summary>
    static A[] Stock(string search, params string[] lines) =>
        [new("POST", "erp/stock/search", search), new("GET", "erp/stock/detailed", $$"""{"detailedStockOnHand":[{{string.Join(",", lines)}}]}""")];

    /// <summary>
    /// The payload is serialised to a JSON string and sent as a string field beside dataType. A
    /// null payload therefore arrives as the text "null".
    /// </summary>
    static A QueryScan(string barcode, string dataType, object payload) =>
        new("PUT", "api/SmartSCAN/QueryScan?barcode=" + barcode, new { dataType, payload = Newtonsoft.Json.JsonConvert.SerializeObject(payload) });

    /// <summary>Logged in, licensed from behind the check, and Home opened again as the login opens it.</summary>
    static async Task<AppHarness> LicensedHomeAsync(params A[] answers)
    {
        var app = await AppHarness.LoggedInAsync([.. answers, .. NoStock]);
        // The barcode entry appears only once licensed; MainMenuUnlicensedOffersOnlyAbout checks
        // its absence before.
        Assert.Contains("barcodeEntry EditText", await app.LicenseAsync(wms: true, freight: true));
        return app;
    }

    /// <summary>
    /// Fails unless the top activity is T, then hands back its intent so the caller can check the
    /// extras it was started with.
    /// </summary>
    static Intent Opened<T>(AppHarness app) where T : Activity
    {
        var top = app.Host.CurrentActivity;
        Assert.IsType<T>(top);
        return top.Intent;
    }

    /// <summary>
    /// Returns only the alarms whose PendingIntent is the idle-logout monitor's own, read from
    /// non-public fields. The list is filtered under its lock, and ToList hands back a snapshot.
    /// </summary>
    static List<(long at, PendingIntent op)> Alarms(AppHarness app)
    {
        var am = (AlarmManager)app.Host.Application.GetSystemService(Context.AlarmService);
        var all = (List<(long at, PendingIntent op)>)typeof(AlarmManager).GetField("Alarms", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(am);
        var idle = typeof(IdleLogoutMonitor).GetField("_pi", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(IdleLogoutMonitor.Instance);
        lock (all) return all.Where(a => a.op == idle).ToList();
    }

    [Fact]
    public async Task MainMenuUnlicensedOffersOnlyAbout()
    {
        await using var app = await AppHarness.LoggedInAsync();
        var home = app.Host.Screen();
        Assert.DoesNotContain("barcodeEntry", home);
        var menu = app.Send("menu action_main_menu");
        Assert.StartsWith("MainMenuActivity", menu);
        // Unlicensed, the list is just the OTHER header at row 0 and About at row 1; the next
        // assertion proves there is no row 2.
        Assert.Contains("[0] header_text=\"OTHER\"\n    [1] Text=\"About\"", menu.ReplaceLineEndings("\n"));
        Assert.DoesNotContain("[2]", menu);
        Assert.StartsWith("AboutActivity", app.Send("item main_menu_lv 1"));
    }

    [Fact]
    public async Task NetworkNoticesReachHomeOnlyWhileItIsShown()
    {
        await using var app = await AppHarness.LoggedInAsync();
        const string Off = "broadcast android.net.conn.CONNECTIVITY_CHANGE noConnectivity=true";
        Assert.Contains("toast: Network ", app.Send(Off));
        app.Send("menu action_main_menu");
        // With the main menu on top, Home gets no notice, so no toast appears even for a change of
        // network.
        Assert.DoesNotContain("toast: Network ", app.Send("broadcast android.net.conn.CONNECTIVITY_CHANGE networkType=0"));
        app.Send("back");
        // Back on Home, the notice reaches it again.
        Assert.Contains("toast: Network ", app.Send(Off));
    }

    [Fact]
    public async Task MainMenuLicensedOffersFreightAndWarehouse()
    {
        await using var app = await LicensedHomeAsync();
        var menu = app.Send("menu action_main_menu");
        foreach (var row in new[] { "[0] header_text=\"FREIGHT\"", "[1] Text=\"Consignment Scan\"", "[6] Text=\"Connote Search\"", "[7] header_text=\"WAREHOUSE\"",
                     "[8] Text=\"Docket Search\"", "[12] Text=\"Replenishment Jobs\"", "[13] header_text=\"OTHER\"", "[14] Text=\"About\"" })
            Assert.Contains(row, menu);
        // Row 7 is the WAREHOUSE header; tapping it leaves the menu in place.
        Assert.StartsWith("MainMenuActivity", app.Send("item main_menu_lv 7")); // a header opens nothing
        app.Send("item main_menu_lv 2");
        // Row 2 opens the manifest list asking for departing manifests, and the menu is closed
        // rather than left under it.
        Assert.True(Opened<ManifestListActivity>(app).GetBooleanExtra("_queryDepartingManifests", false));
        Assert.DoesNotContain(app.Host.Activities, a => a is MainMenuActivity);
    }

    [Theory]
    [InlineData("[\"LPN\"]", false, typeof(ApplyLicensePlatesActivity))]
    [InlineData("[\"LPN\"]", true, typeof(ApplyLicensePlatesToDetailLinesActivity))]
    [InlineData("[]", true, null)]
    public async Task ApplyLicensePlatesItemFollowsTheLogin(string prefixes, bool link, Type opens)
    {
        // The login answer turns on license plate management and sets the prefix list and
        // detail-line linking per case. A non-empty prefix list shows the item, and the link flag
        // picks the screen; an empty list hides it even when the flag is on.
        await using var app = await AppHarness.LoggedInAsync(new A("PUT", $"api/Login/SmartSCANLogin?code={AppHarness.Code}&pin={AppHarness.Pin}", $$"""
            {"empName":"Tess Tester","empId":11,"deviceId":21,"warehouseId":31,"entityId":1,"branchId":41,"depotId":61,"token":"t","idleTimeout":30,"APIVersion":"23.23.1",
             "IsLicensePlateManagementOn":true,"LPNPrefixList":{{prefixes}},"LinkBarcodedPackagesToDetailLines":{{(link ? "true" : "false")}}}
            """));
        // Only the freight licence is granted, so the item sits straight under the FREIGHT header
        // at row 1.
        await app.LicenseAsync(freight: true);
        var menu = app.Send("menu action_main_menu");
        if (opens == null) { Assert.DoesNotContain("Apply License Plates", menu); return; }
        Assert.Contains("[1] Text=\"Apply License Plates\"", menu);
        app.Send("item main_menu_lv 1");
        Assert.IsType(opens, app.Host.CurrentActivity);
    }

    [Fact]
    public async Task ScanBinShowsItsStockByProduct()
    {
        // Two plates in one bin: LP901 holds 12 Each and LP902 holds 12 base units as one carton.
        // 12 + 12 = 24 base units, which divides by the carton's 12, so the product line reads "2
        // x Cartons".
        await using var app = await LicensedHomeAsync(Stock("""{"matchedStorageBins":[{"fullName":"A-01-01"}],"stock":[{"licensePlateId":901},{"licensePlateId":902}]}""",
            Line("Each", 1, 12, "LP901", ""","batch":"B1","dateRequirement":"2030-01-31T00:00:00","dateRequirementType":20,"allocatedQuantity":3"""), Line("Carton", 12, 12, "LP902")));
        var bin = app.Send("scan BIN-A1");
        Assert.Contains("locationValue TextView \"A-01-01\"", bin);
        Assert.Contains("[0] productValue=\"Widget\" qtyValue=\"2 x Cartons\"", bin);
        // After a bin result the entry is cleared for the next scan.
        Assert.Contains("barcodeEntry EditText \"\"", bin);
        // Expanding the product row lists one child row per plate, here 0/0 and 0/1, with batch,
        // allocated quantity and date from LP901.
        var rows = app.Send("item binStockList 0");
        Assert.Contains("[  0/0] licenseValue=\"LP901\"", rows);
        Assert.Contains("batchValue=\"B1\"", rows);
        Assert.Contains("reservedValue=\"3\"", rows);
        Assert.Contains($"expiryLabel=\"BBD:\" expiryValue=\"{new DateTime(2030, 1, 31).ToShortDateString()}\"", rows);
        Assert.Contains("[  0/1] licenseValue=\"LP902\"", rows);
        Assert.Contains("gtinLabel=\"GTIN13:\" gtinValue=\"9300000000001\"", rows);
        // The scan reaches the device API and the group-pick lookup as well as the WMS, and
        // detailed stock is fetched for both plate ids in one request.
        Assert.True(app.Sent("PUT", "api/SmartSCAN/QueryScan?barcode=BIN-A1"));
        Assert.True(app.Sent("GET", "erp/group-pick-labels/BIN-A1/dockets"));
        Assert.True(app.Sent("GET", "erp/stock/detailed?warehouseId=31&licensePlateId=901&licensePlateId=902"));
    }

    [Fact]
    public async Task ScanUnknownToFreightShowsTheWarehouseBin()
    {
        // The device API knows neither barcode, and with NoStock behind it X3 gets the "not
        // recognised" banner.
        await using var app = await LicensedHomeAsync(QueryScan("X3", "NotFound", null), QueryScan("BIN-A2", "NotFound", null));
        Assert.Contains("responseText TextView \"Scanned barcode not recognised in the database\"", app.Send("scan X3"));
        // From here the stock search matches a bin, and the bin screen replaces the NotFound
        // banner.
        app.Server.Answer("POST", "erp/stock/search", """{"matchedStorageBins":[{"fullName":"A-01-02"}],"stock":[]}""");
        var bin = app.Send("scan BIN-A2");
        Assert.Contains("locationValue TextView \"A-01-02\"", bin);
        Assert.DoesNotContain("responseText", bin);
    }

    [Fact]
    public async Task TypedLicencePlateShowsItsProduct()
    {
        // One plate in bin B-02-01 and consolidation C7, holding 6 Each with 2 allocated.
        await using var app = await LicensedHomeAsync(Stock("""{"stock":[{"licensePlateId":905}],"matchedConsolidations":[{"number":"C7"}]}""",
            Line("Each", 1, 6, "LP905", ""","storageBin":{"fullName":"B-02-01"},"handlingProductUom":{"id":1,"name":"Each","baseConversion":1},"allocatedQuantity":2""")));
        app.Send("type barcodeEntry LP905");
        // Typing the barcode and pressing enter takes the same path as a scan.
        var lp = app.Send("enter barcodeEntry");
        Assert.Contains("productValue TextView \"(W1) Widget\"", lp);
        Assert.Contains("licenseValue TextView \"LP905\"", lp);
        Assert.Contains("locationValue TextView \"B-02-01\"", lp);
        Assert.Contains("consolidationValue TextView \"C7\"", lp);
        Assert.Contains("quantityValue TextView \"6 x Eachs\"", lp);
        Assert.Contains("stockCountValue TextView \"1 LP(s): 6 on hand, 2 allocated (base units)\"", lp);
        Assert.True(app.Sent("GET", "erp/stock/detailed?warehouseId=31&licensePlateId=905"));
    }

    [Fact]
    public async Task ScanPickDocketOpensThePickScreen()
    {
        // The payload's id and number become the pick screen's docket id and one-element docket
        // list; the scan also posts a performance log.
        await using var app = await LicensedHomeAsync(QueryScan("PD77", "pick_docket", new { id = 77, number = "PD77" }));
        app.Send("scan PD77");
        var intent = Opened<PickDocketTabbedActivity>(app);
        Assert.Equal(new[] { "PD77" }, intent.GetStringArrayExtra("_docketNumbers"));
        Assert.Equal(77, intent.GetIntExtra("_docketIdForServices", 0));
        Assert.True(app.Sent("POST", "api/SmartSCAN/LogPerformance"));
    }

    [Fact]
    public async Task UnknownBarcodeShowsNoResultAndAnEmptyEntryIsIgnored()
    {
        await using var app = await LicensedHomeAsync();
        var before = app.Requests.Count;
        // Enter on an empty entry sends no request at all, as the unchanged request count shows.
        Assert.DoesNotContain("responseText", app.Send("enter barcodeEntry"));
        Assert.Equal(before, app.Requests.Count);
        var screen = app.Send("scan NOPE-1");
        Assert.Contains("responseText TextView \"No Result for barcode\"", screen);
        // Unlike a bin result, an unmatched barcode stays in the entry.
        Assert.Contains("barcodeEntry EditText \"NOPE-1\"", screen);
        Assert.True(app.Sent("GET", "erp/dockets?warehouseId=31&docketType=300&barcode=NOPE-1"));
    }

    /// <summary>
    /// Each row is a device API dataType, its payload, and the activity it should open. The two
    /// manifestQuery rows differ only by type: "RunsheetScan" opens the runsheet screen, and its
    /// absence opens the manifest scan screen.
    /// </summary>
    public static TheoryData<string, object, Type> Routes => new()
    {
        { "put_docket", new { id = 5, number = "PT5", EnableSSCC = true, LicensePlate = "L5" }, typeof(PutDocketTabbedActivity) },
        { "connoteQuery", new { cn = new { id = 1 } }, typeof(LabelScanActivity) },
        { "licensePlateQuery", new { }, typeof(LabelScanActivity) },
        { "manifestQuery", new { number = "M1", type = "RunsheetScan" }, typeof(RunsheetScanActivity) },
        { "manifestQuery", new { number = "M1" }, typeof(ManifestScanActivity) },
        { "localVehicleQuery", new { number = "V1" }, typeof(RunsheetScanActivity) },
        { "manifestSearchQuery", new[] { new { number = "M1" } }, typeof(ManifestListActivity) },
        { "trailerLoadQuery", new { }, typeof(TrailerLoadScanActivity) },
        { "stock_take_job", new { jobId = 3, LocationCount = 4 }, typeof(StockTakeJobActivity) },
    };

    [Theory, MemberData(nameof(Routes))]
    public async Task DeviceApiResultsOpenTheirScreen(string dataType, object payload, Type opens)
    {
        await using var app = await LicensedHomeAsync(QueryScan("X1", dataType, payload));
        app.Send("scan X1");
        Assert.IsType(opens, app.Host.CurrentActivity);
        var i = app.Host.CurrentActivity.Intent;
        if (dataType == "put_docket") // the freight screens take their result from Database, not the intent
            Assert.Equal(("PT5", 5, true, "L5"), (i.GetStringExtra("DocketNumber"), i.GetIntExtra("DocketId", 0), i.GetBooleanExtra("EnableSSCC", false), i.GetStringExtra("LicensePlate")));
        // The job's LocationCount of 4 is stored on Database as the locations remaining.
        if (dataType == "stock_take_job")
            Assert.Equal(4, Database.Instance.CurrentStockTakeJob.LocationCountRemaining);
    }

    [Theory]
    [InlineData("RetrieveError", "Server is busy", "Server is busy")]
    [InlineData("DocketIsCancelled", null, "This docket has been cancelled")]
    [InlineData("EmptyFleetQuery", """{"type":"Truck","code":"T9"}""", "Truck 'T9' scanned, but has no current manifest")]
    [InlineData("dockLocationQuery", """{"name":"Dock 2"}""", "Dock Location: 'Dock 2'\\nPlease scan Freight label first, then dock location")]
    [InlineData("GroupPickLabel", null, "No result for barcode. \\nGroupPickLabel is not supported.")]
    public async Task DeviceApiResultsThatOpenNothingShowTheirBanner(string dataType, string payload, string banner)
    {
        // Here the payload is sent as given, not serialised, so the text reaches the banner
        // unchanged. The stock search still matches a plate, so the banner must win over that
        // match.
        await using var app = await LicensedHomeAsync([new A("PUT", "api/SmartSCAN/QueryScan?barcode=X2", new { dataType, payload }),
            .. Stock("""{"stock":[{"licensePlateId":905}]}""", Line("Each", 1, 6))]);
        var screen = app.Send("scan X2");
        // None of these answers leaves Home.
        Assert.StartsWith("HomeActivity", screen);
        Assert.Contains($"responseText TextView \"{banner}\"", screen);
        Assert.DoesNotContain("productValue", screen); // the device API's answer wins over the WMS match
    }

    [Fact]
    public async Task PendingTransferDocketOpensThePutScreenWithTheDebtorsSscc()
    {
        // Two dockets match TR1. The put screen opens for D9, the one with an account owner; its
        // EnableSSCC comes from that debtor's wms-settings, and the scanned barcode becomes the
        // license plate.
        await using var app = await LicensedHomeAsync(
            new A("GET", "erp/dockets?warehouseId=31&docketType=300&barcode=TR1", """{"dockets":[{"docketId":8,"docketNumber":"D8","docketStatus":300},{"docketId":9,"docketNumber":"D9","docketStatus":400,"accountOwnerId":4,"accountOwnerRecordTypeId":1}]}"""),
            new A("GET", "erp/debtors/4/wms-settings", """{"enableSscc":true}"""));
        app.Send("scan TR1");
        var i = Opened<PutDocketTabbedActivity>(app);
        Assert.Equal(("D9", 9, true, "TR1"), (i.GetStringExtra("DocketNumber"), i.GetIntExtra("DocketId", 0), i.GetBooleanExtra("EnableSSCC", false), i.GetStringExtra("LicensePlate")));
    }

    [Fact]
    public async Task GroupPickLabelOpensThePickScreenForEachDocketOnce()
    {
        await using var app = await LicensedHomeAsync(new A("GET", "erp/group-pick-labels/GP1/dockets", """{"groupPickLabels":[{"number":"P1"},{"number":"P2"},{"number":"P1"}]}"""));
        app.Send("scan GP1");
        var i = Opened<PickDocketTabbedActivity>(app);
        // The repeated P1 is dropped, and the first-seen order is kept.
        Assert.Equal(new[] { "P1", "P2" }, i.GetStringArrayExtra("_docketNumbers"));
        Assert.Equal("Group Pick GP1", i.GetStringExtra("_customHeading"));
    }

    /// <summary>A bin's product line sums its stock in the largest unit that divides the total, else the smallest, a measure unit taking precedence.</summary>
    [Theory]
    [InlineData(12, 1, 18, "", "qtyValue=\"18 x Units\"")]
    [InlineData(12, 1, 2500, ""","measureUom":{"name":"kg","baseFactor":1000}""", "qtyValue=\"2.5 x kgs\"")]
    [InlineData(5, 7, 12, "", "qtyValue=\"2.4 x Cartons\"")]
    public async Task BinQuantitySumsInTheLargestWholeUnit(int carton, int unit, int total, string measure, string shown)
    {
        // The second plate holds total minus carton, so the two plates sum to total. Row 1: 18 is
        // not a multiple of 12, so the smallest unit shows 18. Row 2: the kg measure gives 2500 /
        // 1000 = 2.5. Row 3: neither 5 nor 7 divides 12, so the smaller unit, Carton at 5, shows
        // 12 / 5 = 2.4.
        await using var app = await LicensedHomeAsync(Stock("""{"matchedStorageBins":[{"fullName":"A-01-01"}],"stock":[{"licensePlateId":1},{"licensePlateId":2}]}""",
            Line("Carton", carton, carton), Line("Unit", unit, total - carton, extra: measure)));
        Assert.Contains(shown, app.Send("scan BIN-A1"));
    }

    [Theory]
    [InlineData("""{"matchedProducts":[{"id":1}],"stock":[{"licensePlateId":1},{"licensePlateId":2}]}""", 200, "No result for barcode. \\nProductByGTIN is not supported.")]
    [InlineData("""{"errors":["boom"]}""", 500, "Stock search failed.\\nboom")]
    public async Task WmsSearchesThatOpenNothingShowTheirBanner(string search, int status, string banner)
    {
        // A product match alone opens nothing. A 500 answer shows the server's error text under
        // "Stock search failed.".
        await using var app = await LicensedHomeAsync(new A("POST", "erp/stock/search", search, status), new A("GET", "erp/stock/detailed", """{"detailedStockOnHand":[]}"""));
        Assert.Contains($"responseText TextView \"{banner}\"", app.Send("scan W1"));
    }

    [Fact]
    public async Task LogoutAsksThenSendsLogoutAndShowsLogin()
    {
        await using var app = await AppHarness.LoggedInAsync();
        Assert.Contains("dialog: \"Logout\" \"Are you sure you want to logout?\" [Yes] [No]", app.Send("menu action_logout"));
        // Declining keeps Home and sends no logout.
        Assert.StartsWith("HomeActivity", app.Send("dialog No"));
        Assert.False(app.Sent("PUT", "api/SmartSCAN/Logout"));
        app.Send("menu action_logout");
        Assert.StartsWith("EmployeeLoginActivity", app.Send("dialog Yes"));
        // Accepting logs out with idle=false, clears the stored login and leaves the login screen
        // as the only activity.
        Assert.True(app.Sent("PUT", "api/SmartSCAN/Logout?idle=false"));
        Assert.Null(Database.Instance.LoginResponse);
        Assert.Single(app.Host.Activities);
    }

    [Fact]
    public async Task IdleAlarmLogsOutToLogin()
    {
        await using var app = await AppHarness.LoggedInAsync();
        // Logging in schedules exactly one idle-logout alarm.
        Assert.Single(Alarms(app));
        // Firing it logs out the same way as the menu, but with idle=true.
        Assert.StartsWith("EmployeeLoginActivity", app.Send("alarm"));
        Assert.True(app.Sent("PUT", "api/SmartSCAN/Logout?idle=true"));
        Assert.Null(Database.Instance.LoginResponse);
        Assert.Single(app.Host.Activities);
    }

    [Fact]
    public async Task AScanRestartsTheIdleAlarm()
    {
        await using var app = await LicensedHomeAsync();
        var first = Alarms(app).Single().at;
        // The pause ensures the rescheduled alarm time must be at least 20 ms later than the
        // first.
        Thread.Sleep(20);
        app.Send("scan NOPE-2");
        var reset = Alarms(app).Single().at;
        Assert.InRange(reset - first, 20, 5000);
        // The new alarm lies no more than 5 s short of 30L * 3600 * 1000 = 108,000,000 ms after
        // the current elapsed realtime.
        Assert.InRange(reset - Android.OS.SystemClock.ElapsedRealtime(), 30L * 3600 * 1000 - 5000, 30L * 3600 * 1000);
    }
}
