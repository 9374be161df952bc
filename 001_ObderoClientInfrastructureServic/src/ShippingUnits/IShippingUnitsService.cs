/*
 * Declares one shipping-unit search; every filter has a default, includeInactive defaults to
 * false, and includeDebtorLevel is a nullable bool so it can be left unset.
 */
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.ShippingUnits.SearchShippingUnits;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingUnits
{
    public interface IShippingUnitsService
    {
        Task<IResult<IShippingUnits>> SearchShippingUnitsAsync(IEnumerable<int> entityIds = default, IEnumerable<int> debtorIds = default, bool? includeDebtorLevel = default, bool includeInactive = false, System.Threading.CancellationToken cancelToken = default);
    }
}
