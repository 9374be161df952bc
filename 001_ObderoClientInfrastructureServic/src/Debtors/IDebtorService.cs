/*
 * Declares the asynchronous contract for reading and changing settings tied to a debtor: warehouse
 * settings, freight consolidation settings, shipping units, wharf settings per branch, and online
 * users. Each member takes an integer debtor id first and returns a task of an IResult, typed when
 * data comes back. The reads accept an optional cancellation token and the writes take none.
 */
using Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Debtors.GetWmsFreightConsolidationSettings;
using Obdero.Contracts.Frontend.Debtors.GetWmsSettings;
using Obdero.Contracts.Frontend.Debtors.ShippingUnits.GetShippingUnits;
using Obdero.Contracts.Frontend.Debtors.WharfDebtorSettings;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors
{
    public interface IDebtorService
    {
        Task<IResult<IDebtorWmsSettings>> GetDebtorWmsSettingsAsync(int debtorId, CancellationToken cancelToken = default);
        Task<IResult<IDebtorWmsFreightConsolidationSettings>> GetDebtorWmsFreightConsolidationSettingsAsync(int debtorId, CancellationToken cancelToken = default);
        Task<IResult> UpdateDebtorWmsFreightConsolidationSettingsAsync(int debtorId, DTUpdateDebtorWmsFreightConsolidationSettingsRequest updatedSettings);
        /// <summary>
        /// includeInactive defaults to false when the caller omits it.
        /// </summary>
        Task<IResult<IShippingUnits>> GetDebtorShippingUnitsAsync(int debtorId, bool includeInactive = false, CancellationToken cancelToken = default);
        Task<IResult> CreateDebtorShippingUnitsAsync(int debtorId, DTClasses.CreateShippingUnits.DTCreateShippingUnitRequest shippingUnits);
        Task<IResult> UpdateDebtorShippingUnitsAsync(int debtorId, DTClasses.UpdateShippingUnits.DTUpdateShippingUnitsRequest shippingUnits);
        /// <summary>
        /// Takes a sequence of ids, so several shipping units can be removed in one call, and the
        /// result carries no data.
        /// </summary>
        Task<IResult> DeleteDebtorShippingUnitsAsync(int debtorId, IEnumerable<int> shippingUnitIds);
        /// <summary>
        /// Wharf settings are addressed by a debtor and branch pair, both for the write here and
        /// the read below.
        /// </summary>
        Task<IResult> UpdateWharfDebtorSettingsAsync(int debtorId, int branchId, DTWharfDebtorSettings wharfDebtorSettings);
        Task<IResult<IWharfDebtorSettings>> GetWharfDebtorSettingsAsync(int debtorId, int branchId, CancellationToken cancelToken = default);
        /// <summary>
        /// This is the only write in the interface whose result is typed, carrying an int.
        /// </summary>
        Task<IResult<int>> CreateOnlineUserAsync(int debtorId, DTClasses.DTCreateOnlineUserRequest createOnlineUserRequest);
        /// <summary>
        /// Addressed by both debtor id and user id, unlike the create call above, which takes only
        /// the debtor id.
        /// </summary>
        Task<IResult> UpdateOnlineUserSettingsAsync(int debtorId, int userId, DTClasses.DTUpdateOnlineUserSettingsRequest updateOnlineUserSettingsRequest);
    }
}
