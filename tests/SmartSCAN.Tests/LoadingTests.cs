/*
 * Drives the freight loading screens through AppHarness: departing manifests, container (trailer)
 * loads and runsheets, which main-menu rows 2, 3 and 4 open. FreightAsync logs in with a freight
 * licence and opens the main menu, adding the three list answers after the test's own. LoadTwo
 * runs the shared try of a load: it reads the missing list, scans B1 (accepted) and B2 (refused),
 * then swaps the missing-list answer for the post-load one and reads the list again. AssertTry
 * checks that try, and Bodies collects the scan requests so their loading codes can be compared.
 * Further tests cover refusals, tranship approval, list errors, older API endpoints, runsheet
 * removal and the manifest filter.
 */
using Android.Content;

namespace SmartSCAN.Tests;

/// <summary>Loading manifests, trailer/container loads and runsheets (freight licence).</summary>
public class LoadingTests
{
    /// <summary>
    /// Fr is the freight prefix and Lh the linehaul prefix built on it.
    /// </summary>
    const string Fr = "api/SmartSCAN/Freight/", Lh = Fr + "Linehaul/";
    /// <summary>
    /// Loaded carries SuccessMsg for consignment C1. Wrong carries errMsg for C2, and the screen
    /// shows that text as the response.
    /// </summary>
    const string Loaded = """{"cn":{"number":"C1","itemNumber":1},"SuccessMsg":"Loaded"}""";
    const string Wrong = """{"cn":{"number":"C2","itemNumber":2},"errMsg":"Wrong load"}""";
    /// <summary>The missing list before the load (plain items), and once the back end has B1 loaded (item details).</summary>
    const string BothMissing = """[{"ConNo":"C1","TotalItems":1,"MissingItems":["B1"]},{"ConNo":"C2","TotalItems":3,"MissingItems":["B2"]}]""";
    const string B2Missing = """[{"ConNo":"C2","SenderName":"Sam","TotalItems":3,"ScannedItemCount":1,"MissingItemDetails":[{"Barcode":"B2","ProductName":"Chair","PalletNumber":"P4"}]}]""";
    /// <summary>
    /// There is one missing-items path for each job kind. The type names Departing, TrailerLoad or
    /// Runsheet, next to that job's id and number.
    /// </summary>
    const string Missing7 = Fr + "QueryMissingItems?loadID=7&loadNo=M7&type=Departing", Missing8 = Fr + "QueryMissingItems?loadID=8&loadNo=L8&type=TrailerLoad",
        Missing9 = Fr + "QueryMissingItems?loadID=9&loadNo=R9&type=Runsheet";
    /// <summary>
    /// Each list holds one job: manifest 7, load 8 and runsheet 9. The runsheet answer wraps its
    /// list in DTOManifestList.
    /// </summary>
    static readonly A[] Lists =
    [
        new("PUT", Lh + "Manifests", """[{"id":7,"number":"M7","fleetCode":"T1","to":"Perth","type":0}]"""),
        new("PUT", Lh + "TrailerLoads", """[{"id":8,"number":"L8","to":"Perth","Trailer1":"TR1","Trailer1SetPoint":"-18","LoadType":1}]"""),
        new("PUT", Fr + "Local/Runsheets2", """{"DTOManifestList":[{"id":9,"number":"R9","fleetCode":"V9","fleetId":4,"type":2}]}"""),
    ];

    /// <summary>Logged in, in the state a freight-licensed login leaves (Home built licensed), on the main menu.</summary>
    static async Task<AppHarness> FreightAsync(params A[] answers)
    {
        // The test's answers come before Lists. ListQueryErrorIsShown relies on its 500 answers
        // for the same paths winning over these.
        var app = await AppHarness.LoggedInAsync([.. answers, .. Lists]);
        await app.LicenseAsync(freight: true);
        app.Send("menu action_main_menu");
        return app;
    }

    /// <summary>Each job's try from its open load: the missing list, B1 loaded, B2 refused, and the missing list once B1 is on.</summary>
    static (string Before, string B1, string B2, string After) LoadTwo(AppHarness app, string missingPath, string b2Choice = null)
    {
        // The missing tab is read before the scans, so it shows BothMissing. A b2Choice is clicked
        // before B2 so that scan goes with another loading code.
        var before = app.Send("tab missing_items");
        app.Send("tab scanning");
        var b1 = app.Send("scan B1");
        if (b2Choice != null) app.Send("click " + b2Choice);
        var b2 = app.Send("scan B2");
        // From here on the back end reports B1 as loaded, so the last tab read shows only C2's
        // details.
        app.Server.Answer("PUT", missingPath, B2Missing);
        return (before, b1, b2, app.Send("tab missing_items"));
    }

    static void AssertTry((string Before, string B1, string B2, string After) t, string b1Text, string b2Text)
    {
        Assert.Contains("txtListChild_MissingItems=\"B1\"", t.Before);
        Assert.Contains("MatchedMissingCount=\"(2 of 3)\"", t.Before);
        Assert.Contains(b1Text, t.B1);
        Assert.Contains("\"C2\"", t.B2);
        Assert.Contains(b2Text, t.B2);
        Assert.DoesNotContain("\"B1\"", t.After);
        Assert.Contains("MatchedMissingCount=\"(1 of 3)\" txtListParent_MissingItems_SenderAddress=\"Sam\"", t.After);
        Assert.Contains("txtListChild_MissingItems=\"B2\" txtListChild_MissingItems_ProductName=\"Chair\" txtListChild_MissingItems_PalletNumber=\"P4\"", t.After);
    }

    /// <summary>
    /// Only PUT requests whose path equals the given endpoint are kept, in the order sent, so [0]
    /// is the B1 scan and [1] the B2 scan.
    /// </summary>
    static string[] Bodies(AppHarness app, string path) => app.Requests.Where(r => r.Method == "PUT" && r.Path == path).Select(r => r.Body).ToArray();

    [Fact]
    public async Task LoadManifest()
    {
        await using var app = await FreightAsync(
            new A("PUT", Lh + "DepartingManifest2?cnBarcode=B1", Loaded), new A("PUT", Lh + "DepartingManifest2?cnBarcode=B2", Wrong),
            new A("PUT", Missing7, BothMissing));
        Assert.Contains("txtManifestNumber=\"M7\" DepartArriveLabel=\"Travelling TO: \" DepartArriveValue=\"Perth\"", app.Send("item main_menu_lv 2"));
        Assert.Contains("manifestDescription TextView \"Manifest - M7\"", app.Send("item searchList 0"));
        // Choosing hand unload between the scans changes the loading code from 4 on B1 to 5 on B2,
        // as the bodies below show.
        var t = LoadTwo(app, Missing7, "radioHandUnload");
        AssertTry(t, "responseText TextView \"Loaded\"", "responseText TextView \"Wrong load\"");
        var scans = Bodies(app, Lh + "DepartingManifest2");
        Assert.Contains("\"manifestId\":7,\"manifestNo\":\"M7\",\"loading\":4,\"cnBarcode\":\"B1\"", scans[0]);
        Assert.Contains("\"loading\":5,\"cnBarcode\":\"B2\"", scans[1]);
        Assert.True(app.Sent("PUT", Lh + "Manifests?departing=True"));
    }

    [Fact]
    public async Task LoadTrailer()
    {
        await using var app = await FreightAsync(
            new A("PUT", Lh + "DepartingTrailerLoad?cnBarcode=B1", Loaded), new A("PUT", Lh + "DepartingTrailerLoad?cnBarcode=B2", Wrong),
            new A("PUT", Missing8, BothMissing));
        Assert.Contains("txtTrailerLoadLabel=\"Container Load: \" txtTrailerLoadNumber=\"L8\"", app.Send("item main_menu_lv 3"));
        // The typed text NOPE filters L8 out of the list. Clearing the scan data brings it back.
        app.Send("type barcodeEntry NOPE");
        Assert.DoesNotContain("L8", app.Send("enter barcodeEntry"));
        Assert.Contains("txtTrailerLoadNumber=\"L8\"", app.Send("click clear_scan_data_btn"));
        var load = app.Send("item searchlist 0");
        Assert.Contains("titleTextview TextView \"Container Load - L8\"", load);
        // The trailer's set point "-18" shows as " (-18°C)".
        Assert.Contains("trailerLoadTrailerSetPoint1 TextView \" (-18°C)\"", load);
        // The uncovered choice moves the loading code from 2 to 3.
        var t = LoadTwo(app, Missing8, "uncoveredRadioButton");
        AssertTry(t, "scanResponseText TextView \"Loaded\"", "scanResponseText TextView \"Wrong load\"");
        var scans = Bodies(app, Lh + "DepartingTrailerLoad");
        Assert.Contains("\"loadID\":8,\"loadNo\":\"L8\",\"loading\":2,\"cnBarcode\":\"B1\"", scans[0]);
        Assert.Contains("\"loading\":3,\"cnBarcode\":\"B2\"", scans[1]);
    }

    [Fact]
    public async Task LoadRunsheet()
    {
        await using var app = await FreightAsync(
            new A("PUT", Fr + "Local/RunsheetScan?freightLP=B1", """{"consignment":{"number":"C1","itemNumber":1},"runsheetId":9,"runsheetNo":"R9","SuccessMsg":"Loaded"}"""),
            new A("PUT", Fr + "Local/RunsheetScan?freightLP=B2", """{"consignment":{"number":"C2","itemNumber":2},"errMsg":"Wrong load"}"""),
            new A("PUT", Missing9, BothMissing));
        Assert.Contains("txtManifestLabel=\"Runsheet: \" txtManifestNumber=\"R9\" txtFleetCode=\"V9\"", app.Send("item main_menu_lv 4"));
        Assert.Contains("runsheetNumber TextView \"R9\"", app.Send("item searchList 0"));
        // Enter with an empty entry sends nothing and only shows a toast.
        Assert.Contains("toast: No data has been entered", app.Send("enter barcodeEntry"));
        var t = LoadTwo(app, Missing9);
        AssertTry(t, "response_keyword_textview TextView \"Loaded\"", "response_keyword_textview TextView \"Wrong load\"");
        var scans = Bodies(app, Fr + "Local/RunsheetScan");
        // The runsheet try has no choice between the scans. Both scans are sent, and the first has
        // action 0.
        Assert.Equal(2, scans.Length);
        Assert.Contains("\"fleetId\":4,\"fleetCode\":\"V9\",\"runsheetId\":9,\"runsheetNo\":\"R9\",\"freightLP\":\"B1\",\"action\":0", scans[0]);
    }

    [Fact]
    public async Task ManifestScanRefusals()
    {
        (string Barcode, string Answer, int Status, string Shown)[] cases =
        [
            ("B9", "{}", 200, "Consignment cannot be found"),
            ("LP1", """{"linkToCons":true}""", 200, "LPN Scanned but not linked to a consignment. Please scan or enter the consignment number"),
            ("B8", null, 500, "Internal Server Error"),
        ];
        // Each case answers its own barcode. An empty object reads as not found, linkToCons asks
        // for the consignment, and a 500 shows the status text. None of them shows the consignment
        // panel.
        await using var app = await FreightAsync([.. cases.Select(c => new A("PUT", Lh + "DepartingManifest2?cnBarcode=" + c.Barcode, c.Answer, c.Status))]);
        app.Send("item main_menu_lv 2");
        app.Send("item searchList 0");
        foreach (var c in cases)
        {
            var s = app.Send("scan " + c.Barcode);
            Assert.Contains($"responseText TextView \"{c.Shown}\"", s);
            Assert.DoesNotContain("cnLayout", s);
        }
    }

    [Fact]
    public async Task TranshipNeedsApproval()
    {
        // The first answer asks for approval. The path with TranshipApprovalGranted=true answers
        // the scan that is sent again after the user agrees.
        await using var app = await FreightAsync(
            new A("PUT", Lh + "DepartingManifest2?cnBarcode=B3", """{"cn":{"number":"C3","to":"Darwin"},"RequiresTranshipApproval":true}"""),
            new A("PUT", Lh + "DepartingManifest2?cnBarcode=B3&TranshipApprovalGranted=true", Loaded));
        app.Send("item main_menu_lv 2");
        app.Send("item searchList 0");
        var warn = app.Send("scan B3");
        Assert.Contains("dialog: \"Destination Warning\" \"Consignment destination does not match Manifest destination.", warn);
        Assert.Contains("CN: C3 destination = Darwin", warn);
        // No clears the entry and sends nothing more. The second B3 scan asks again, and Yes sends
        // it with approval.
        var no = app.Send("dialog No");
        Assert.Contains("barcodeEntry EditText \"\"", no);
        Assert.DoesNotContain("responseText", no);
        app.Send("scan B3");
        Assert.Contains("responseText TextView \"Loaded\"", app.Send("dialog Yes"));
        var scans = Bodies(app, Lh + "DepartingManifest2");
        // Three scan requests go out, and only the one after Yes carries the approval flag.
        Assert.Equal([false, false, true], scans.Select(b => b.Contains("\"TranshipApprovalGranted\":true")));
    }

    [Fact]
    public async Task ListQueryErrorIsShown()
    {
        // Every list query answers 500. Each row shows the Query Error dialog and no list rows,
        // and the menu is reopened before the next row.
        await using var app = await FreightAsync(new A("PUT", Lh + "Manifests", null, 500), new A("PUT", Lh + "TrailerLoads", null, 500),
            new A("PUT", Fr + "Local/Runsheets2", null, 500));
        foreach (var row in new[] { 2, 3, 4 })
        {
            var s = app.Send("item main_menu_lv " + row);
            Assert.Contains("dialog: \"Query Error\" \"Response Code:InternalServerError", s);
            Assert.DoesNotContain("[0]", s);
            app.Send("dialog ok");
            app.Send("back");
            app.Send("menu action_main_menu");
        }
        // Each list is queried exactly once, with no retry after the error.
        Assert.Equal(3, app.Requests.Count(r => r.Path.StartsWith(Lh + "Manifests") || r.Path.StartsWith(Lh + "TrailerLoads") || r.Path.StartsWith(Fr + "Local/Runsheets2")));
    }

    [Fact]
    public async Task OlderApiUsesFirstEndpoints()
    {
        var login = AppHarness.Base[1];
        // The login body's APIVersion changes from 23.23.1 to 20.15. This sends the app to
        // Runsheets and DepartingManifest instead of their "2" forms.
        await using var app = await FreightAsync(login with { Body = ((string)login.Body).Replace("23.23.1", "20.15") },
            new A("PUT", Fr + "Local/Runsheets", """[{"id":9,"number":"R9","type":2}]"""), new A("PUT", Lh + "DepartingManifest?cnBarcode=B1", Loaded));
        Assert.Contains("txtManifestNumber=\"R9\"", app.Send("item main_menu_lv 4"));
        app.Send("back");
        app.Send("menu action_main_menu");
        app.Send("item main_menu_lv 2");
        app.Send("item searchList 0");
        Assert.Contains("responseText TextView \"Loaded\"", app.Send("scan B1"));
        Assert.False(app.Sent("PUT", Fr + "Local/Runsheets2") || app.Sent("PUT", Lh + "DepartingManifest2"));
    }

    [Fact]
    public async Task RunsheetRemoveFollowsTheRunsheetTheServerNames()
    {
        // action=1 is the remove choice. The answer names runsheet R10 and IsLpn, so the screen
        // switches to R10 and labels the item "LP:".
        await using var app = await FreightAsync(new A("PUT", Fr + "Local/RunsheetScan?freightLP=B1&action=1",
            """{"consignment":{"number":"C1","itemNumber":1},"IsLpn":true,"runsheetId":10,"runsheetNo":"R10","SuccessMsg":"Removed"}"""));
        app.Send("item main_menu_lv 4");
        app.Send("item searchList 0");
        app.Send("click removeRadio");
        var s = app.Send("scan B1");
        Assert.Contains("runsheetNumber TextView \"R10\"", s);
        Assert.Contains("tv_itemLabel TextView \"LP:\"", s);
        Assert.Contains("tv_item TextView \"B1\"", s);
        Assert.Contains("response_keyword_textview TextView \"Removed\"", s);
    }

    [Theory]
    [InlineData("m7", "M7")]
    [InlineData("tr2", "M7")]
    [InlineData("per", "M7")]
    [InlineData("x", "M17")]
    [InlineData("erth", "")]
    [InlineData(" ", "M7,M17")]
    public void ManifestListFilter(string text, string shown)
    {
        // Matching ignores case and checks number, trailers, fleet code and places. "erth" matches
        // nothing, so Perth is matched from its start, and a blank text shows both manifests.
        var adapter = new ManifestListAdapter(null, [new() { number = "M7", fleetCode = "T1", to = "Perth", trailers = "TR1,TR2" }, new() { number = "M17", fleetCode = "X9", from = "Darwin" }]);
        adapter.FilterListByText(text);
        Assert.Equal(shown, string.Join(",", Enumerable.Range(0, adapter.Count).Select(i => adapter[i].number)));
    }
}
