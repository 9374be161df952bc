/*
 * Pins down how stock quantities are worded and limited. Two helper functions are checked with
 * fixed units: the pick/put unit is a Carton of 6 and the handling unit is a Pallet of 24. One
 * test then drives the relocate screen to check how a typed quantity is capped, raised and
 * converted when the chosen unit changes.
 */
namespace SmartSCAN.Tests;

public class QuantityRuleTests
{
    /// <summary>
    /// The pick/put count keeps fractions and is singular only at exactly one: 9 over 6 gives 1.5 x
    /// Cartons. A measure unit replaces the carton, so 2500 at 1000 per kg gives 2.5 x kgs.
    /// </summary>
    [Theory]
    [InlineData(12, null, null, "2 x Cartons")]
    [InlineData(6, null, null, "1 x Carton")]
    [InlineData(9, null, null, "1.5 x Cartons")]
    [InlineData(2500, "kg", 1000, "2.5 x kgs")]
    public void PickPutSummaryCountsInTheMeasureOrElseThePickPutUnit(int baseQuantity, string measure, int? measureConversion, string expected) =>
        Assert.Equal(expected, HelperFunctions.GetPickPutQuantitySummary(baseQuantity, measure, measureConversion, "Carton", 6));

    /// <summary>
    /// Pallets round up, so 30 units give 2 pallets (1.25 rounded up), and the carton count is the
    /// total, 30/6 = 5. With pick/put id 22, the same as the handling id, no carton part is added.
    /// A measure unit replaces it with 2500/1000 written as 2.500 kg.
    /// </summary>
    [Theory]
    [InlineData(24, 21, null, "1 x Pallet with 4 x Cartons")]
    [InlineData(30, 21, null, "2 x Pallets with 5 x Cartons")]
    [InlineData(24, 22, null, "1 x Pallet")]
    [InlineData(2500, 21, 30, "1 x Pallet @ 2.500 kg")]
    public void QuantitySummaryRoundsHandlingUnitsUp(int baseQuantity, int pickPutUomId, int? measureUomId, string expected) =>
        Assert.Equal(expected, HelperFunctions.GetQuantitySummary(baseQuantity, pickPutUomId, 22, measureUomId, 6, 24, measureUomId == null ? null : 1000, "Carton", "Pallet", "kg"));

    /// <summary>LP501 holds 4 cartons of 6 (24 units). Less than all of it is a split, worded in the largest unit that divides
    /// the rest; more is capped at what is held; without a measure unit the quantity is in whole units of the chosen one.</summary>
    [Fact]
    public async Task QuantityAboveTheHeldStockIsCappedAndBelowItSplits()
    {
        await using var app = await RelocateTests.RelocateAsync();
        app.Send("scan LP501");
        var above = app.Send("type quantityToRelocateEntry 9");
        Assert.Contains("quantityToRelocateEntry EditText \"4\"", above);
        Assert.Contains("hint \"Scan Destination\"", above);
        Assert.DoesNotContain("originRemainingQuantityLabel", above);
        // Zero is raised to one carton, leaving 24 - 6 = 18 units, worded as 3 cartons.
        var one = app.Send("type quantityToRelocateEntry 0");
        Assert.Contains("quantityToRelocateEntry EditText \"1\"", one);
        Assert.Contains("originRemainingQuantityValue TextView \"3 x Cartons\"", one);
        Assert.Contains("Select UOM", app.Send("click pickPutUomText"));
        Assert.Contains("quantityToRelocateEntry EditText \"6\"", app.Send("dialog 0"));
        Assert.Contains("originRemainingQuantityValue TextView \"11 x Units\"", app.Send("type quantityToRelocateEntry 13"));
        // Going back to cartons turns 13 units into 2 whole cartons, rounded down, leaving 12
        // units.
        app.Send("click pickPutUomText");
        var cartons = app.Send("dialog 1");
        Assert.Contains("quantityToRelocateEntry EditText \"2\"", cartons);
        Assert.Contains("originRemainingQuantityValue TextView \"2 x Cartons\"", cartons);
    }
}
