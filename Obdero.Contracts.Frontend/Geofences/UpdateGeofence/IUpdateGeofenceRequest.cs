/*
 * Empty request contract for updating a geofence; declares no members.
 */
namespace Obdero.Contracts.Frontend.Geofences.UpdateGeofence;

public interface IUpdateGeofenceRequest
{
}
