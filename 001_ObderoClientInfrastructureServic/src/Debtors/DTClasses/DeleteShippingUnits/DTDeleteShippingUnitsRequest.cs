/*
 * Body of the DELETE request built by DebtorService.DeleteDebtorShippingUnitsAsync, listing the
 * shipping unit ids to remove.
 */
using Obdero.Contracts.Frontend.Debtors.ShippingUnits.DeleteShippingUnits;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses.DeleteShippingUnits;

public class DTDeleteShippingUnitsRequest : IDeleteShippingUnitsRequest
{
    public IReadOnlyCollection<int> ShippingUnitIds { get; set; } = null!;
    IReadOnlyCollection<int> IDeleteShippingUnitsRequest.ShippingUnitIds => ShippingUnitIds;
}
