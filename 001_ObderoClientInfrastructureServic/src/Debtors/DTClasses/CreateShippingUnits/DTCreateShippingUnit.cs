/*
 * Request payload for one shipping unit to create. Name starts as null until it is set, and
 * TareWeight may be left null.
 */
using Obdero.Contracts.Frontend.Debtors.ShippingUnits.CreateShippingUnits;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses.CreateShippingUnits;

public class DTCreateShippingUnit : IShippingUnitToCreate
{
    public string Name { get; set; } = null!;
    public decimal MaxWeight { get; set; }
    public decimal MaxCubic { get; set; }
    public int? HandlingUnitTypeId { get; set; }
    public decimal? TareWeight { get; set; }
}
