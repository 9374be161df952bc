/*
 * Declares geofence and geofence group management, covering creating, updating and deleting each,
 * and listing both per entity.
 */
using Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Geofences.GetGeofences;
using Obdero.Contracts.Frontend.GeofenceGroups.GetGeofenceGroups;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences
{
    public interface IGeofenceService
    {
        Task<IResult> UpdateGeofenceGroupsAsync(int groupId, DTUpdateGeofenceGroupRequest updateGeofenceGroupRequest);
        /// <summary>
        /// Creating a group returns a wrapped int, and so does creating a geofence.
        /// </summary>
        Task<IResult<int>> CreateGeofenceGroupAsync(DTCreateGeofenceGroupRequest createGeofenceGroupRequest);
        Task<IResult> DeleteGeofenceGroupAsync(int id);
        Task<IResult<int>> CreateGeofenceAsync(DTCreateGeofenceRequest createGeofenceRequest);
        /// <summary>
        /// Geofence update and delete take request objects, whereas group update and delete take a
        /// group id.
        /// </summary>
        Task<IResult> UpdateGeofenceAsync(DTUpdateGeofenceRequest updateGeofenceRequest);
        Task<IResult> DeleteGeofenceAsync(DTDeleteGeofenceRequest deleteGeofenceRequest);
        /// <summary>
        /// includeInactive is required for both list calls, and only these two take a cancellation
        /// token.
        /// </summary>
        Task<IResult<IGeofences>> GetGeofencesAsync(int entityId, bool includeInactive, CancellationToken cancellationToken = default);
        Task<IResult<IGeofenceGroups>> GetGeofenceGroupsAsync(int entityId, bool includeInactive, CancellationToken cancellationToken = default);
    }
}
