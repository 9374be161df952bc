/*
 * Unit of measure used by every unit slot of a summary row: its id, name and integer base
 * conversion.
 */
using Obdero.Contracts.Frontend.Stock.GetStockOnHandSummary;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SohSummary;

public class DTUom : IUom
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int BaseConversion { get; set; }
}
