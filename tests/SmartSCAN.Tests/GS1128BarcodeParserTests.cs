/*
 * Checks GS1128BarcodeParser on bracketed labels and on raw strings. It covers fixed-length AIs,
 * dates shown as dd/MM/yyyy, variable-length fields ended by the group separator, and bad input.
 * Rows turns the parsed AiValues into one comparable string, and the last tests check the search
 * fields derived from a parse.
 */
namespace SmartSCAN.Tests;

/// <summary>GS1128BarcodeParser's rules: each AI kind, variable-length fields, the group separator (\u001d), bad input.</summary>
public class GS1128BarcodeParserTests
{
    /// <summary>
    /// Each row prints as "code description value", and the rows are joined with " | ", so a row
    /// with an empty value ends in a space.
    /// </summary>
    static string Rows(string barcode) => string.Join(" | ", new GS1128BarcodeParser(barcode).AiValues.Select(r => $"{r.AICode} {r.Description} {r.Value}"));

    [Theory]
    [InlineData("(00)093123450000000017", "00 SSCC 093123450000000017")]
    [InlineData("(01)09312345678907", "01 GTIN 09312345678907")]
    [InlineData("(02)09312345678907(37)12", "02 GTIN 09312345678907 | 37 Count of Trade Items 12")]
    [InlineData("(10)B1", "10 Batch B1")]
    [InlineData("(11)250131(12)250228(13)991231", "11 Production Date 31/01/2025 | 12 Due Date 28/02/2025 | 13 Packing Date 31/12/1999")]
    [InlineData("(15)260101(16)260102(17)260103", "15 Best Before Date 01/01/2026 | 16 Sell By Date 02/01/2026 | 17 Expiration Date 03/01/2026")]
    [InlineData("(21)SN-1", "21 Serial Number SN-1")]
    [InlineData("(20)02(240)ABC", "20 Product Variant 02 | 240 Product Code ABC")]
    [InlineData("(3103)000150(10)B1", "10 Batch B1")]
    [InlineData("(3102)001234(01)09312345678907", "01 GTIN 09312345678907")]
    public void ReadsEachAiKind(string barcode, string rows) => Assert.Equal(rows, Rows(barcode));

    [Theory]
    [InlineData("0109312345678907" + "10B1" + "21S1", "01 GTIN 09312345678907 | 10 Batch B121S1")]
    [InlineData("0109312345678907" + "10B1\u001d" + "21S1", "01 GTIN 09312345678907 | 10 Batch B1 | 21 Serial Number S1")]
    [InlineData("21S1\u001d" + "10B1\u001d" + "17260131", "21 Serial Number S1 | 10 Batch B1 | 17 Expiration Date 31/01/2026")]
    [InlineData("240ABC\u001d" + "2002", "240 Product Code ABC | 20 Product Variant 02")]
    public void VariableLengthFieldsEndAtTheGroupSeparator(string barcode, string rows) => Assert.Equal(rows, Rows(barcode));

    [Theory]
    [InlineData("")]
    [InlineData("LP100")]
    [InlineData("\u001d0109312345678907")]
    [InlineData("(01)ABC")]
    [InlineData("(00)12345")]
    public void BadInputGivesNoValues(string barcode)
    {
        var p = new GS1128BarcodeParser(barcode);
        Assert.Empty(p.AiValues);
        Assert.False(p.HasGTIN || p.HasSSCC || p.HasProductCode);
    }

    [Fact]
    public void AnInvalidDateKeepsItsRowWithoutAValue() => Assert.Equal("17 Expiration Date ", Rows("(17)261341"));

    [Fact]
    public void ParsedValuesMakeTheSearchFields()
    {
        var label = new GS1128BarcodeParser("(01)09312345678907(37)12\u001d(10)B1\u001d(21)S1");
        // GTIN, count, batch and serial together make a valid legacy label. The SSCC label below
        // does not.
        Assert.True(label.HasGTIN && label.IsValidLegacyLabel());
        Assert.Equal(("09312345678907", "B1", "S1", 12), (label.GTIN, label.BatchNumber, label.SerialNumber, label.CountOfTradeItems));
        var product = new GS1128BarcodeParser("(00)093123450000000017(20)02(240)ABC\u001d(10)B1");
        Assert.True(product.HasSSCC && product.HasProductCode && !product.IsValidLegacyLabel());
        // ProductCode joins the 240 value and the 20 variant as "ABC/02".
        Assert.Equal(("093123450000000017", "ABC/02"), (product.SSCC, product.ProductCode));
    }
}
