/*
 * Tests the stock take flow from the WMS main menu: the jobs list, a job's locations, counting one
 * license plate, and completing a location. MenuAsync logs in with the test's own answers placed
 * before Data, licenses WMS and opens the menu. Open enters job STK5, and Count then scans LP7,
 * applies the given inputs and confirms. Saved counts are read back from the last matching request
 * through Body, so assertions see exactly the JSON the app sent.
 */
using Android.Content;

namespace SmartSCAN.Tests;

public class StockTakeTests
{
    /// <summary>
    /// Builds detailed stock for LP7 in bin A-01. The pick/put unit is EACH (1 base unit, config
    /// set 4) and the handling unit is PALLET (100). measure is raw JSON, "null" by default, and
    /// owner is the account owner's recordTypeId.
    /// </summary>
    static string Stock(int allocated = 2, string measure = "null", int owner = 1) => $$$"""
        {"detailedStockOnHand":[{"licensePlate":{"id":7,"number":"LP7"},"accountOwner":{"id":3,"recordTypeId":{{{owner}}}},"measureUom":{{{measure}}},
         "product":{"id":9,"code":"P9","description":"Widget"},"storageBin":{"id":11,"fullName":"A-01"},"allocatedQuantity":{{{allocated}}},
         "pickPutProductUom":{"id":21,"name":"EACH","baseConversion":1,"configSetId":4},"handlingProductUom":{"id":22,"name":"PALLET","baseConversion":100}}]}
        """;

    /// <summary>
    /// The stock take's record for LP7: 10 base units originally in unit 21, with the observed
    /// quantity and unit set per test.
    /// </summary>
    static string Observed(int qty = 10, int uom = 21) =>
        $$"""{"licensePlateId":7,"originalBaseQuantity":10,"observedBaseQuantity":{{qty}},"originalPickPutProductUomId":21,"observedPickPutProductUomId":{{uom}}}""";

    /// <summary>Job STK5 with locations A-01 (L01) and A-02 (L02); plate LP7 holds 10 x P9 in A-01.</summary>
    static readonly A[] Data =
    [
        new("PUT", "api/SmartSCAN/StockTake/QueryJobs2", """{"DTOStockTakeJobList":[{"jobId":5,"number":"STK5","accOwnerName":"Acme","LocationCount":2},{"jobId":6,"number":"STK6","LocationCount":3}]}"""),
        new("PUT", "api/SmartSCAN/StockTake/QueryLocations?stocktakeJobId=5", """[{"name":"A-01","barcode":"L01"},{"name":"A-02","barcode":"L02"}]"""),
        new("POST", "erp/stock/search", """{"stock":[{"licensePlateId":7}]}"""),
        new("GET", "erp/stock/detailed", Stock()),
        new("GET", "erp/stocktakes/5/license-plates/7", Observed()),
        new("GET", "erp/products/9/uom-config-sets/4/product-uoms", """[{"id":23,"name":"BOX","baseConversion":6},{"id":22,"name":"PALLET","baseConversion":100}]"""),
        new("PUT", "api/SmartSCAN/StockTake/ParseGarriliaSerial", "\"S123\""),
        new("PUT", "api/SmartSCAN/WmsLocationName", """{"fullName":"A-02","StorageBinId":12}"""),
        new("PUT", "api/SmartSCAN/StockTake/CompleteLocation", "{}"),
    ];

    /// <summary>Logged in, licensed for WMS, Home opened again as the licensed login opens it, then the main menu.</summary>
    static async Task<AppHarness> MenuAsync(params A[] answers)
    {
        // The test's answers come before Data.
        var app = await AppHarness.LoggedInAsync([.. answers, .. Data]);
        await app.LicenseAsync(wms: true);
        app.Send("menu action_main_menu");
        return app;
    }

    static string Open(AppHarness app)
    {
        // Menu row 4 opens the jobs list, and its row 0 opens job STK5.
        app.Send("item main_menu_lv 4");
        return app.Send("item stockTakeJobListView 0");
    }

    /// <summary>
    /// Picks the most recent request with that method whose path starts with the given prefix, so
    /// query strings need not be spelled out.
    /// </summary>
    static string Body(AppHarness app, string method, string path) => app.Requests.Last(r => r.Method == method && r.Path.StartsWith(path)).Body;

    static string Count(AppHarness app, params string[] inputs)
    {
        Open(app);
        app.Send("scan LP7");
        foreach (var i in inputs) app.Send(i);
        app.Send("click confirmButton");
        // Confirming asks again, and the returned screen is what follows accepting that dialog.
        return app.Send("dialog Confirm");
    }

    [Fact]
    public async Task JobsListShowsLocationsLeftAndOpensAJob()
    {
        await using var app = await MenuAsync();
        var list = app.Send("item main_menu_lv 4");
        Assert.Contains("[0] txtJobNumber=\"STK5\" lblAccOwner=\"Account Owner:\" txtAccOwner=\"Acme\" txtLocationCount=\"2\"", list);
        Assert.Contains("[1] txtJobNumber=\"STK6\" txtLocationCount=\"3\"", list);
        // The jobs are requested with useLocationCount=true.
        Assert.True(app.Sent("PUT", "api/SmartSCAN/StockTake/QueryJobs2?useLocationCount=true"));
        var job = app.Send("item stockTakeJobListView 0");
        Assert.Contains("form_title TextView \"Stock Take Job: STK5\"", job);
        Assert.Contains("customer TextView \"Acme\"", job);
    }

    [Fact]
    public async Task JobsListReportsAServerError()
    {
        await using var app = await MenuAsync(new A("PUT", "api/SmartSCAN/StockTake/QueryJobs2", null, 500));
        Assert.Contains("dialog: \"Server Error\" \"Internal Server Error\"", app.Send("item main_menu_lv 4"));
    }

    [Fact]
    public async Task JobShowsExpectedStockAndCompletesALocation()
    {
        await using var app = await MenuAsync();
        var job = Open(app);
        // Both locations fall under one row, "A", with a count of 2.
        Assert.Contains("response_text TextView \"1 Rows to stock take across 2 locations\"", job);
        Assert.Contains("[0] txtStocktakeRowName=\"A\" txtLocationCount=\"(Location Count: 2)\"", job);
        Assert.True(app.Sent("PUT", "api/SmartSCAN/StockTake/QueryLocations?stocktakeJobId=5"));

        var stock = app.Send("scan LP7");
        // Reserved shows the 2 allocated, and quantity shows the 10 observed base units in EACH.
        foreach (var line in new[] { "license TextView \"LP7\"", "productCode TextView \"(P9)\"", "reservedValue TextView \"2\"", "pickputUOMValueEditText EditText \"EACH\"",
            "quantityValue EditText \"10\"", "locationValue EditText \"A-01\"" })
            Assert.Contains(line, stock);
        Assert.True(app.Sent("POST", "erp/stock/search"));
        Assert.True(app.Sent("GET", "erp/stock/detailed?warehouseId=31&licensePlateId=7"));
        Assert.True(app.Sent("GET", "erp/stocktakes/5/license-plates/7"));

        app.Send("back");
        // Scanning a location's barcode, here L01 for A-01, asks to complete that location.
        Assert.Contains("dialog: \"Location Completed\" \"Do you want to confirm that you have completed stock take of location 'A-01'\"", app.Send("scan L01"));
        var done = app.Send("dialog Completed");
        Assert.Contains("response_text TextView \"1 Rows to stock take\"", done);
        Assert.Contains("[0] txtStocktakeRowName=\"A\" txtLocationCount=\"(Location Count: 1)\"", done);
        // Completing posts the location with its job id and number, and the remaining count drops
        // from 2 to 1.
        Assert.Contains("\"name\":\"A-01\",\"barcode\":\"L01\",\"jobId\":5,\"jobNo\":\"STK5\"", Body(app, "PUT", "api/SmartSCAN/StockTake/CompleteLocation"));
        Assert.Contains("has already been marked as completed", app.Send("scan L01"));
        app.Send("dialog Ok");
        // The jobs list now shows 1 location left for STK5.
        Assert.Contains("txtAccOwner=\"Acme\" txtLocationCount=\"1\"", app.Send("back"));
    }

    [Fact]
    public async Task RefusedCompletionKeepsTheLocation()
    {
        // An errMsg in the completion answer is shown on screen, and the location stays open.
        await using var app = await MenuAsync(new A("PUT", "api/SmartSCAN/StockTake/CompleteLocation", """{"errMsg":"Stock not counted"}"""));
        Open(app);
        app.Send("scan L02");
        var s = app.Send("dialog Completed");
        Assert.Contains("response_text TextView \"Stock not counted\"", s);
        Assert.Contains("(Location Count: 2)", s);
        // Nothing is recorded as completed for job 5.
        Assert.Null(Database.Instance.StockTakeJobCompletedLocations(5));
    }

    [Theory]
    [InlineData("[]", "response_text TextView \"No matching license plate found.\"", null)]
    [InlineData("""[{"licensePlateId":7,"lastTransactionDateTime":"2025-01-02T03:04:05+00:00"}]""", "license TextView \"LP7\"",
        "erp/stock/detailed?warehouseId=31&licensePlateId=7&asAtDate=2025-01-02T03:04:04.9990000+00:00")]
    public async Task BarcodeWithoutStockIsLookedUpAsALicensePlate(string plates, string shown, string detailed)
    {
        // With no stock match, the barcode is searched as a license plate in warehouse 31. An
        // empty result shows "no matching plate". A plate with a last transaction time is fetched
        // as at one millisecond earlier: 03:04:05 becomes 03:04:04.999.
        await using var app = await MenuAsync(new A("POST", "erp/stock/search", """{"stock":[]}"""), new A("POST", "erp/license-plates/search", $$"""{"licensePlates":{{plates}}}"""));
        Open(app);
        // An empty entry only raises a toast.
        Assert.Contains("toast: No data has been entered", app.Send("enter barcode_entry"));
        Assert.Contains(shown, app.Send("scan LP7"));
        Assert.Contains("\"warehouseIds\":[31],\"licensePlateNumbers\":[\"LP7\"]", Body(app, "POST", "erp/license-plates/search"));
        // Detailed stock is fetched only when a plate was found.
        Assert.Equal(detailed != null, app.Sent("GET", detailed ?? "erp/stock/detailed"));
    }

    [Fact]
    public async Task CountIsSavedAndShownAgain()
    {
        await using var app = await MenuAsync();
        Open(app);
        app.Send("scan LP7");
        app.Send("type quantityValue 12");
        app.Send("type serialValue ]S123");
        // Leaving the serial field sends "]S123" for parsing and shows the parsed "S123".
        Assert.Contains("serialValue EditText \"S123\"", app.Send("type locationValue L02"));
        var loc = app.Send("enter locationValue");
        // L02 resolves to location A-02, whose bin id 12 is then saved with the count.
        Assert.Contains("responseText TextView \"Location Exists\"", loc);
        Assert.Contains("locationValue EditText \"A-02\"", loc);
        app.Send("click confirmButton");
        Assert.StartsWith("StockTakeJobActivity", app.Send("dialog Confirm"));
        Assert.True(app.Sent("PUT", "api/SmartSCAN/StockTake/ParseGarriliaSerial?barcode=]S123&debtorID=3"));
        Assert.True(app.Sent("PUT", "api/SmartSCAN/WmsLocationName?license=L02"));
        // The saved observation carries the typed 12, bin 12, the unchanged unit 21 and the parsed
        // serial.
        Assert.Equal("""{"observationsToUpdate":[{"licensePlateId":7,"baseQuantity":12,"storageBinId":12,"pickPutProductUomId":21,"batch":"","serial":"S123","dateRequirement":null,"comments":""}]}""",
            Body(app, "PATCH", "erp/stocktakes/5/license-plates"));

        app.Server.Answer("GET", "erp/stocktakes/5/license-plates/7", Observed(12));
        // Once the server returns 12, scanning again shows the saved count.
        Assert.Contains("quantityValue EditText \"12\"", app.Send("scan LP7"));
    }

    [Theory]
    [InlineData("null", 23, 25, "4.1667", "3", 18)]
    [InlineData("null", 23, 23, "3.8333", "3.8333", 23)]
    [InlineData("""{"id":30,"name":"KG","baseFactor":1000}""", 21, 2500, "2.5000", "1.25", 1250)]
    public async Task QuantityIsShownAndSavedInItsUnit(string measure, int uom, int observed, string shown, string typed, int saved)
    {
        // Row 1: observed 25 in BOX (6 per box) shows 25 / 6 = 4.1667, and typing 3 saves 3 × 6 =
        // 18. Row 2: 23 shows as 3.8333, and saving that back gives 23. Row 3: the KG measure
        // (factor 1000) shows 2500 as 2.5000, and typing 1.25 saves 1250.
        await using var app = await MenuAsync(new A("GET", "erp/stock/detailed", Stock(0, measure)), new A("GET", "erp/stocktakes/5/license-plates/7", Observed(observed, uom)));
        Open(app);
        Assert.Contains($"quantityValue EditText \"{shown}\"", app.Send("scan LP7"));
        app.Send("type quantityValue " + typed);
        app.Send("click confirmButton");
        app.Send("dialog Confirm");
        Assert.Contains($"\"baseQuantity\":{saved},\"storageBinId\":11,\"pickPutProductUomId\":{uom},", Body(app, "PATCH", "erp/stocktakes/5/license-plates"));
    }

    [Theory]
    [InlineData(21, "1", "Observed Quantity 1 cannot be less than Reserved quantity 2")]
    [InlineData(22, "2", "Observed Quantity 2 cannot be greater than 1 when the Pick/Put unit is the same as the Handling Unit")]
    public async Task CountBreakingARuleIsNotSaved(int uom, string qty, string error)
    {
        await using var app = await MenuAsync(new A("GET", "erp/stocktakes/5/license-plates/7", Observed(uom: uom)));
        // Row 1: in EACH, 1 is below the 2 reserved. Row 2: in PALLET, the handling unit itself,
        // more than 1 is refused. Both show a validation dialog.
        Assert.Contains($"dialog: \"Validation Error\" \"{error}\"", Count(app, "type quantityValue " + qty));
        // A refused count sends no PATCH.
        Assert.False(app.Sent("PATCH", "erp/stocktakes"));
    }

    [Fact]
    public async Task CountInALocationThatIsNotFoundIsNotSaved()
    {
        await using var app = await MenuAsync(new A("PUT", "api/SmartSCAN/WmsLocationName", """{"fullName":null}"""));
        // A location barcode that resolves to no name blocks the save.
        Assert.Contains("responseText TextView \"No location can be found for scanned barcode ZZ\"", Count(app, "type locationValue ZZ"));
        Assert.False(app.Sent("PATCH", "erp/stocktakes"));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(3, false)]
    public async Task SerialIsParsedOnlyForADebtor(int ownerType, bool parsed)
    {
        // The parse call is answered with a 400. Only an owner of recordTypeId 1 triggers it,
        // which then shows "SERVER ERROR"; owner type 3 never calls it.
        await using var app = await MenuAsync(new A("GET", "erp/stock/detailed", Stock(owner: ownerType)), new A("PUT", "api/SmartSCAN/StockTake/ParseGarriliaSerial", null, 400));
        Open(app);
        app.Send("scan LP7");
        app.Send("type serialValue ]S9");
        var s = app.Send("type commentsValue ok");
        Assert.Equal(parsed, s.Contains("responseText TextView \"SERVER ERROR\""));
        Assert.Equal(parsed, app.Sent("PUT", "api/SmartSCAN/StockTake/ParseGarriliaSerial"));
        // In both cases the serial keeps the text as typed.
        Assert.Contains("serialValue EditText \"]S9\"", s);
    }
}
