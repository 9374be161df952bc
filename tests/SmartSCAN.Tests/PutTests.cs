/*
 * Tests the put-away flow of docket PD100 end to end through AppHarness, driving the app with text
 * commands and checking the rendered screen text and the requests sent. Small builders assemble
 * server answers; these are combined with the shared defaults in Data when OpenAsync logs in,
 * licenses WMS and scans into the docket. Answer swaps in a new docket answer mid-test, so that
 * later reloads show allocations or a completed status. Bodies then reads back the recorded
 * request paths and bodies so that exact payloads can be asserted.
 */
using System.Text.Json;
using Android.Content;

namespace SmartSCAN.Tests;

/// <summary>Put-away of docket PD100 (debtor 5): line 1001 plate LP1 product P1, line 1002 plate 654321 product P2; location A-01 is bin 11.</summary>
public class PutTests
{
    /// <summary>
    /// Each line carries exactly one child item, so a line's DocketItemId and license plate are
    /// what a put of that plate allocates; bin stays null until a test passes a full location name.
    /// </summary>
    static object Line(int item, string lp, string code, string bin = null) => new
    {
        ProductCode = code, ProductDescription = "Product " + code, HandlingUomName = "Pallet", AllocatedStorageBinFullName = bin,
        ChildItems = new[] { new { DocketItemId = item, LicensePlateNumber = lp } },
    };

    static A Docket(int status, string bin1 = null, string bin2 = null) => new("PUT", "api/SmartSCAN/PutDockets/GetDocket?docketNumber=PD100",
        new { Id = 100, Number = "PD100", AccountOwnerId = 5, AccountOwnerRecordTypeId = 1, Status = status, Products = new[] { Line(1001, "LP1", "P1", bin1), Line(1002, "654321", "P2", bin2) } });

    /// <summary>
    /// The product is nested under PutProduct; tests that need a serial-controlled product or other
    /// fields call this directly instead of Plate.
    /// </summary>
    static A Product(string license, object product) => new("PUT", "api/SmartSCAN/PutDockets/QueryLicensePlate?License=" + license, new { PutProduct = product });

    /// <summary>
    /// Builds the answer for scanning a plate, with QuantitySummary set to "1 x Pallet".
    /// </summary>
    static A Plate(string lp, string code) => Product(lp, new { ProductCode = code, ProductDescription = "Product " + code, LicensePlateNumber = lp, QuantitySummary = "1 x Pallet" });

    /// <summary>
    /// The payload is a JSON string, and extra is spliced in before its closing brace, so it must
    /// begin with a comma; for example, ",\"EnableSSCC\":true" gives
    /// {"id":100,"number":"PD100","EnableSSCC":true}.
    /// </summary>
    static A Home(string barcode, string extra = "") => new("PUT", "api/SmartSCAN/QueryScan?barcode=" + barcode,
        new { payload = $$"""{"id":100,"number":"PD100"{{extra}}}""", dataType = "put_docket" });

    /// <summary>
    /// The QueryLicensePlate entry without a query string carries only an ErrorMessage, and Z-99
    /// resolves to StorageBinId 0, which the tests treat as an unknown location; A-01 resolves to
    /// bin 11 with full name A-01-01.
    /// </summary>
    static readonly A[] Data =
    [
        Home("PD100"), Docket(0), Plate("LP1", "P1"), Plate("654321", "P2"),
        new("PUT", "api/SmartSCAN/PutDockets/QueryLicensePlate", new { ErrorMessage = "No stock found" }),
        new("GET", "erp/debtors/5/wms-settings", "{}"),
        new("PUT", "api/SmartSCAN/WmsLocationName?license=A-01", new { fullName = "A-01-01", license = "A-01", StorageBinId = 11 }),
        new("PUT", "api/SmartSCAN/WmsLocationName?license=Z-99", new { StorageBinId = 0 }),
        new("POST", "erp/dockets/100/put-allocations", new { putAllocationOutcomes = new[] { new { storageBinId = 11, validationSuccessful = true } } }),
    ];

    /// <summary>Logged in and licensed for WMS, on a fresh Home; then the home scan of `scan` opens the put docket.</summary>
    static async Task<AppHarness> OpenAsync(string scan = "PD100", params A[] answers)
    {
        // A test's own answers are listed ahead of Data, so a path that both define, such as
        // wms-settings or QueryLicensePlate?License=LP1, appears first with the test's version.
        var app = await AppHarness.LoggedInAsync([.. answers, .. Data]);
        await app.LicenseAsync(wms: true);
        Assert.StartsWith("PutDocketTabbedActivity", app.Send("scan " + scan));
        return app;
    }

    /// <summary>
    /// The body object is serialized to JSON here, which lets tests pass Docket(...) objects
    /// directly when they change what the next docket load returns.
    /// </summary>
    static void Answer(AppHarness app, A a) => app.Server.Answer(a.Method, a.Path, JsonSerializer.Serialize(a.Body));

    /// <summary>
    /// Matching requests are joined with newlines in the order they were sent, which is what allows
    /// the two-allocation assertion to compare against one exact string.
    /// </summary>
    static string Bodies(AppHarness app, string method, string pathStart) =>
        string.Join("\n", app.Requests.Where(r => r.Method == method && r.Path.StartsWith(pathStart)).Select(r => r.Path + " " + r.Body));

    /// <summary>
    /// Opens the docket from a plate scan, because the home payload carries LicensePlate LP1, and
    /// enables service charges with a prompt on docket confirm.
    /// </summary>
    [Fact]
    public async Task PutsBothLinesOfADocketThenOffersServices()
    {
        await using var app = await OpenAsync("LP1", Home("LP1", ",\"LicensePlate\":\"LP1\""),
            new("GET", "erp/debtors/5/wms-settings", new { allowSolteraSerialScanning = true }),
            new("GET", "erp/entities/1/warehouse-settings", new { entityId = 1, allowServiceChargesOnDevice = true, promptForServiceChargesOnDocketConfirm = true }),
            new("GET", "erp/dockets/100/service-charges", new { docketServiceCharges = new[] { new { serviceChargeId = 7, code = "WRAP", description = "Shrink wrap" } } }));
        var s = app.Send("screen");
        Assert.Contains("\"Put Docket - PD100\"", s);
        Assert.Contains("productCodeText TextView \"P1\"", s);
        Assert.Contains("hint \"Scan Location\"", s);

        // An unknown location is tried as an item, and that is unknown too.
        s = app.Send("scan Z-99");
        Assert.Contains("\"Scanned barcode not recognised as a docket item\"", s);
        Assert.DoesNotContain("productCodeText", s);
        // A rejected scan must not allocate anything.
        Assert.False(app.Sent("POST", "erp/dockets/100/put-allocations"));

        app.Send("scan LP1");
        Answer(app, Docket(0, "A-01-01"));
        Assert.Contains("\"License [LP1] put away in location 'A-01-01'\"", app.Send("scan A-01"));
        s = app.Send("tab items");
        Assert.Contains("\"Total Put Items: 2\"", s);
        Assert.Contains("[0] txtAllocation=\"A-01-01\" txtProduct=\"Product P1\"", s);
        Assert.Contains("[1] txtAllocation=\"Not Allocated\" txtProduct=\"Product P2\"", s);

        app.Send("tab scanning");
        // With status 300 and both lines allocated, the second put leads to the Service Charges
        // prompt instead of simply returning to scanning.
        Answer(app, Docket(300, "A-01-01", "A-01-01"));
        // The scanned text carries an RP suffix, but the assertion on the QueryLicensePlate
        // request bodies below expects License "654321".
        Assert.Contains("licenceText TextView \"654321\"", app.Send("scan 654321RP"));
        Assert.Contains("dialog: \"Service Charges\"", app.Send("scan A-01"));
        s = app.Send("dialog Yes");
        Assert.Contains("tabs: scanning options items [services]", s);
        Assert.Contains("SCCode=\"WRAP\"", s);

        Assert.Contains("\"License\":\"654321\"", Bodies(app, "PUT", "api/SmartSCAN/PutDockets/QueryLicensePlate"));
        // Each put posts its own allocation, mapping the docket item id to the bin id of A-01
        // (11): first 1001, then 1002.
        Assert.Equal("erp/dockets/100/put-allocations {\"docketItemIdAndBinIds\":{\"1001\":11}}\nerp/dockets/100/put-allocations {\"docketItemIdAndBinIds\":{\"1002\":11}}",
            Bodies(app, "POST", "erp/dockets/100/put-allocations"));
        Assert.True(app.Sent("POST", "erp/dockets/100/docket-items/1001/confirm-put") && app.Sent("POST", "erp/dockets/100/docket-items/1002/confirm-put"));
    }

    /// <summary>
    /// Locks a location on the options tab, checks that puts reuse it, and checks that editing or
    /// unlocking releases it.
    /// </summary>
    [Fact]
    public async Task LockedLocationTakesLaterPutsUntilEditedOrUnlocked()
    {
        await using var app = await OpenAsync();
        app.Send("tab options");
        Assert.Contains("selectedLocationField EditText \"\" hint \"Scan or Enter Location\"", app.Send("click locationLockCheckBox"));
        Assert.Contains("\"Couldn't find location [Z-99]\"", app.Send("scan Z-99"));
        // With no verified location locked, switching to scanning is refused and the options tab
        // stays selected.
        Assert.Contains("tabs: scanning [options] items", app.Send("tab scanning"));

        var s = app.Send("scan A-01");
        Assert.Contains("lockedLocation TextView \"Location Locked: A-01-01\"", s);
        Assert.Contains("tabs: [scanning] options items", s);
        Assert.Contains("hint \"Scan Item again to confirm\"", app.Send("scan LP1"));
        Assert.Contains("\"License [LP1] put away in location 'A-01-01'\"", app.Send("scan LP1"));
        // A-01 is looked up once when it is locked and once more when the locked put is made, two
        // lookups in all.
        Assert.Equal(2, app.Requests.Count(r => r.Path == "api/SmartSCAN/WmsLocationName?license=A-01"));

        // An edit leaves the location unverified: the scanning tab can't be reached.
        app.Send("tab options");
        app.Send("type selectedLocationField A-02");
        Assert.Contains("tabs: scanning [options] items", app.Send("tab scanning"));

        Assert.DoesNotContain("lockedLocation", app.Send("click locationLockCheckBox"));
        app.Send("tab scanning");
        // Once unlocked, a scanned item asks for a location again.
        Assert.Contains("hint \"Scan Location\"", app.Send("scan 654321"));
    }

    /// <summary>
    /// Debtor 5 enforces unique serials; LP1's product is serial controlled and offers two handling
    /// units, Pallet (Id 1) and Cage (Id 2).
    /// </summary>
    [Fact]
    public async Task CapturesASerialRefusingCodesAndDuplicates()
    {
        await using var app = await OpenAsync("PD100",
            new("GET", "erp/debtors/5/wms-settings", new { enforceUniqueSerialScanning = true }),
            Product("LP1", new { ProductCode = "P1", LicensePlateNumber = "LP1", IsSerialControlled = true, HandlingUnits = new[] { new { Id = 1, Name = "Pallet" }, new { Id = 2, Name = "Cage" } } }),
            new("GET", "erp/stock/serial-exists?serial=SN0", new { serialExists = true }),
            new("GET", "erp/stock/serial-exists?serial=SN1", new { serialExists = false }));
        app.Send("scan LP1");
        var s = app.Send("click handlingUnit");
        Assert.Contains("dialog: \"Handling Unit Types\"", s);
        Assert.Contains("[1] android:text1=\"Cage\"", s);
        // Choosing dialog entry 1 selects Cage, which is why the PATCH below carries
        // handlingUnitTypeId 2.
        Assert.Contains("handlingUnit EditText \"Cage\"", app.Send("dialog 1"));

        s = app.Send("scan A-01");
        Assert.StartsWith("InwardsSerialCaptureActivity", s);
        Assert.Contains("inwardsLicensePlateValue TextView \"LP1\"", s);
        app.Send("type inwardsSerialValue p1");
        // Lower-case "p1" is still refused as a product code, because it matches P1.
        Assert.Contains("\"An invalid serial was provided. Product Codes or GTINs are not allowed.\"", app.Send("click inwardsSerialCaptureDoneButton"));
        app.Send("dialog Try Again");
        app.Send("scan SN0");
        s = app.Send("click inwardsSerialCaptureDoneButton");
        Assert.Contains("dialog: \"Serial Capture\" \"Serial: SN0 has already been used!\" [Try Again]", s);
        Assert.Contains("inwardsSerialValue EditText \"\"", s);
        // A refused or duplicate serial must not reach the docket item update.
        Assert.False(app.Sent("PATCH", "erp/dockets"));

        app.Send("dialog Try Again");
        app.Send("scan SN1");
        // SN1 is scanned twice, and the second scan completes the put.
        Assert.Contains("\"License [LP1] put away in location 'A-01-01'\"", app.Send("scan SN1"));
        Assert.Equal("erp/dockets/100/docket-items/1001 {\"serial\":\"SN1\",\"handlingUnitTypeId\":2,\"sscc\":null}", Bodies(app, "PATCH", "erp/dockets"));
    }

    [Fact]
    public async Task PlateListAndGs1ScreensReturnTheirChoice()
    {
        // EnableSSCC in the home payload makes GS1-128 scans open the GS1 screen; scanning product
        // code P2 returns a stock list with two plates instead of a single product.
        await using var app = await OpenAsync("PD100", Home("PD100", ",\"EnableSSCC\":true"),
            new("PUT", "api/SmartSCAN/PutDockets/QueryLicensePlate?License=P2", new { Stock = new[] { new { licensePlate = "654321", pCode = "P2", pDesc = "Product P2" }, new { licensePlate = "LP3", pCode = "P2", pDesc = "Product P2" } } }),
            new("PUT", "api/SmartSCAN/PutDockets/QueryGSOne", new { PutProduct = new { ProductCode = "P1", LicensePlateNumber = "LP1" } }));
        var s = app.Send("scan P2");
        Assert.StartsWith("SelectLicencePlateActivity", s);
        Assert.Contains("[1] licenseValue=\"LP3\"", s);
        Assert.Contains("\"Scanned barcode [LP9] not found in list\"", app.Send("scan LP9"));
        s = app.Send("item list_select_licence_plate 0");
        Assert.StartsWith("PutDocketTabbedActivity", s);
        Assert.Contains("licenceText TextView \"654321\"", s);

        s = app.Send("scan (01)09312345678907(10)B1");
        Assert.StartsWith("GS1128BarcodeActivity", s);
        Assert.Contains("gs1128value_valueLabel=\"09312345678907\"", s);
        Assert.Contains("\"The value entered / scanned is not a valid SSCC Number\"", app.Send("scan 12"));
        // GS1 application identifier 00 marks an SSCC, so the 18 digits after it are sent as Sscc
        // alongside the earlier AI 01 and AI 10 values.
        s = app.Send("scan 00393123450000000017");
        Assert.StartsWith("PutDocketTabbedActivity", s);
        Assert.Contains("licenceText TextView \"LP1\"", s);
        Assert.Contains("\"Sscc\":\"393123450000000017\",\"Data\":[{\"ai\":\"01\",\"value\":\"09312345678907\"},{\"ai\":\"10\",\"value\":\"B1\"}]", Bodies(app, "PUT", "api/SmartSCAN/PutDockets/QueryGSOne"));
    }
}
