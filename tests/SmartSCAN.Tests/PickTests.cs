/*
 * Drives the WMS pick flows through AppHarness. Each flow uses answers from the device API
 * (api/SmartSCAN/…) and from the ERP (erp/…). Alloc builds allocation rows and Docket bundles
 * every answer a docket load needs, including an empty stock search for unknown barcodes. Stock
 * answers a scan's search, LicensedAsync logs in with a WMS licence, and OpenPick starts the
 * tabbed pick screen directly. Now replaces an answer mid-test to give the back end's state after
 * a pick, usually the allocations still left. The tests cover docket search, picks by plate, GTIN
 * count, location, SSCC or legacy label, substitution, serial capture, group pick, service charges
 * and docket states.
 */
using System.Text.Json;
using Android.Content;

namespace SmartSCAN.Tests;

/// <summary>Docket search, picking a pick docket with its sub-screens, group pick, docket service charges.</summary>
public class PickTests
{
    /// <summary>
    /// A "0" in front of Gtin gives the 14-digit "09312345678907" used in labels and in the gtin14
    /// stock searches.
    /// </summary>
    const string Gtin = "9312345678907", Sscc = "093123450000000017";
    /// <summary>
    /// None is the empty array used for the empty lists in the answers.
    /// </summary>
    static readonly object[] None = [];

    /// <summary>
    /// Plate n shows as "LPn", product n as "Pn" and bin n as "A-0n", and warehouse 31 matches the
    /// ERP paths. Both units are Each with conversion 1, so quantity 2 shows "2 x Eachs" and 1
    /// shows "1 x Each". partPicked is set only when a GTIN is given.
    /// </summary>
    static object Alloc(int id, int lp, int product, int bin, int qty, string gtin = null, string sscc = null, int serialType = 0) => new
    {
        allocationId = id, licensePlateId = lp, licensePlateNumber = $"LP{lp}", productId = product, productCode = $"P{product}", productDescription = $"Product {product}",
        pickPutProductUomId = 1, pickPutProductUomName = "Each", pickPutProductUomBaseConversion = 1, handlingProductUomId = 1, handlingProductUomName = "Each", handlingProductUomBaseConversion = 1,
        storageBinId = bin, storageBinFullName = $"A-0{bin}", allocatedBaseQuantity = qty, allocationFromId = id + 8000, warehouseId = 31, productGtin13 = gtin, partPicked = gtin != null,
        sscc, serialNumberType = serialType,
    };

    /// <summary>
    /// This answer is read again after each pick, so swapping it with Now decides which lines the
    /// reload still shows.
    /// </summary>
    static A Allocations(int docket, params object[] allocs) => new("GET", $"erp/dockets/{docket}/pick-allocations/detailed", new { detailedPickAllocations = allocs });

    /// <summary>The docket (device API), its allocations and the product lookups its load makes (ERP), and an empty stock search for other barcodes.</summary>
    static A[] Docket(int id, object[] allocs, bool gtinPerQty = false, bool sscc = false, int status = 0, string error = null, int debtor = 0) =>
    [
        new("PUT", $"api/SmartSCAN/PickDockets/GetDocket?docketNumber=PK{id}", new
        {
            Id = id, Number = $"PK{id}", RequiresGtinPerQty = gtinPerQty, EnableSscc = sscc, Status = status, ErrorMessage = error, AccountOwnerId = debtor, AccountOwnerRecordTypeId = debtor > 0 ? 1 : 0,
        }),
        Allocations(id, allocs),
        .. new[] { 7, 8 }.SelectMany(p => new A[]
        {
            new("GET", $"erp/products/{p}/warehouse-settings/31", new { productId = p, warehouseId = 31 }),
            new("GET", $"erp/products/{p}/settings", new { productId = p }),
        }),
        new("GET", "erp/entities/1/storage-types", new { storageTypes = None }),
        Stock("", [], []),
    ];

    /// <summary>The ERP's stock search answer for a scan; key is the body value it follows, e.g. "barcode=LP100".</summary>
    static A Stock(string key, int[] products, params int[] lps) => new("POST", "erp/stock/search" + (key == "" ? "" : "?" + key), new
    {
        stock = lps.Select(lp => new { licensePlateId = lp, licensePlateNumber = $"LP{lp}" }),
        matchedProducts = products.Select(p => new { id = p }), matchedStorageBins = None, matchedConsolidations = None,
    });

    /// <summary>Logged in, licensed for WMS, and Home built again as a licensed login leaves it.</summary>
    static async Task<AppHarness> LicensedAsync(params A[] answers)
    {
        var app = await AppHarness.LoggedInAsync(answers);
        // The licence is applied after the login, and Home is built again as a licensed login
        // would leave it.
        await app.LicenseAsync(wms: true);
        return app;
    }

    /// <summary>Opens the pick docket with the intent the app builds for it (DocketSearchActivity, HomeFragment).</summary>
    static string OpenPick(AppHarness app, int docket)
    {
        // The intent takes the list of docket numbers and the id. The call runs on the host's
        // thread, and the screen is read after it.
        app.Host.Run(() => app.Host.CurrentActivity.StartActivity(PickDocketTabbedActivity.CreateIntent(app.Host.CurrentActivity, [$"PK{docket}"], docket)));
        return app.Host.Screen();
    }

    /// <summary>The back end's data after a change (e.g. allocations once picked).</summary>
    static void Now(AppHarness app, A a) => app.Server.Answer(a.Method, a.Path, JsonSerializer.Serialize(a.Body));

    /// <summary>
    /// The path is compared whole, so a request with a query string counts only when that query is
    /// part of the path given.
    /// </summary>
    static int Count(AppHarness app, string method, string path) => app.Requests.Count(r => r.Method == method && r.Path == path);

    [Fact]
    public async Task DocketSearchListsTheChosenDateAndOpensADocket()
    {
        // The search answers by list type. Pick without a date fails with 500, and Pick for 2
        // March 2025 lists two dockets. Only PK502 gets Docket answers, so it is the one opened.
        await using var app = await LicensedAsync([
            new("PUT", "api/SmartSCAN/QueryDocketList2?type=Pick&queryDate=2025-03-02T00:00:00", new { DocketSearchResultList = new[] { new { id = 501, number = "PK501" }, new { id = 502, number = "PK502" } } }),
            new("PUT", "api/SmartSCAN/QueryDocketList2?type=Pick", null, 500),
            new("PUT", "api/SmartSCAN/QueryDocketList2?type=Put", new { DocketSearchResultList = new[] { new { id = 601, number = "PT601" } } }),
            .. Docket(502, [Alloc(1001, 100, 7, 1, 2)])]);
        app.Send("menu action_main_menu");
        Assert.Contains("pickRadioButton RadioButton [x] \"Pick\"", app.Send("item main_menu_lv 1"));
        // No date has been chosen yet, so the dateless query hits the 500 answer. The screen then
        // shows Query Error along with the response dialog.
        var failed = app.Send("click searchButton");
        Assert.Contains("responseText TextView \"Query Error\"", failed);
        Assert.Contains("dialog: \"Response Error\" \"Response Code:InternalServerError", failed);
        app.Send("dialog ok");

        Assert.Contains($"dialog: date {DateTime.Today:yyyy-MM-dd} [OK] [Cancel] [TODAY]", app.Send("click searchDateText"));
        // DatePickerDialog months count from 0, so (2025, 2, 2) is 2 March 2025.
        app.Host.Run(() => ((Android.App.DatePickerDialog)app.Host.Dialogs.Last()).UpdateDate(2025, 2, 2));
        // TODAY sets the picker back to today and leaves the dialog open, so the date is set again
        // before OK.
        Assert.Contains($"dialog: date {DateTime.Today:yyyy-MM-dd} [OK]", app.Send("dialog TODAY"));
        app.Host.Run(() => ((Android.App.DatePickerDialog)app.Host.Dialogs.Last()).UpdateDate(2025, 2, 2));
        // 2 March 2025 is a Sunday. The searches after this send queryDate=2025-03-02T00:00:00.
        Assert.Contains("searchDateText TextView \"Sun 02/03/25\"", app.Send("dialog OK"));
        var found = app.Send("click searchButton");
        Assert.Contains("responseText TextView \"2 un-confirmed dockets\"", found);
        Assert.Contains("[1] docketsearch_docketnumberLabel=\"PK502\"", found);
        var pick = app.Send("item listView 1");
        Assert.StartsWith("PickDocketTabbedActivity", pick);
        Assert.Contains("docketTitleViewJob TextView \"Pick Docket - PK502\"", pick);
        Assert.Contains("[  0/0] comshipRow_ourReferenceValue=\"LP100\"", pick);

        app.Send("back");
        // Switching to Put clears the listed pick dockets. The Put search keeps the chosen date.
        Assert.DoesNotContain("PK502", app.Send("click putRadioButton"));
        Assert.Contains("[0] docketsearch_docketnumberLabel=\"PT601\"", app.Send("click searchButton"));
        Assert.True(app.Sent("PUT", "api/SmartSCAN/QueryDocketList2?type=Put&queryDate=2025-03-02T00:00:00"));
        Assert.StartsWith("PutDocketTabbedActivity", app.Send("item listView 0"));
    }

    [Fact]
    public async Task PicksOneLineByLicencePlateAndOneByGtinCount()
    {
        // byPlate has no GTIN, so one plate scan picks it. byCount has a GTIN, and with gtinPerQty
        // it needs one GTIN scan for each of its 3 units.
        object byPlate = Alloc(1001, 100, 7, 1, 2), byCount = Alloc(1002, 200, 8, 2, 3, Gtin);
        await using var app = await LicensedAsync([
            new("PUT", "api/SmartSCAN/QueryScan?barcode=PK501", new { dataType = "pick_docket", payload = """{"id":501,"number":"PK501"}""" }),
            .. Docket(501, [byPlate, byCount], gtinPerQty: true), Stock("barcode=LP100", [], 100), Stock("barcode=" + Gtin, [8], 200)]);
        // QueryScan marks PK501 as a pick_docket, and its payload names the docket to open.
        var pick = app.Send("scan PK501");
        Assert.Contains("queryResults TextView \"Picks: 2\"", pick);
        Assert.Contains("[  0/0] comshipRow_ourReferenceValue=\"LP100\" comshipRow_statusValue=\"2 x Eachs\"", pick);
        Assert.Contains("[  1/0] comshipRow_ourReferenceValue=\"LP200\" comshipRow_statusValue=\"3 x Eachs\" pickExpander_productValue=\"(P8) 'Product 8'\"", pick);
        // LP999 matches no stock answer but the empty default from Docket, so no plate is found.
        Assert.Contains("responseText TextView \"No LP found for scanned barcode\"", app.Send("scan LP999"));

        // The allocations are swapped before the scan, so the reload after the pick holds only
        // byCount.
        Now(app, Allocations(501, byCount));
        var first = app.Send("scan LP100");
        Assert.Contains("responseText TextView \"Pick [LP100] (2 x Eachs) SUCCESSFUL\"", first);
        Assert.Contains("queryResults TextView \"Picks: 1\"", first);
        Assert.DoesNotContain("LP100\"", first.Split("Picks: 1")[1]);
        Assert.Equal(1, Count(app, "POST", "erp/dockets/501/pick-allocations/1001/picked"));

        // The first GTIN scan opens the count screen with all 3 remaining. Of the scans on that
        // screen, 123 is refused and the next two count, leaving 1.
        var count = app.Send("scan " + Gtin);
        Assert.StartsWith("ScanGtinActivity", count);
        Assert.Contains("productValue TextView \"(P8) Product 8\"", count);
        Assert.Contains("remainingQuantityValue TextView \"3\"", count);
        Assert.Contains("imageSiblingText TextView \"Scanned Barcode:\\n123\\nis invalid\\n\"", app.Send("scan 123"));
        app.Send("scan " + Gtin);
        var two = app.Send("scan " + Gtin);
        Assert.Contains("scannedQuantityValue TextView \"2\"", two);
        Assert.Contains("remainingQuantityValue TextView \"1\"", two);
        // No pick is sent while units remain.
        Assert.False(app.Sent("POST", "erp/dockets/501/pick-allocations/1002"));
        // The last unit completes the count. The pick is posted and the emptied allocations make
        // the docket read as confirmed.
        Now(app, Allocations(501));
        var done = app.Send("scan " + Gtin);
        Assert.StartsWith("PickDocketTabbedActivity", done);
        Assert.Contains("responseText TextView \"All allocated Items Confirmed\"", done);
        Assert.Equal(1, Count(app, "POST", "erp/dockets/501/pick-allocations/1002/picked"));
        // The pick screen goes back to Home by itself, within the 5.5 s waited here.
        Thread.Sleep(5500);
        Assert.StartsWith("HomeActivity", app.Send("screen"));
    }

    [Fact]
    public async Task ACancelledGtinScreenAfterACountedPickSendsNoPick()
    {
        // first needs only 1 unit, so a single scan on the count screen picks it. second then
        // opens its own count screen and is left by pressing back.
        object first = Alloc(1002, 200, 8, 2, 1, Gtin), second = Alloc(1003, 300, 7, 3, 2, "9300000000002");
        await using var app = await LicensedAsync([.. Docket(501, [first, second], gtinPerQty: true), Stock("barcode=" + Gtin, [8], 200), Stock("barcode=9300000000002", [7], 300)]);
        OpenPick(app, 501);
        Assert.StartsWith("ScanGtinActivity", app.Send("scan " + Gtin));
        Now(app, Allocations(501, second));
        Assert.Contains("Pick [LP200] (1 x Each) SUCCESSFUL", app.Send("scan " + Gtin));
        Assert.StartsWith("ScanGtinActivity", app.Send("scan 9300000000002"));
        Assert.StartsWith("PickDocketTabbedActivity", app.Send("back"));
        // Leaving the count screen before its units are done sends no pick for that line.
        Assert.False(app.Sent("POST", "erp/dockets/501/pick-allocations/1003/picked"));
    }

    [Fact]
    public async Task PickLocationChoosesTheLineInTheScannedLocation()
    {
        // Both lines are product 7, in bins 1 and 2, on plates 100 and 101. A product scan matches
        // both plates, so the app asks for a location. LOC9 answers StorageBinId 0 and is refused.
        await using var app = await LicensedAsync([.. Docket(501, [Alloc(1001, 100, 7, 1, 2), Alloc(1002, 101, 7, 2, 2)]),
            Stock("barcode=P7", [7], 100, 101), Stock("barcode=LP101", [], 101),
            new("PUT", "api/SmartSCAN/WmsLocationName?license=LOC2", new { fullName = "A-02", StorageBinId = 2 }),
            new("PUT", "api/SmartSCAN/WmsLocationName?license=LOC9", new { StorageBinId = 0 }),
            new("POST", "erp/stock/search?barcode=LOC2", new { stock = None, matchedProducts = None, matchedStorageBins = new[] { new { id = 2, fullName = "A-02" } }, matchedConsolidations = None })]);
        OpenPick(app, 501);
        Assert.Contains("responseText TextView \"Location 'A-02' scanned\"", app.Send("scan LOC2"));
        var where = app.Send("scan P7");
        Assert.StartsWith("PickLocationActivity", where);
        Assert.Contains("product TextView \"(P7) Product 7\"", where);
        Assert.Contains("[1] expander_storageBin_locValue=\"A-02\"", where);
        Assert.Contains("response_text TextView \"No location found.\"", app.Send("scan LOC9"));
        var picked = app.Send("scan LOC2");
        Assert.StartsWith("PickDocketTabbedActivity", picked);
        Assert.Contains("Pick [LP101] (2 x Eachs) SUCCESSFUL", picked);
        Assert.True(app.Sent("POST", "erp/dockets/501/pick-allocations/1002/picked"));
        Assert.False(app.Sent("POST", "erp/dockets/501/pick-allocations/1001/picked"));
    }

    [Fact]
    public async Task Gs1128LabelShowsItsAisAndTakesTheSscc()
    {
        // EnableSscc is set and the line carries Sscc. The label's GTIN goes to the gtin14 stock
        // search, and its AIs are listed as rows.
        await using var app = await LicensedAsync([.. Docket(503, [Alloc(1001, 100, 7, 1, 2, sscc: Sscc)], sscc: true), Stock("gtin14=09312345678907", [7], 100)]);
        OpenPick(app, 503);
        var gs1 = app.Send("scan (01)09312345678907(17)260131(10)B1");
        Assert.StartsWith("GS1128BarcodeActivity", gs1);
        Assert.Contains("[0] gs1128value_aicodeLabel=\"[01]\" gs1128value_descLabel=\"GTIN\" gs1128value_valueLabel=\"09312345678907\"", gs1);
        Assert.Contains("[1] gs1128value_aicodeLabel=\"[17]\" gs1128value_descLabel=\"Expiration Date\" gs1128value_valueLabel=\"31/01/2026\"", gs1);
        Assert.Contains("[2] gs1128value_aicodeLabel=\"[10]\" gs1128value_descLabel=\"Batch\" gs1128value_valueLabel=\"B1\"", gs1);
        Assert.Contains("responseText TextView \"The value entered / scanned is not a valid SSCC Number\"", app.Send("scan " + Sscc));
        var picked = app.Send("scan 00" + Sscc);
        Assert.Contains("Pick [LP100] (2 x Eachs) SUCCESSFUL", picked);
        Assert.True(app.Sent("POST", "erp/dockets/503/pick-allocations/1001/picked"));
    }

    [Fact]
    public async Task LegacyLabelOnSeveralPlatesOpensSelectLicencePlate()
    {
        // This is the detailed stock of both plates, with the batch and serial the label carries
        // and the plate's bin.
        var plates = new[] { 100, 101 }.Select(lp => new
        {
            licensePlate = new { id = lp, number = $"LP{lp}" }, baseQuantity = 2, batch = "B1", serial = "S1", storageBin = new { fullName = $"A-0{lp - 99}" },
            product = new { id = 7, code = "P7", description = "Product 7" }, pickPutProductUom = new { id = 1, name = "Each", baseConversion = 1 }, handlingProductUom = new { id = 1, name = "Each", baseConversion = 1 },
        });
        await using var app = await LicensedAsync([.. Docket(501, [Alloc(1001, 100, 7, 1, 2), Alloc(1002, 101, 7, 2, 2)]),
            Stock("gtin14=09312345678907", [7], 100, 101), Stock("barcode=LP101", [], 101),
            new("GET", "erp/stock/detailed?warehouseId=31&licensePlateId=100&licensePlateId=101", new { detailedStockOnHand = plates })]);
        OpenPick(app, 501);
        // A raw label with a group separator after the batch gives GTIN, batch B1 and serial S1.
        // The GTIN matches both plates, so the user picks one from a list.
        var select = app.Send("scan 0109312345678907" + "10B1\u001d" + "21S1");
        Assert.StartsWith("SelectLicencePlateActivity", select);
        Assert.Contains("data_product_description TextView \"Product 7\"", select);
        Assert.Contains("[1] licenseValue=\"LP101\" txtQuantity=\"2 x Eachs\" batchLabel=\"Batch:\" batchValue=\"B1\" serialLabel=\"Serial:\" serialValue=\"S1\"", select);
        Assert.Contains("store_select_response_text TextView \"Scanned barcode [LP999] not found in list\"", app.Send("scan LP999"));
        Assert.Contains("Pick [LP101] (2 x Eachs) SUCCESSFUL", app.Send("item list_select_licence_plate 1"));
        Assert.True(app.Sent("POST", "erp/dockets/501/pick-allocations/1002/picked"));
    }

    [Fact]
    public async Task HoldingALineSubstitutesAvailableStock()
    {
        // Two plates of product 7 in bin B-01, 5 each, are offered in place of the held line.
        var stock = new[] { 900, 901 }.Select(lp => new
        {
            licensePlateId = lp, licensePlateNumber = $"LP{lp}", productId = 7, storageBinId = 3, storageBinFullName = "B-01", baseQuantity = 5,
            pickPutProductUomId = 1, pickPutProductUomName = "Each", pickPutProductUomBaseConversion = 1, handlingProductUomId = 1, handlingProductUomName = "Each", handlingProductUomBaseConversion = 1,
        });
        await using var app = await LicensedAsync([.. Docket(501, [Alloc(1001, 100, 7, 1, 2)]), Stock("barcode=LP901", [], 901),
            new("GET", "erp/pick-allocations/1001/substitutable-stock?overrideMinimumAvailableBaseQuantity=2", new { substitutableStock = stock }),
            new("POST", "erp/pick-allocations/substitute", new { })]);
        OpenPick(app, 501);
        // Row "0" is the location line, which refuses the hold. "0/0" is the detail line under it.
        Assert.Contains("dialog: \"Tap And Hold Error\" \"You can only 'Tap-And-Hold' on a job detail line, not the location lines\"", app.Send("hold detailsList 0"));
        app.Send("dialog ok");
        var soh = app.Send("hold detailsList 0/0");
        Assert.StartsWith("AvailableStockOnHandActivity", soh);
        Assert.Contains("availableStockOnHandPickQuantityValue TextView \"2 x Eachs\"", soh);
        Assert.Contains("availableStockOnHandResponseLabel TextView \"2 Available Stock\"", soh);
        Assert.Contains("[1] licenseValue=\"LP901\" qtyValue=\"5 x Eachs\" productValue=\"(P7) Product 7\" locationLabel=\"Location:\" locationValue=\"B-01\"", soh);
        Now(app, Allocations(501, Alloc(1001, 901, 7, 3, 2)));
        var picked = app.Send("scan LP901");
        Assert.Contains("Pick [LP901] (2 x Eachs) SUCCESSFUL", picked);
        // The substitute request names the held allocation and the chosen plate.
        Assert.Contains(app.Requests, r => r.Path == "erp/pick-allocations/substitute" && r.Body == """{"pickAllocationIds":[1001],"licensePlateId":901}""");
        Assert.True(app.Sent("POST", "erp/dockets/501/pick-allocations/1001/picked"));
    }

    [Fact]
    public async Task PlateOffTheDocketIsSubstitutedWhenTheDebtorAllowsIt()
    {
        // debtor 77 sets AccountOwnerId and record type 1, so the app reads that debtor's
        // settings. A plate off the docket is then substituted automatically before the pick.
        await using var app = await LicensedAsync([.. Docket(501, [Alloc(1001, 100, 7, 1, 2)], debtor: 77), Stock("barcode=LP950", [], 950),
            new("GET", "erp/debtors/77/wms-settings", new { allowAutomaticSubstitution = true }),
            new("POST", "erp/pick-dockets/501/pick-allocations/auto-substitute", new { })]);
        OpenPick(app, 501);
        Now(app, Allocations(501, Alloc(1001, 950, 7, 4, 2)));
        var picked = app.Send("scan LP950");
        Assert.Contains("Pick [LP950] (2 x Eachs) SUCCESSFUL", picked);
        Assert.Contains("[  0/0] comshipRow_ourReferenceValue=\"LP950\"", picked);
        Assert.Contains(app.Requests, r => r.Path == "erp/pick-dockets/501/pick-allocations/auto-substitute" && r.Body.Contains("\"licensePlateId\":950"));
        Assert.True(app.Sent("POST", "erp/dockets/501/pick-allocations/1001/picked"));
    }

    [Fact]
    public async Task OutwardsSerialsAreCapturedBeforeThePick()
    {
        // serialNumberType 1 asks for outwards serials. The device API turns the scanned "]C1SN-1"
        // into "SN1".
        await using var app = await LicensedAsync([.. Docket(501, [Alloc(1001, 100, 7, 1, 2, serialType: 1)]), Stock("barcode=LP100", [], 100),
            new("PUT", "api/SmartSCAN/PickDockets/ParsePriratraSerial?barcode=]C1SN-1&docketID=501", "\"SN1\"")]);
        OpenPick(app, 501);
        var serials = app.Send("scan LP100");
        Assert.StartsWith("OutwardsSerialCaptureListActivity", serials);
        Assert.Contains("productCodeTextView TextView \"P7\"", serials);
        Assert.Contains("serialCountTextView TextView \"0/1\"", serials);
        // Done with no serial captured gives an error dialog, and the pick waits.
        Assert.Contains("dialog: \"Product Serial Error(s)\" \"Failed to update serials for Pick Allocations.\nSerial Number must be provided.\"", app.Send("click doneserialcaptureButton"));
        app.Send("dialog Go Back");
        var scanned = app.Send("scan ]C1SN-1");
        Assert.Contains("serialCountTextView TextView \"1/1\"", scanned);
        Assert.Contains("[0] packintobox_productcodesTextLabel=\"Serial:\" packintobox_productscannedserial=\"SN1\"", scanned);
        // The serial goes to the ERP only on the second Done, just before the pick.
        Assert.False(app.Sent("PUT", "erp/pick-allocations/1001/serial"));
        Assert.Contains("Pick [LP100] (2 x Eachs) SUCCESSFUL", app.Send("click doneserialcaptureButton"));
        Assert.Contains(app.Requests, r => r.Path == "erp/pick-allocations/1001/serial" && r.Body == """{"serial":"SN1"}""");
        Assert.True(app.Sent("POST", "erp/dockets/501/pick-allocations/1001/picked"));
    }

    [Fact]
    public async Task GroupPickOpensAllItsDockets()
    {
        await using var app = await LicensedAsync([
            new("GET", "erp/pick-dockets/active-groups?warehouseId=31", new { pickGroups = new[] { new { label = "G1", dockets = new[] { new { docketId = 501, docketNumber = "PK501" }, new { docketId = 502, docketNumber = "PK502" } } } } }),
            .. Docket(501, [Alloc(1001, 100, 7, 1, 2)]), .. Docket(502, [Alloc(1003, 300, 7, 1, 1)])]);
        app.Send("menu action_main_menu");
        Assert.Contains("[0] pick_dockets_LabelValue=\"G1\"", app.Send("item main_menu_lv 2"));
        // A scanned label that matches no active group gives a dialog instead of opening a pick.
        Assert.Contains("dialog: \"No Group Pick Found\" \"No Group Pick found matching label [G9]\"", app.Send("scan G9"));
        app.Send("dialog ok");
        var pick = app.Send("item _groupPickList 0");
        Assert.Contains("docketTitleViewJob TextView \"Group Pick G1\"", pick);
        Assert.Contains("queryResults TextView \"Picks: 2\"", pick);
        Assert.Contains("[  0/1] comshipRow_ourReferenceValue=\"LP300\"", pick);
        Assert.True(app.Sent("PUT", "api/SmartSCAN/PickDockets/GetDocket?docketNumber=PK501") && app.Sent("PUT", "api/SmartSCAN/PickDockets/GetDocket?docketNumber=PK502"));
    }

    [Fact]
    public async Task ServiceChargesChangeQuantitiesThroughTheErp()
    {
        // The warehouse allows service charges on the device and prompts on confirm. WRAP is
        // mandatory at 1, and LABEL starts at 0.
        await using var app = await LicensedAsync([.. Docket(501, [Alloc(1001, 100, 7, 1, 2)]), Stock("barcode=LP100", [], 100),
            new("GET", "erp/entities/1/warehouse-settings", new { entityId = 1, allowServiceChargesOnDevice = true, promptForServiceChargesOnDocketConfirm = true }),
            new("GET", "erp/dockets/501/service-charges?deviceOnly=True", new { docketServiceCharges = new object[] {
                new { serviceChargeId = 2, code = "WRAP", description = "Shrink wrap", quantity = 1, mandatory = true }, new { serviceChargeId = 3, code = "LABEL", description = "Labels", quantity = 0 } } })]);
        Assert.Contains("tabs: [scanning] services", OpenPick(app, 501));
        // With no allocations left after this pick, the docket completes, and that raises the
        // service-charge prompt.
        Now(app, Allocations(501));
        Assert.Contains("dialog: \"Service Charges\" \"Do you want to apply Services to this Docket\" [Yes] [No]", app.Send("scan LP100"));
        var services = app.Send("dialog Yes");
        Assert.Contains("tabs: scanning [services]", services);
        Assert.Contains("[1] SCCode=\"LABEL\" SCDescription=\"Labels\" quantityDecrementButton=\"-\" QuantityField=\"0\"", services);
        // Each change is sent 500 ms later, and changes within that time go as one: wait for each.
        bool Sent(int n) => SpinWait.SpinUntil(() => app.Requests.Count(r => r.Path.StartsWith("erp/dockets/501/service-charges/3/")) == n, 5000);
        // The count goes 0 → 1 → 2 → 1. Each change is waited for, so three separate requests
        // carry quantity 1, 2 and 1.
        app.Send("click quantityIncrementButton 1");
        Sent(1);
        Assert.Contains("[1] SCCode=\"LABEL\" SCDescription=\"Labels\" quantityDecrementButton=\"-\" QuantityField=\"2\"", app.Send("click quantityIncrementButton 1"));
        Sent(2);
        Assert.Contains("QuantityField=\"1\"", app.Send("click quantityDecrementButton 1").Split("[1]")[1]);
        Sent(3);
        Assert.Equal(["quantity=1", "quantity=2", "quantity=1"], app.Requests.Where(r => r.Path.StartsWith("erp/dockets/501/service-charges/3/")).Select(r => r.Path.Split('?')[1]));
        // Typing 0 into a mandatory charge is refused, and after the dialog WRAP still shows 1.
        Assert.Contains("dialog: \"Invalid Quantity\" \"This Service Charge is mandatory.\"", app.Send("type QuantityField 0"));
        Assert.Contains("[0] SCCode=\"WRAP\" SCDescription=\"Shrink wrap\" quantityDecrementButton=\"-\" QuantityField=\"1\"", app.Send("dialog ok"));
    }

    [Theory]
    [InlineData(50, null, "confirmedDocket TextView \"Docket has been Picked\"")]
    [InlineData(400, null, "responseText TextView \"Docket is Rejected\"")]
    [InlineData(0, "Docket is locked", "dialog: \"Error\" \"Docket is locked\"")]
    [InlineData(-1, null, "dialog: \"Response Error\" \"Response Code:NotFound")]
    public async Task DocketStateDecidesWhatThePickShows(int status, string error, string shown)
    {
        // A negative status stands for a docket that cannot be loaded (404). Status 50 shows the
        // docket as picked, 400 as rejected, and an ErrorMessage appears in an Error dialog.
        await using var app = await LicensedAsync(status < 0 ? [new("PUT", "api/SmartSCAN/PickDockets/GetDocket?docketNumber=PK501", null, 404)] : Docket(501, [Alloc(1001, 100, 7, 1, 2)], status: status, error: error));
        Assert.Contains(shown, OpenPick(app, 501));
        // For a picked docket the first tab's label reads "Items".
        if (status == 50) Assert.Equal("Items", app.Host.Run(() => ((Android.Widget.TextView)((Android.Widget.LinearLayout)app.Host.CurrentActivity.FindViewById<Android.Widget.TabWidget>(Android.Resource.Id.Tabs).GetChildAt(0)).GetChildAt(1)).Text));
    }
}
