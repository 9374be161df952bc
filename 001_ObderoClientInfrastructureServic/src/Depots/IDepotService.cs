/*
 * Declares depot lookups that fetch the depots for a set of entity ids or the geofence of a single
 * depot.
 */
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Depots.GetDepots;
using Obdero.Contracts.Frontend.Geofences.GetGeofences;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Depots
{
    public interface IDepotService
    {
        /// <summary>
        /// The cancellation token has no default here, so every caller must pass one.
        /// </summary>
        Task<IResult<IDepots>> GetDepotsByEntityIdsAsync(IEnumerable<int> entityIds, CancellationToken cancellationToken);
        Task<IResult<IGeofence>> GetDepotGeofenceAsync(int depotId, CancellationToken cancellationToken = default);
    }
}
