/*
 * Batch body for the shipping units PUT. The explicit member hands the typed DTUpdateShippingUnit
 * collection out as IShippingUnitToUpdate items through covariance.
 */
using Obdero.Contracts.Frontend.Debtors.ShippingUnits.UpdateShippingUnits;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses.UpdateShippingUnits;

public class DTUpdateShippingUnitsRequest : IUpdateShippingUnitsRequest
{
    public IReadOnlyCollection<DTUpdateShippingUnit> ShippingUnitsToUpdate { get; set; } = null!;
    IReadOnlyCollection<IShippingUnitToUpdate> IUpdateShippingUnitsRequest.ShippingUnitsToUpdate => ShippingUnitsToUpdate;
}
