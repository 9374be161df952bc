/*
 * Memberless IPoint for geofence reads, distinct from the other IPoint types.
 */
namespace Obdero.Contracts.Frontend.Geofences.GetGeofences;

public interface IPoint
{
}
