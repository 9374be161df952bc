/*
 * Entity request that names the shipping units to delete by integer id.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Entities.ShippingUnits.DeleteShippingUnits;

public interface IDeleteShippingUnitsRequest
{
    IReadOnlyCollection<int> ShippingUnitIds { get; }
}
