/*
 * Empty contract for a single geofence group; declares no members.
 */
namespace Obdero.Contracts.Frontend.GeofenceGroups.GetGeofenceGroups;

public interface IGeofenceGroup
{
}
