/*
 * Tests of the freight screens: label scan onto manifests, trailers and docks, tranship approval,
 * dock take, connote search, licence plates and temperature readings. Each test logs in through
 * AppHarness with the answers in Data, plus a login answer that Login extends. It then drives the
 * app with host commands (scan, type, click, dialog, menu, item), reads the screen text those
 * commands return, and checks the requests the server recorded. The answers are matched on their
 * query pairs, which the server also takes from top-level JSON body values. A PUT with no matching
 * answer is still answered 200 with an empty body and recorded, so CheckDepotArrived and
 * SaveBarcodedPackageProductReadings need no entry here.
 */
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Android.Content;
using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN.Tests;

/// <summary>Consignment label scan, dock take, connote search, licence plates, temperatures.</summary>
public class FreightScanTests
{
    /// <summary>
    /// Save has no query, so its one answer serves every ProcessProductReadingPacket request,
    /// whatever its query string; the server compares only the part of the path before the '?'.
    /// </summary>
    const string F = "api/SmartSCAN/Freight/", Dest = F + "ItemDestinationScan", Save = "api/FleetAllocatedJobs/ProcessProductReadingPacket";
    /// <summary>
    /// Tests read these numbers back from the app: id 5 comes back as consId and ConsignmentID,
    /// itemNumber 1 as item, packageCount 1 as the LPN count shown, and totalQty 3 as its limit.
    /// </summary>
    const string Cn = """{"id":5,"number":"C5","itemNumber":1,"totalQty":3,"packageCount":1,"senderName":"Sam","receiverName":"Rae","to":"Perth","BarcodedPackageID":9,"DetailLineFreightProductGroupName":"Chilled"}""";
    /// <summary>
    /// Login fields that turn on licence plate management with the prefix LP; with them, a barcode
    /// such as LP8 is taken as a plate rather than a freight label.
    /// </summary>
    const string Lp = """{"IsLicensePlateManagementOn":true,"LPNPrefixList":["LP"]}""";

    /// <summary>
    /// Where two answers share a path, the server picks the one whose query pairs are all in the
    /// request and has the most of them. For example, the approved M2 load sends
    /// TranshipApprovalGranted true in its body, so the two-pair M2 answer wins over the one-pair
    /// answer. A request with false matches only the one-pair answer. The QueryScan answers carry
    /// as payload the same label answers that QueryItemLabel gives.
    /// </summary>
    static readonly A[] Data =
    [
        new("PUT", F + "QueryItemLabel?barcode=L1", $$"""{"cn":{{Cn}},"packageId":9}"""),
        new("PUT", F + "QueryItemLabel?barcode=L2", $$"""{"cn":{{Cn}}}"""),
        new("PUT", F + "QueryItemLabel?barcode=X", """{"errMsg":"Label not found"}"""),
        new("PUT", F + "QueryItemLabel?barcode=LP7", """{"linkToCons":true}"""),
        new("PUT", F + "QueryLinkCons?cons=C5&lpn=LP7", $$"""{"cn":{{Cn}},"packageId":9}"""),
        new("PUT", "api/SmartSCAN/QueryScan?barcode=L1", new { dataType = 8, payload = $$"""{"cn":{{Cn}},"packageId":9}""" }),
        new("PUT", "api/SmartSCAN/QueryScan?barcode=LP7", new { dataType = 11, payload = """{"linkToCons":true,"barcode":"LP7"}""" }),
        new("PUT", Dest + "?destBarcode=M1", """{"loads":[{"number":"M1","fleetCode":"T1","type":0}],"successMsg":"Loaded onto M1"}"""),
        new("PUT", Dest + "?destBarcode=MA", """{"loads":[{"number":"MA","type":1}]}"""),
        new("PUT", Dest + "?destBarcode=MR", """{"loads":[{"number":"MR","type":2}]}"""),
        new("PUT", Dest + "?destBarcode=D1", """{"dockLocation":"D1","DockLocationName":"Dock 1"}"""),
        new("PUT", Dest + "?destBarcode=TD", """{"TrailerLoadsList":[{"number":"TD","trailerLoadType":0}]}"""),
        new("PUT", Dest + "?destBarcode=TA", """{"TrailerLoadsList":[{"number":"TA","trailerLoadType":1}]}"""),
        new("PUT", Dest + "?destBarcode=TE", """{"loads":[],"TrailerLoadsList":[{"number":"TE","trailerLoadType":0}]}"""),
        new("PUT", Dest + "?destBarcode=M2", """{"RequiresTranshipApproval":true,"loads":[{"number":"M2","to":"Darwin"}]}"""),
        new("PUT", Dest + "?destBarcode=M2&TranshipApprovalGranted=true", """{"loads":[{"number":"M2","type":0}],"successMsg":"Loaded onto M2"}"""),
        new("PUT", Dest + "?destBarcode=MM", """{"loads":[{"number":"M1"},{"number":"M2"}]}"""),
        new("PUT", Dest + "?destBarcode=TT", """{"TrailerLoadsList":[{"number":"T1"},{"number":"T2"}]}"""),
        new("PUT", F + "DockTake?fBarcode=L1&dBarcode=D1", $$"""{"cn":{{Cn}},"dockTakeMsg":"Put in Dock 1"}"""),
        new("PUT", F + "DockTake?fBarcode=LP8&dBarcode=D9", """{"errMsg":"Unknown dock"}"""),
        new("PUT", F + "ConnoteSearch?connote=C5", """{"itemLocnList":[{"locn":"D1","LocationName":"Dock 1","items":["1","2"]}]}"""),
        new("PUT", F + "QueryConNo?number=C5", $$"""{"cn":{{Cn}}}"""),
        new("PUT", F + "QueryConNo?number=C6", """{"cn":{"id":6,"number":"C6","totalQty":1000,"packageCount":1000}}"""),
        new("PUT", F + "LinkLicence", """{"successMsg":"LP linked","packageCount":3}"""),
        new("PUT", F + "QueryConsignmentDetailLines?consignmentNo=C5", """[{"LineId":51,"ConsignmentID":5,"ConsignmentNo":"C5","Qty":2,"ReceiverName":"Rae"}]"""),
        new("PUT", "api/DataLists/LicensePlates?consignmentDetailID=51", """[{"Barcode":"LP1","BarcodedPackageID":91,"ConsignmentID":5,"ConsignmentDetailLineID":51,"PalletNumber":"P1"}]"""),
        new("PUT", "api/Freightscan/ValidateLPN?LPNNo=LP2", "false"),
        new("PUT", "api/Freightscan/ValidateLPN?LPNNo=LP9", "true"),
        new("PUT", Save, "true"),
        new("PUT", "api/DataLists/LicensePlateProductReadings?barcode=LP1", """[{"ProductReadingID":71,"FromTempValue":1,"ToTempValue":4}]"""),
        new("DELETE", "api/FleetAllocatedJobs/DeleteProductReading?productReadingID=71", "true"),
        new("PUT", "api/FleetAllocatedJobs/DeleteLicensePlate?barcode=LP1", "true"),
    ];

    /// <summary>The base login answer with more fields of the login (not the licence flags, which the stand-in refuses).</summary>
    static A Login(string extra)
    {
        // Takes the base PUT SmartSCANLogin answer, so the returned answer keeps its method and
        // query (code and pin) and matches the same request.
        var login = AppHarness.Base.First(a => a.Path.StartsWith("api/Login/"));
        // The cast holds because Base gives this body as JSON text, not as an object.
        var b = JsonNode.Parse((string)login.Body).AsObject();
        // Each extra property replaces or adds one field. DeepClone is needed because a JsonNode
        // can belong to only one parent, and moving the parsed node across would throw.
        foreach (var p in JsonNode.Parse(extra).AsObject().ToList()) b[p.Key] = p.Value?.DeepClone();
        // The base and the returned answer match with the same two pairs, and test answers precede
        // Base in the list. The stable descending sort therefore picks this answer first.
        return login with { Body = b.ToJsonString() };
    }

    /// <summary>Logged in, freight licensed, and Home opened again as a licensed login opens it (so the scanner reads).</summary>
    static async Task<AppHarness> FreightAsync(string login = "{}")
    {
        // Prepend puts the login answer ahead of Data, though any test answer would already
        // precede Base.
        var app = await AppHarness.LoggedInAsync(Data.Prepend(Login(login)).ToArray());
        // The server always sends both licence flags as false, so freight is licensed here, and
        // Home is reopened the way a licensed login opens it.
        await app.LicenseAsync(freight: true);
        return app;
    }

    /// <summary>
    /// Finds the main menu row whose text is item and taps it. The row text is placed into the
    /// regex unescaped, so it must hold no pattern characters. Returns null when the menu has no
    /// such row, which the licence plate theory uses to show an item is not offered.
    /// </summary>
    static string Open(AppHarness app, string item)
    {
        // Captures the row index from the menu screen's "[n] Text=..." lines.
        var row = Regex.Match(app.Send("menu action_main_menu"), $@"\[(\d+)\] Text=""{item}""");
        return row.Success ? app.Send("item main_menu_lv " + row.Groups[1].Value) : null;
    }

    /// <summary>
    /// Takes the body of the latest request whose path, with its unescaped query, starts with
    /// pathStart, comparing case-sensitively unlike AppHarness.Sent. It throws when no such request
    /// exists.
    /// </summary>
    static string Body(AppHarness app, string pathStart) => app.Requests.Last(r => r.Path.StartsWith(pathStart)).Body;
    static int Count(AppHarness app, string pathStart) => app.Requests.Count(r => r.Path.StartsWith(pathStart));

    /// <summary>
    /// Leaves Consignment Scan waiting for a destination, after L1, whose answer adds packageId 9
    /// to the C5 consignment.
    /// </summary>
    static async Task<AppHarness> LabelScannedAsync()
    {
        var app = await FreightAsync();
        Open(app, "Consignment Scan");
        Assert.Contains("CONSIGNMENT FOUND!", app.Send("scan L1"));
        return app;
    }

    [Fact]
    public async Task ConsignmentScanLoadsTheLabelOntoTheScannedManifest()
    {
        await using var app = await FreightAsync();
        Assert.Contains("hint \"Scan a freight label\"", Open(app, "Consignment Scan"));
        // X's answer has only errMsg, and the screen shows it and stays on the label prompt.
        Assert.Contains("responseText TextView \"Label not found\"", app.Send("scan X"));
        var cn = app.Send("scan L2");
        Assert.Contains("hint \"Scan a destination label\"", cn);
        Assert.Contains("cnField TextView \"C5\"", cn);
        Assert.Contains("receiverName TextView \"Rae\"", cn);
        Assert.Contains("freightProductGroupName TextView \"Chilled\"", cn);
        Assert.Contains("tempButton Button", cn);
        var load = app.Send("scan M1");
        Assert.Contains("loadLabel TextView \"Manifest:\"", load);
        Assert.Contains("loadField TextView \"M1\"", load);
        Assert.Contains("fleetField TextView \"T1\"", load);
        Assert.Contains("responseText TextView \"Loaded onto M1\"", load);
        Assert.Contains("hint \"Scan a freight label\"", load);
        Assert.True(app.Sent("PUT", F + "QueryItemLabel?barcode=L2"));
        // The destination is sent in the JSON body. packageId is null because L2's answer, unlike
        // L1's, carries none, and the approval flag is false on a first send.
        Assert.Contains("\"consId\":5,\"packageId\":null,\"number\":\"C5\",\"item\":1,\"destBarcode\":\"M1\",\"TranshipApprovalGranted\":false", Body(app, Dest));
        // Going back from the destination prompt, after a second label, returns the screen to the
        // label prompt.
        app.Send("scan L2");
        Assert.Contains("hint \"Scan a freight label\"", app.Send("back"));
    }

    [Fact]
    public async Task HomeScanOfALabelOpensConsignmentScanAndChecksDepotArrival()
    {
        await using var app = await FreightAsync();
        var s = app.Send("scan L1");
        Assert.StartsWith("LabelScanActivity", s);
        Assert.Contains("cnField TextView \"C5\"", s);
        // The query values come from the scan: consignmentId 5 and itemNumber 1 from Cn, packageId
        // 9 from the L1 payload. With no answer, the request is only recorded.
        Assert.True(app.Sent("PUT", F + "CheckDepotArrived?consignmentId=5&itemNumber=1&packageId=9"));
        Assert.Null(Database.Instance.ConnoteQueryResponse);
    }

    /// <summary>
    /// From Home the LPN comes through QueryScan, and on Consignment Scan through QueryItemLabel.
    /// Both answers set linkToCons, and they differ only in the message shown.
    /// </summary>
    [Theory]
    [InlineData(true, "LPN Scanned but not linked to a consignment. Please scan or enter the consignment number")]
    [InlineData(false, "Scanned LP is not linked to a consignment")]
    public async Task UnlinkedLpnAsksForTheConsignmentNumberAndLinksIt(bool fromHome, string message)
    {
        await using var app = await FreightAsync();
        if (!fromHome) Open(app, "Consignment Scan");
        var ask = app.Send("scan LP7");
        Assert.Contains($"responseText TextView \"{message}\"", ask);
        Assert.Contains("hint \"Enter a consignment no.\"", ask);
        var cn = app.Send("scan C5");
        Assert.Contains("cnField TextView \"C5\"", cn);
        Assert.Contains("hint \"Scan a destination label\"", cn);
        // The entered consignment number and the plate go together in one QueryLinkCons request.
        Assert.True(app.Sent("PUT", F + "QueryLinkCons?cons=C5&lpn=LP7"));
    }

    [Fact]
    public async Task WrongDestinationAsksForTranshipApproval()
    {
        await using var app = await LabelScannedAsync();
        var warn = app.Send("scan M2");
        // M2's first answer asks for approval and names the manifest's destination, which the
        // dialog shows.
        Assert.Contains("dialog: \"Destination Warning\" \"Consignment destination does not match Manifest destination.", warn);
        Assert.Contains("MF: M2 destination = Darwin", warn);
        Assert.Contains("CONSIGNMENT NOT LOADED\\nScan a new destination to load item 1.", app.Send("dialog No"));
        app.Send("scan M2");
        var load = app.Send("dialog Yes");
        Assert.Contains("responseText TextView \"Loaded onto M2\"", load);
        Assert.Contains("\"TranshipApprovalGranted\":true", Body(app, Dest));
        // Three sends in all: the first M2 scan (refused with No), the rescan, and the resend
        // after Yes with approval granted.
        Assert.Equal(3, Count(app, Dest));
    }

    [Theory]
    [InlineData("MM", "ManifestListActivity")]
    [InlineData("TT", "TrailerLoadListActivity")]
    public async Task SeveralMatchingLoadsOpenTheirListForAChoice(string destination, string list)
    {
        await using var app = await LabelScannedAsync();
        Assert.StartsWith(list, app.Send("scan " + destination));
        // The list screen is told through this intent extra that it was opened from Consignment
        // Scan.
        Assert.True(app.Host.Run(() => app.Host.CurrentActivity.Intent.GetBooleanExtra("_fromConsignmentScan", false)));
    }

    /// <summary>
    /// Only the login settings change between rows. Plates are offered only with management on and
    /// at least one prefix. Detail-line linking opens a different screen and removes the action
    /// from Consignment Scan's menu.
    /// </summary>
    [Theory]
    [InlineData(Lp, "ApplyLicensePlatesActivity", true)]
    [InlineData("""{"IsLicensePlateManagementOn":true,"LPNPrefixList":["LP"],"LinkBarcodedPackagesToDetailLines":true}""", "ApplyLicensePlatesToDetailLinesActivity", false)]
    [InlineData("""{"IsLicensePlateManagementOn":true,"LPNPrefixList":[]}""", null, false)]
    [InlineData("""{"LPNPrefixList":["LP"]}""", null, false)]
    public async Task ApplyLicensePlatesIsOfferedByTheLoginSettings(string login, string opens, bool labelScanMenu)
    {
        await using var app = await FreightAsync(login);
        var screen = Open(app, "Apply License Plates");
        if (opens == null) Assert.Null(screen); else Assert.StartsWith(opens, screen);
        app.Send("back");
        var labelScan = Open(app, "Consignment Scan");
        Assert.Equal(labelScanMenu, labelScan.Contains("action_applylp"));
        if (labelScanMenu) Assert.StartsWith("ApplyLicensePlatesActivity", app.Send("menu action_applylp"));
    }

    [Fact]
    public async Task TempButtonKeepsReadingsUntilTheLoadFlushesThem()
    {
        await using var app = await LabelScannedAsync();
        Assert.StartsWith("RecordTemperatureActivity", app.Send("click tempButton"));
        var intent = app.Host.Run(() => app.Host.CurrentActivity.Intent);
        // The extras carry consignment 5 and package 9 from the scanned label, and TakenAt 23.
        Assert.Equal((5, 23, 9), (intent.GetIntExtra("ConsignmentID", 0), intent.GetIntExtra("TakenAt", 0), intent.GetIntExtra("BarcodedPackageID", 0)));
        app.Send("type fromTempEditText -");
        app.Send("type toTempEditText 5");
        // "-" cannot be read as a temperature, so Add shows an error dialog and adds nothing.
        Assert.Contains("dialog: \"Error\"", app.Send("click addTemp"));
        app.Send("dialog ok");
        app.Send("type fromTempEditText 2");
        Assert.Contains("[0] android:text1=\"\\nFrom: 2°C         To: 5°C\"", app.Send("click addTemp"));
        Assert.StartsWith("LabelScanActivity", app.Send("click temperatureDoneButton"));
        Assert.Contains("From: 2°C", app.Send("click tempButton"));
        app.Send("click temperatureDoneButton");
        // Done keeps the reading in Database.StoredTemperatures and saves nothing yet; reopening
        // the screen shows it again.
        Assert.Single(Database.Instance.StoredTemperatures);
        Assert.False(app.Sent("PUT", F + "SaveBarcodedPackageProductReadings"));
        app.Send("scan M1");
        // The load saves the reading with takenAt=2 in the query, while the body keeps TakenAt 23
        // as recorded. Afterwards the store is emptied.
        Assert.Contains("\"ConsignmentID\":5,\"ConsignmentDetailID\":0,\"BarcodedPackageID\":9,\"FromTempValue\":2.0,\"ToTempValue\":5.0,\"TakenAt\":23",
            Body(app, F + "SaveBarcodedPackageProductReadings?barcodedPackageID=9&takenAt=2"));
        Assert.Empty(Database.Instance.StoredTemperatures);
    }

    /// <summary>
    /// Each row gives the takenAt value the destination must send: manifests by load type 0, 1 and
    /// 2 give 2, 24 and 5, a dock 23, and trailer type 0 gives 2, also when the load list is empty.
    /// Trailer type 1 sends nothing, and leaving the screen with back sends -1.
    /// </summary>
    [Theory]
    [InlineData("scan M1", 2)]
    [InlineData("scan MA", 24)]
    [InlineData("scan MR", 5)]
    [InlineData("scan D1", 23)]
    [InlineData("scan TD", 2)]
    [InlineData("scan TE", 2)]
    [InlineData("scan TA", null)]
    [InlineData("back", -1)]
    public async Task WhereTheLabelGoesSetsWhenItsReadingsWereTaken(string command, int? takenAt)
    {
        await using var app = await LabelScannedAsync();
        // Puts a reading straight into the store on the app's thread, so only the destination
        // decides when it is saved.
        app.Host.Run(() => Database.Instance.StoredTemperatures.Add(new DTOProductReading { ConsignmentID = 5, BarcodedPackageID = 9, FromTempValue = 2, ToTempValue = 5 }));
        app.Send(command);
        var saved = app.Requests.Where(r => r.Path.StartsWith(F + "SaveBarcodedPackageProductReadings")).Select(r => r.Path).ToList();
        // A null takenAt expects no save request at all; otherwise exactly one save is expected.
        Assert.Equal(takenAt == null ? [] : new[] { $"{F}SaveBarcodedPackageProductReadings?barcodedPackageID=9&takenAt={takenAt}" }, saved);
    }

    /// <summary>
    /// The stored API version decides both the endpoint and the body form: an object with
    /// ProductReadings for 21.20.3 and a bare array for 21.20.
    /// </summary>
    [Theory]
    [InlineData("21.20.3", "SaveBarcodedPackageProductReadings", "{\"ProductReadings\":[{")]
    [InlineData("21.20", "SaveProductReadings", "[{")]
    public async Task ReadingsAreSavedInTheFormOfTheServersApiVersion(string apiVersion, string endpoint, string bodyStart)
    {
        await using var app = await FreightAsync();
        app.Host.Run(() => Database.Instance.StoreApiVersion(apiVersion));
        // SaveOnDone makes Done save at once and close the screen, rather than keeping the reading
        // for a later load.
        app.Start<RecordTemperatureActivity>(i => i.PutExtra("ConsignmentID", 5).PutExtra("SaveOnDone", true).PutExtra("TakenAt", 2).PutExtra("BarcodedPackageID", 9));
        app.Send("type fromTempEditText 2");
        app.Send("type toTempEditText 5");
        Assert.StartsWith("HomeActivity", app.Send("click temperatureDoneButton"));
        Assert.StartsWith(bodyStart, Body(app, $"{F}{endpoint}?barcodedPackageID=9&takenAt=2"));
        // Only one of the two save endpoints is called.
        Assert.Equal(1, Count(app, F + "Save"));
    }

    [Fact]
    public async Task DoneWithAnUnreadableReadingKeepsTheScreen()
    {
        await using var app = await FreightAsync();
        app.Start<RecordTemperatureActivity>(i => i.PutExtra("ConsignmentID", 5).PutExtra("SaveOnDone", true).PutExtra("TakenAt", 2).PutExtra("BarcodedPackageID", 9));
        app.Send("type fromTempEditText 2");
        app.Send("type toTempEditText .");
        // "." cannot be read, so Done keeps the screen open and nothing is sent.
        Assert.StartsWith("RecordTemperatureActivity", app.Send("click temperatureDoneButton"));
        Assert.Equal(0, Count(app, F + "Save"));
    }

    [Fact]
    public async Task DockTakeSendsTheLabelWithTheDock()
    {
        // The Lp login lets the screen tell LP8 from a freight label, as its changed caption
        // shows.
        await using var app = await FreightAsync(Lp);
        Open(app, "Dock Take");
        var label = app.Send("scan L1");
        Assert.Contains("freight_label_label TextView \"Freight Label: \"", label);
        Assert.Contains("hint \"Scan Dock Location\"", label);
        var done = app.Send("scan D1");
        Assert.Contains("cn_field TextView \"C5\"", done);
        Assert.Contains("item_field TextView \"1\"", done);
        Assert.Contains("response_text TextView \"Put in Dock 1\"", done);
        Assert.Contains("hint \"Scan Freight Label\"", done);
        Assert.True(app.Sent("PUT", F + "DockTake?fBarcode=L1&dBarcode=D1"));
        Assert.Contains("freight_label_label TextView \"LPN: \"", app.Send("scan LP8"));
        // D9's answer carries only errMsg, which is shown, and the screen goes back to asking for
        // a label.
        var refused = app.Send("scan D9");
        Assert.Contains("response_text TextView \"Unknown dock\"", refused);
        Assert.Contains("hint \"Scan Freight Label\"", refused);
    }

    [Fact]
    public async Task ConnoteSearchListsTheDockLocations()
    {
        await using var app = await FreightAsync();
        Open(app, "Connote Search");
        // Entering empty text only shows a toast and sends no search.
        Assert.Contains("toast: No data has been entered", app.Send("enter barcodeEntry"));
        app.Send("type barcodeEntry C5");
        var s = app.Send("enter barcodeEntry");
        Assert.Contains("connoteName TextView \"C5\"", s);
        // Each dock location becomes one row, with its items joined by ", ".
        Assert.Contains("[0] android:text1=\"D1\" android:text2=\"Items: 1, 2\"", s);
        Assert.Equal(1, Count(app, F + "ConnoteSearch?connote=C5"));
    }

    [Fact]
    public async Task ApplyLicensePlatesLinksPlatesUpToTheFreightQuantity()
    {
        await using var app = await FreightAsync(Lp);
        Open(app, "Apply License Plates");
        // A plate scanned before any consignment is refused on the screen.
        Assert.Contains("Scanned barcode is a license plate. Please scan (or enter) a consignment number first", app.Send("scan LP8"));
        var cn = app.Send("scan C5");
        // Before linking, the LPN count comes from Cn's packageCount of 1; the limit is totalQty
        // 3.
        Assert.Contains("lpnQtyField TextView \"1\"", cn);
        Assert.Contains("totalQtyField TextView \"3\"", cn);
        Assert.Contains("hint \"Scan Licence Plate\"", cn);
        var linked = app.Send("scan LP8");
        Assert.Contains("responseText TextView \"LP linked\"", linked);
        // The count is taken from the LinkLicence answer's packageCount, here 3, which reaches the
        // limit of 3.
        Assert.Contains("lpnQtyField TextView \"3\"", linked);
        Assert.Contains("\"consId\":5,\"number\":\"C5\",\"licence\":\"LP8\"", Body(app, F + "LinkLicence"));
        // With the count at the limit, LP9 is refused without a request, so LinkLicence stays at
        // one call.
        Assert.Contains("responseText TextView \"LP limit cannot exceed the total freight quantity\"", app.Send("scan LP9"));
        Assert.Equal(1, Count(app, F + "LinkLicence"));
        Assert.Contains("hint \"Scan Consignment Number\"", app.Send("click nextConsignmentButton"));
        Assert.DoesNotContain("not read", app.Send("scan C5"));
        // Next consignment clears the screen, so scanning C5 again queries it a second time.
        Assert.Equal(2, Count(app, F + "QueryConNo?number=C5"));
        app.Send("click nextConsignmentButton");
        // C6 has packageCount 1000 and totalQty 1000, so it starts at the limit. The expected text
        // uses the current culture's group separator, as the screen does.
        Assert.Contains($"lpnQtyField TextView \"{1000:n0}\"", app.Send("scan C6"));
        Assert.Contains("responseText TextView \"LP limit cannot exceed the total freight quantity\"", app.Send("scan LP9"));
        Assert.Equal(1, Count(app, F + "LinkLicence"));
    }

    [Fact]
    public async Task DetailLinePlatesAreAddedReadAndDeleted()
    {
        await using var app = await FreightAsync("""{"IsLicensePlateManagementOn":true,"LPNPrefixList":["LP"],"LinkBarcodedPackagesToDetailLines":true}""");
        Open(app, "Apply License Plates");
        // C9 has no answer, so the empty 200 reply yields no detail lines and an error dialog.
        Assert.Contains("\"Sorry, no detail lines were found\"", app.Send("scan C9"));
        app.Send("dialog ok");
        Assert.Contains("[0] ReceiverValue=\"Rae\" ProductHeaderValue=\"PALLET\"", app.Send("scan C5"));
        var plates = app.Send("item detailline_list 0");
        Assert.StartsWith("LicensePlatesToDetailLineActivity", plates);
        Assert.Contains("[0] LPPalletValue=\"P1\" LPLabelValue=\"LP 1 of 2: \" LPValue=\"LP1\"", plates);
        // LP1 is refused as a duplicate already in the list, and X1 because it lacks the LP
        // prefix, with neither sent to the server. LP9 is refused because ValidateLPN answers
        // true.
        foreach (var (lp, error) in new[] { ("LP1", "is already in the list"), ("X1", "is not recognised as a valid barcode"), ("LP9", "is already used and linked to another consignment") })
        {
            Assert.Contains(error, app.Send("scan " + lp));
            app.Send("dialog OK");
        }
        app.Send("scan LP2");
        // Only LP9 and LP2 reached ValidateLPN, which shows the first two refusals are made on the
        // device.
        Assert.Equal(new[] { "api/Freightscan/ValidateLPN?LPNNo=LP9", "api/Freightscan/ValidateLPN?LPNNo=LP2" }, app.Requests.Where(r => r.Path.StartsWith("api/Freightscan")).Select(r => r.Path));
        // LP2 passes with false and is saved through Save with an empty pallet number.
        Assert.True(app.Sent("PUT", Save + "?consignmentID=5&consignmentNo=C5&consignmentDetailID=51&barcode=LP2&palletNumber=&addedFromSplitID="));
        // The plate list is fetched once on opening and once after the save.
        Assert.Equal(2, Count(app, "api/DataLists/LicensePlates?consignmentDetailID=51"));

        var plate = app.Send("item list 0");
        Assert.Contains("lppr_heading TextView \"LP1\"", plate);
        Assert.Contains("barcodeEntry EditText \"P1\"", plate);
        Assert.Contains("[0] ProductReadingFromValue=\"1°C\" ProductReadingToValue=\"4°C\"", plate);
        app.Send("type lppr_from_temp 1");
        app.Send("type lppr_to_temp 3");
        app.Send("click lppr_add");
        Assert.Contains("\"ConsignmentID\":5,\"ConsignmentDetailID\":51,\"BarcodedPackageID\":91,\"FromTempValue\":1.0,\"ToTempValue\":3.0,\"TakenAt\":23",
            Body(app, Save + "?consignmentID=5&consignmentNo=C5&consignmentDetailID=51&barcode=LP1&palletNumber=P1"));
        // Tapping reading 71 and saying Yes deletes it by its id.
        app.Send("item product_reading_listview 0");
        app.Send("dialog Yes");
        Assert.True(app.Sent("DELETE", "api/FleetAllocatedJobs/DeleteProductReading?productReadingID=71"));
        app.Send("click lppr_del");
        Assert.StartsWith("LicensePlatesToDetailLineActivity", app.Send("dialog Yes"));
        Assert.True(app.Sent("PUT", "api/FleetAllocatedJobs/DeleteLicensePlate?barcode=LP1"));
        // Deleting the plate returns to the list, which is fetched a third time.
        Assert.Equal(3, Count(app, "api/DataLists/LicensePlates?consignmentDetailID=51"));
    }
}
