/*
 * Drives the relocate and replenishment screens through an app harness that answers calls from
 * canned responses and records every request it gets. Each test checks both the text dump of the
 * screen and the request paths and bodies that were sent. LicensedAsync logs in and licenses WMS,
 * and RelocateAsync builds on it by opening the relocate menu entry. Both place a test's own
 * answers ahead of the shared Stock answers. Lp, Search, Detailed and Bin build the JSON and
 * paths, so the ids in the answers line up with the ids the tests assert.
 */
using SmartSCAN.Activities.WMS;
using SmartSCAN.UIClasses;
using Xunit.Abstractions;

namespace SmartSCAN.Tests;

public class RelocateTests(ITestOutputHelper o)
{
    /// <summary>
    /// These unit fields are spliced into every plate. configSetId 4 matches the product-uoms path
    /// in Stock. Because a 24-unit plate is exactly one pallet or four cartons, the default plate
    /// summaries come out whole.
    /// </summary>
    const string Uoms = """
        "pickPutProductUom":{"id":21,"name":"Carton","baseConversion":6,"configSetId":4},"handlingProductUom":{"id":22,"name":"Pallet","baseConversion":24}
        """;
    /// <summary>
    /// The $$ raw string keeps single braces as literal JSON and interpolates only {{...}}.
    /// baseQuantity defaults to 24, one full pallet.
    /// </summary>
    static string Lp(int id, string number, string bin, int binId, int baseQuantity = 24) => $$"""
        {"licensePlate":{"id":{{id}},"number":"{{number}}"},"accountOwner":{"name":"Acme"},"product":{"id":9,"code":"P9","description":"Widget"},
         "storageBin":{"id":{{binId}},"fullName":"{{bin}}"},"baseQuantity":{{baseQuantity}},{{Uoms}}}
        """;
    /// <summary>
    /// The barcode is part of the path, so each scanned code gets its own answer.
    /// </summary>
    static A Search(string barcode, string result) => new("POST", "erp/stock/search?barcode=" + barcode, result);
    /// <summary>
    /// Each comma-separated id becomes its own licensePlateId parameter, e.g. "501,502" gives
    /// licensePlateId=501&amp;licensePlateId=502. The plates are then wrapped in one
    /// detailedStockOnHand array.
    /// </summary>
    static A Detailed(string ids, params string[] lps) => new("GET", "erp/stock/detailed?" + string.Join("&", ids.Split(',').Select(i => "licensePlateId=" + i)),
        $$"""{"detailedStockOnHand":[{{string.Join(",", lps)}}]}""");
    /// <summary>
    /// A location barcode resolves to a full bin name and id. For example, B-02 gives B-02-01 with
    /// id 12, which the relocate tests later expect as destinationBinId.
    /// </summary>
    static A Bin(string barcode, string name, int id) => new("PUT", "api/SmartSCAN/WmsLocationName?license=" + barcode, $$"""{"fullName":"{{name}}","license":"{{barcode}}","StorageBinId":{{id}}}""");

    /// <summary>LP501 (24 units: 1 pallet of 4 cartons) at A-01-01, LP502 at A-02-01, consolidation C77 of both; bins B-02 (12) and A-02 (14).</summary>
    internal static readonly A[] Stock =
    [
        new("POST", "erp/stock/search", """{"stock":[],"matchedProducts":[],"matchedConsolidations":[],"matchedStorageBins":[]}"""),
        Search("LP501", """{"stock":[{"licensePlateId":501}],"matchedProducts":[]}"""),
        Search("LP502", """{"stock":[{"licensePlateId":502}],"matchedProducts":[]}"""),
        Search("P9", """{"stock":[{"licensePlateId":501},{"licensePlateId":502}],"matchedProducts":[{"id":9,"code":"P9","description":"Widget"}]}"""),
        Search("C77", """{"stock":[{"licensePlateId":501},{"licensePlateId":502}],"matchedConsolidations":[{"id":77,"number":"C77"}],"matchedStorageBins":[]}"""),
        Detailed("501", Lp(501, "LP501", "A-01-01", 11)),
        Detailed("502", Lp(502, "LP502", "A-02-01", 14)),
        Detailed("501,502", Lp(501, "LP501", "A-01-01", 11), Lp(502, "LP502", "A-02-01", 14)),
        new("GET", "erp/products/9/uom-config-sets/4/product-uoms", """[{"id":20,"name":"Unit","baseConversion":1},{"id":21,"name":"Carton","baseConversion":6},{"id":22,"name":"Pallet","baseConversion":24}]"""),
        Bin("B-02", "B-02-01", 12),
        Bin("A-02", "A-02-01", 14),
    ];

    /// <summary>Logged in, with the state a licensed WMS login leaves.</summary>
    internal static async Task<AppHarness> LicensedAsync(params A[] answers)
    {
        var app = await AppHarness.LoggedInAsync([.. answers, .. Stock]);
        await app.LicenseAsync(wms: true);
        return app;
    }

    internal static async Task<AppHarness> RelocateAsync(params A[] answers)
    {
        var app = await LicensedAsync(answers);
        app.Send("menu action_main_menu");
        // Asserting here makes setup fail at once if menu item 3 stops opening the tabbed relocate
        // screen.
        Assert.StartsWith("RelocateTabbedActivity", app.Send("item main_menu_lv 3"));
        return app;
    }

    /// <summary>
    /// Writes each screen dump to the xUnit output and passes it through, so a failing assertion
    /// can be read against the logged screen.
    /// </summary>
    string Log(string screen) { o.WriteLine(screen); return screen; }

    [Fact]
    public async Task WholeLicencePlateMovesToScannedLocation()
    {
        await using var app = await RelocateAsync();
        Assert.Contains("\"Barcode or Location [NOPE] was not found\"", Log(app.Send("scan NOPE")));
        var item = Log(app.Send("scan LP501"));
        Assert.Contains("license TextView \"LP501\"", item);
        Assert.Contains("originalLocationText TextView \"A-01-01\"", item);
        Assert.Contains("originQuantityValue TextView \"1 x Pallet with 4 x Cartons\"", item);
        // The entry defaults to the whole plate, 24/6 = 4 cartons, so the next prompt is a
        // destination rather than a new plate.
        Assert.Contains("quantityToRelocateEntry EditText \"4\"", item);
        Assert.Contains("hint \"Scan Destination\"", item);
        var done = Log(app.Send("scan B-02"));
        Assert.Contains("responseText TextView \"RELOCATION COMPLETED\"", done);
        Assert.Contains("destinationText TextView \"B-02-01\"", done);
        // Moving a whole plate sends only a relocate, with bin id 12 from the B-02 lookup, and
        // never a split.
        Assert.Contains(app.Requests, r => r.Path == "erp/stock/relocate" && r.Body == """{"stockToRelocate":[{"licensePlateId":501,"destinationBinId":12}]}""");
        Assert.False(app.Sent("POST", "erp/stock/split"));
    }

    [Fact]
    public async Task PartQuantityIsSplitOntoANewPlateFirst()
    {
        // The extra answers make JP31X0001 a 12-unit plate, 601, in the same bin, and have the
        // split report it as a child of 501.
        await using var app = await RelocateAsync(
            Search("JP31X0001", """{"stock":[{"licensePlateId":601}],"matchedProducts":[]}"""),
            Detailed("601", Lp(601, "JP31X0001", "A-01-01", 11, 12)),
            new("POST", "erp/stock/split", """{"splitLicensePlates":[{"splitLicensePlateId":601,"splitLicensePlateNumber":"JP31X0001","parentLicensePlateId":501,"baseQuantity":12}]}"""));
        app.Send("scan LP501");
        // Two of four cartons is a part move. The 12 units left are shown as 2 cartons, and a new
        // plate must be scanned to take the moved stock.
        var part = Log(app.Send("type quantityToRelocateEntry 2"));
        Assert.Contains("hint \"Scan New License Plate\"", part);
        Assert.Contains("originRemainingQuantityValue TextView \"2 x Cartons\"", part);
        // LP502 is a known plate in Stock, yet it is refused here as the target of a split.
        Assert.Contains("\"[LP502] is not a valid pre-generated license plate\"", Log(app.Send("scan LP502")));
        var split = Log(app.Send("scan JP31X0001"));
        Assert.Contains("responseText TextView \"LPN successfully split\"", split);
        Assert.Contains("license TextView \"JP31X0001\"", split);
        Assert.Contains("originQuantityValue TextView \"1 x Pallet with 2 x Cartons\"", split);
        // After the split, the new plate is moved whole, so no quantity entry is offered.
        Assert.DoesNotContain("quantityToRelocateEntry", split);
        // The split body carries the moved quantity in base units, 2 x 6 = 12, and the scanned
        // plate number. The relocate that follows moves the new plate 601, not 501.
        Assert.Contains(app.Requests, r => r.Path == "erp/stock/split" && r.Body == """{"licensePlatesToSplit":[{"licensePlateId":501,"baseQuantity":12,"splitLicensePlateNumber":"JP31X0001"}]}""");
        Assert.Contains("RELOCATION COMPLETED", Log(app.Send("scan B-02")));
        Assert.Equal("""{"stockToRelocate":[{"licensePlateId":601,"destinationBinId":12}]}""", app.Requests.Last(r => r.Path == "erp/stock/relocate").Body);
    }

    [Fact]
    public async Task ProductHeldOnSeveralPlatesIsChosenByLocation()
    {
        await using var app = await RelocateAsync();
        // P9 matches two plates, so a location chooser opens instead of the item screen. Scanning
        // A-02 resolves to bin id 14, the bin that holds LP502, and that plate is loaded.
        var choose = Log(app.Send("scan P9"));
        Assert.StartsWith("RelocateLocationActivity", choose);
        Assert.Contains("productInfo TextView \"(P9) Widget\"", choose);
        Assert.Contains("LP502", choose);
        var chosen = Log(app.Send("scan A-02"));
        Assert.StartsWith("RelocateTabbedActivity", chosen);
        Assert.Contains("license TextView \"LP502\"", chosen);
        Assert.Contains("originalLocationText TextView \"A-02-01\"", chosen);
    }

    [Fact]
    public async Task ConsolidationMovesAsOne()
    {
        await using var app = await RelocateAsync();
        // C77 covers both 24-unit plates: 48 units give 2 pallets (48/24) with 8 cartons (48/6).
        // No quantity entry is offered because the consolidation moves whole.
        var item = Log(app.Send("scan C77"));
        Assert.Contains("originQuantityValue TextView \"Consolidation of 2 LPs (2 x Pallets with 8 x Cartons)\"", item);
        Assert.DoesNotContain("quantityToRelocateEntry", item);
        Assert.Contains("RELOCATION COMPLETED", Log(app.Send("scan B-02")));
        // The move goes to the consolidation's own relocate path, carrying only the bin id, and no
        // stock relocate is sent.
        Assert.Contains(app.Requests, r => r.Path == "erp/license-plate-consolidations/77/relocate" && r.Body == """{"destinationStorageBinId":12}""");
        Assert.False(app.Sent("POST", "erp/stock/relocate"));
    }

    [Fact]
    public async Task LockedLocationTakesEachItemScannedTwice()
    {
        await using var app = await RelocateAsync();
        Log(app.Send("tab options"));
        // With the lock checked, a location scan fixes the destination before any item, and
        // scanning stays on the options tab.
        Log(app.Send("click locationLockCheckBox"));
        var locked = Log(app.Send("scan B-02"));
        Assert.Contains("lockedLocation TextView \"Location Locked: B-02-01\"", locked);
        Assert.Contains("[scanning] options", locked);
        // Under the lock, the first item scan only asks for confirmation. The second scan of the
        // same plate relocates it to the locked bin, id 12.
        Assert.Contains("hint \"Scan Item again to Confirm\"", Log(app.Send("scan LP501")));
        Assert.Contains("RELOCATION COMPLETED", Log(app.Send("scan LP501")));
        Assert.Contains(app.Requests, r => r.Path == "erp/stock/relocate" && r.Body.Contains("\"destinationBinId\":12"));
    }

    /// <summary>
    /// The job mirrors the search answer in Jobs, so the source screen can be started directly with
    /// the same job.
    /// </summary>
    static readonly UIReplenishmentJob Job = new()
    {
        Id = 71, Number = "RJ71", ProductId = 9, ProductCode = "P9", ProductDescription = "Widget", TargetBaseQuantity = 48,
        TargetProductUomName = "Carton", TargetProductUomBaseConversion = 6, StorageBinId = 13, StorageBinFullName = "PF-01", LicensePlateNumber = "RP13",
    };

    /// <summary>Job RJ71 for today: fill pick face PF-01 (12 units there now) to 48 units of P9; LP501 can be allocated.</summary>
    static readonly A[] Jobs =
    [
        new("POST", "erp/replenishment-jobs/search", $$"""
            {"replenishmentJobs":[{"id":71,"jobNumber":"RJ71","productId":9,"productCode":"P9","productDescription":"Widget","targetCapacityBaseQuantity":48,
             "targetCapacityProductUomName":"Carton","targetCapacityProductUomBaseConversion":6,"storageBinId":13,"storageBinFullName":"PF-01","movementDate":"{{DateTime.Now:yyyy-MM-dd}}T09:00:00+00:00"}]}
            """),
        new("GET", "erp/replenishment-jobs/71/allocatable-stock", """
            {"stockCollection":[{"licensePlateId":501,"licensePlateNumber":"LP501","storageBinFullName":"A-01-01","baseQuantity":24,"pickPutProductUomId":21,"pickPutProductUomName":"Carton",
             "pickPutProductUomBaseConversion":6,"handlingProductUomId":22,"handlingProductUomName":"Pallet","handlingProductUomBaseConversion":24}]}
            """),
        new("POST", "erp/stock/search?productId=9", """{"stock":[{"licensePlateId":700,"baseQuantity":12}]}"""),
        Bin("PF-01", "PF-01", 13),
    ];

    [Fact]
    public async Task ReplenishmentJobIsTakenWithTheRelocateStepAndConfirmed()
    {
        // LicensedAsync is used instead of RelocateAsync because the jobs list is opened from menu
        // item 5.
        await using var app = await LicensedAsync(Jobs);
        app.Send("menu action_main_menu");
        var list = Log(app.Send("item main_menu_lv 5"));
        Assert.Contains($"[0] listitem_text=\"{DateTime.Now:dd/MM/yyyy}\"", list);
        Assert.Contains("replenishment_job_number=\"RJ71\" replenishment_job_product_text=\"(P9) Widget\" replenishment_job_location_value=\"PF-01\"", list);
        // Item 0/0 is the first job under the first date group. The 6 cartons match the target of
        // 48 less the 12 units the productId search reports in PF-01: 36 units over 6.
        var job = Log(app.Send("item replenishment_job_list_jobs 0/0"));
        Assert.Contains("_quantity TextView \"6 x Cartons\"", job);
        Assert.Contains("license_value=\"LP501\" replenishment_job_available_stock_location_value=\"A-01-01\" replenishment_job_available_stock_quantity_value=\"1 x Pallet with 4 x Cartons\"", job);
        var take = Log(app.Send("scan LP501"));
        Assert.StartsWith("RelocateActivity", take);
        Assert.Contains("heading TextView \"Replenishment Job - RJ71\"", take);
        Assert.Contains("hint \"Scan Pick Face PF-01\"", take);
        // Scanning a location other than the job's pick face is refused with a dialog. After it is
        // dismissed, the plate must be scanned again before PF-01.
        Assert.Contains("An incorrect Location was scanned [B-02-01]", Log(app.Send("scan B-02")));
        app.Send("dialog ok");
        app.Send("scan LP501");
        Assert.Contains("_confirmed TextView \"Replenishment Job Confirmed\"", Log(app.Send("scan PF-01")));
        // Confirming sends exactly one confirm carrying the plate id, and no stock relocate.
        Assert.Equal(["""{"licensePlateId":501}"""], app.Requests.Where(r => r.Path == "erp/replenishment-jobs/71/confirm").Select(r => r.Body));
        Assert.False(app.Sent("POST", "erp/stock/relocate"));
        // Polls up to 40 times at 250 ms, about ten seconds, for the screen to return to the jobs
        // list. Reopening the list causes the second jobs search counted below.
        for (int i = 0; i < 40 && !app.Send("screen").StartsWith("ReplenishmentJobsListActivity"); i++) await Task.Delay(250);
        Assert.StartsWith("ReplenishmentJobsListActivity", Log(app.Send("screen")));
        Assert.Equal(2, app.Requests.Count(r => r.Path == "erp/replenishment-jobs/search"));
    }

    [Fact]
    public async Task ReplenishmentSourceQuantityStaysWithinWholePickUnits()
    {
        await using var app = await LicensedAsync();
        // With 12 base units per pick unit, 30 selected units show as 2 (30/12 rounded down).
        // Typing 99 is capped at 4, the whole units in 50 available, which also disables the +
        // button.
        var source = new UIReplenishmentJobSource { LicensePlateId = 501, LicensePlateNumber = "LP501", SelectedBaseQuantity = 30, AvailableBaseQuantity = 50, StorageBinFullName = "A-01-01", PickPutProductUomBaseConversion = 12 };
        var screen = Log(app.Start<ReplenishmentJobSourceActivity>(i => ReplenishmentJobSourceActivity.PutIntentData(i, Job, source)));
        Assert.Contains("header TextView \"Replenishment Job - RJ71\"", screen);
        Assert.Contains("pickPutQuantityField EditText \"2\"", screen);
        screen = Log(app.Send("type pickPutQuantityField 99"));
        Assert.Contains("pickPutQuantityField EditText \"4\"", screen);
        Assert.Contains("incrementButton Button \"+\" (disabled)", screen);
        Assert.Contains("Unknown Barcode", Log(app.Send("scan LP999")));
    }
}
