/*
 * Checks how the battery monitor turns BATTERY_CHANGED extras into a status string, and that it
 * logs a power change only when the charging status differs from the last one.
 */
namespace SmartSCAN.Tests;

public class BatteryMonitorTests
{
    /// <summary>
    /// Charge is level over scale, so 45 of 50 gives 90%. Status 5 shows FULL with no charge,
    /// plugged 1 reads as Ac and 2 as Usb, status 4 has no type, and status 1 gives an empty
    /// string.
    /// </summary>
    [Theory]
    [InlineData(2, 45, 50, 1, "CHARGING. Charge: 90%. Type:Ac")]
    [InlineData(5, 100, 100, 2, "FULL. Type:Usb")]
    [InlineData(4, 25, 100, 0, "DISCHARGING. Charge: 25%")]
    [InlineData(1, 50, 100, 0, "")]
    public async Task StatusAndChargeComeFromTheBatteryBroadcast(int status, int level, int scale, int plugged, string expected)
    {
        await using var app = await AppHarness.StartAsync();
        app.Send($"broadcast android.intent.action.BATTERY_CHANGED level={level} scale={scale} status={status} plugged={plugged}");
        Assert.Equal(expected, app.Host.Run(() => SmartSCANApp.Instance.Battery.CurrentBatteryStatusString));
    }

    [Fact]
    public async Task PowerChangesAreLoggedOnlyWhenTheStatusChanges()
    {
        await using var app = await AppHarness.StartAsync();
        app.SetUp();
        // The second connect repeats status 2, so it must not log again. Across all three power
        // broadcasts only one PowerConnectedChanged line may appear.
        foreach (var (status, action) in new[] { (2, "ACTION_POWER_CONNECTED"), (2, "ACTION_POWER_CONNECTED"), (1, "ACTION_POWER_DISCONNECTED") })
        {
            app.Send($"broadcast android.intent.action.BATTERY_CHANGED level=50 scale=100 status={status} plugged=2");
            app.Send("broadcast android.intent.action." + action);
        }
        Assert.Single(BackgroundTests.Logs.Split('\n'), l => l.Contains("PowerConnectedChanged"));
    }
}
