/*
 * Memberless IPoint for geofence updates, distinct from same-named IPoint types.
 */
namespace Obdero.Contracts.Frontend.Geofences.UpdateGeofence;

public interface IPoint
{
}
