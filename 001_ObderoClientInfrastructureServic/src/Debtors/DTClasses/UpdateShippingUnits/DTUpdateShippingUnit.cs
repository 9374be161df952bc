/*
 * One shipping unit to update, identified by Id. Its other fields match the create payload, with
 * Name null until set and TareWeight optional.
 */
using Obdero.Contracts.Frontend.Debtors.ShippingUnits.UpdateShippingUnits;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses.UpdateShippingUnits;

public class DTUpdateShippingUnit : IShippingUnitToUpdate
{
    public int Id { get; set; }
    public string Name { get; set; } = null!;
    public decimal MaxWeight { get; set; }
    public decimal MaxCubic { get; set; }
    public int? HandlingUnitTypeId { get; set; }
    public decimal? TareWeight { get; set; }
}
