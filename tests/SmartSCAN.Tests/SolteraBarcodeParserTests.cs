namespace SmartSCAN.Tests;

public class SolteraBarcodeParserTests
{
    [Theory]
    [InlineData("123456RP", "123456")]
    [InlineData("P123456", "123456")]
    [InlineData("C123456", "123456")]
    [InlineData("P123456X", "123456")] // the P and C forms are anchored at the start only
    [InlineData("C1234567", "123456")]
    [InlineData("123456RPX", null)] // the RP form is anchored at both ends
    [InlineData("X123456RP", null)]
    [InlineData("12345RP", null)]
    [InlineData("P12345", null)]
    [InlineData("p123456", null)]
    [InlineData("XP123456", null)]
    [InlineData("LP1", null)]
    [InlineData("", null)]
    public void ReturnsTheSixDigitsOfAnAcceptedForm(string barcode, string expected) => Assert.Equal(expected, SolteraBarcodeParser.TryParse(barcode));
}
