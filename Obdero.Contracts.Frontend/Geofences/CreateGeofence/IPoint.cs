/*
 * Latitude and longitude pair, both non-nullable doubles, for geofence creation.
 */
namespace Obdero.Contracts.Frontend.Geofences.CreateGeofence;

public interface IPoint
{
    double Latitude { get; }
    double Longitude { get; }
}
