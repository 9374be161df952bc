/*
 * Empty request contract for creating a geofence; declares no members.
 */
namespace Obdero.Contracts.Frontend.Geofences.CreateGeofence;

public interface ICreateGeofenceRequest
{
}
