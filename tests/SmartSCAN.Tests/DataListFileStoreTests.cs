/*
 * Checks that completed stock-take locations are kept per job in CompletedStockTakeLocations.json
 * and survive a restart. Each job keeps each location once, in the order first added, and on
 * reload drops jobs whose lastModified is more than seven days old.
 */
namespace SmartSCAN.Tests;

public class DataListFileStoreTests
{
    static JobCompletedLocations Job(int id) => Database.Instance.StockTakeJobCompletedLocations(id);

    [Fact]
    public async Task KeepsEachJobsLocationsOnceAndReloadsThem()
    {
        await using var app = await AppHarness.StartAsync();
        app.Host.Run(() =>
        {
            // The repeated (5, "L01") is stored once, so job 5 reads back as "L01,L02". Job 7 was
            // never added and comes back null.
            foreach (var (job, loc) in new[] { (5, "L01"), (5, "L02"), (5, "L01"), (6, "M01") })
                DataListFileStore.Instance.AddCompletedStocktakeLocation(job, loc);
        });
        app.Restart();
        Assert.Equal("L01,L02", Job(5).barcodes);
        Assert.Equal("M01", Job(6).barcodes);
        Assert.Null(Job(7));
    }

    [Fact]
    public async Task ReloadPurgesJobsUnchangedForSevenDays()
    {
        await using var app = await AppHarness.StartAsync();
        var file = Path.Combine(Directory.GetDirectories(app.DataFolder, "StoredData", SearchOption.AllDirectories).Single(), "CompletedStockTakeLocations.json");
        // The file is written straight into the store before a restart. At 7.1 days old job 5 is
        // purged, and at 6.9 days job 6 is kept, so the cut falls between.
        File.WriteAllText(file, $$"""
            {"completedLocations":[{"jobId":5,"lastModified":"{{DateTime.Now.AddDays(-7.1):o}}","barcodes":"L01"},
             {"jobId":6,"lastModified":"{{DateTime.Now.AddDays(-6.9):o}}","barcodes":"M01"}]}
            """);
        app.Restart();
        Assert.Null(Job(5));
        Assert.Equal("M01", Job(6).barcodes);
    }
}
