/*
 * Checks DebugLogWriter's files. Each write method appends a timestamped line to
 * "{kind}_{ddMMyyyy}.txt" in DefaultFolderPath, and an exception log adds the location and then
 * the exception text. On start, logs last read before today are packed into one zip and deleted,
 * today's logs stay, and .apk files in the folder are removed.
 */
using System.IO.Compression;

namespace SmartSCAN.Tests;

public class DebugLogWriterTests
{
    [Fact]
    public async Task EachKindOfLogGoesToItsOwnFileOfTheDay()
    {
        await using var app = await AppHarness.StartAsync();
        var w = DebugLogWriter.Instance;
        w.WriteNetworkLog("net");
        w.WritePickDocketLog("pick");
        w.WriteFreightScanLog("freight");
        w.WriteEnableScannerLog("scanner");
        w.WriteExceptionLog("where", new InvalidOperationException("boom"));
        var day = DateTime.Now.ToString("ddMMyyyy");
        string Read(string kind) => File.ReadAllText(Path.Combine(w.DefaultFolderPath, $"{kind}_{day}.txt"));
        foreach (var (kind, text) in new[] { ("Network", "net"), ("Picks", "pick"), ("Freight", "freight"), ("EnableScanner", "scanner") })
            Assert.Matches($@"(?m)^\d\d/\d\d/\d\d \d\d:\d\d:\d\d\.\d{{3}} - {text}\r?$", Read(kind));
        Assert.Contains("- where" + Environment.NewLine + "System.InvalidOperationException: boom", Read("Exceptions"));
    }

    [Fact]
    public async Task StartZipsLogsLastReadBeforeTodayAndDeletesUpdates()
    {
        await using var app = await AppHarness.StartAsync();
        var dir = DebugLogWriter.Instance.DefaultFolderPath;
        var older = new[] { BackgroundTests.OldLog("App_01012024.txt"), BackgroundTests.OldLog("Picks_01012024.txt", 3) };
        // The name carries an old date, but the file was last read today, so it must survive the
        // zipping.
        var today = BackgroundTests.OldLog("Network_02012024.txt", 0);
        File.WriteAllText(Path.Combine(dir, "jaixpud-update.apk"), "apk");
        app.Restart();
        using var zip = ZipFile.OpenRead(Assert.Single(Directory.GetFiles(dir, "*.zip")));
        Assert.Equal(["App_01012024.txt", "Picks_01012024.txt"], zip.Entries.Select(e => e.Name).Order());
        Assert.All(older, f => Assert.False(File.Exists(f)));
        Assert.True(File.Exists(today));
        Assert.Empty(Directory.GetFiles(dir, "*.apk"));
        // Once the start has zipped the old logs, nothing more is waiting to be zipped.
        Assert.False(DebugLogWriter.Instance.CheckIfLogsNeedToBeZipped());
    }
}
