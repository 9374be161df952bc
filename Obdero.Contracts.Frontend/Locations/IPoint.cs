/*
 * Location point whose latitude and longitude are nullable doubles, unlike geofence creation
 * points.
 */
namespace Obdero.Contracts.Frontend.Locations;

public interface IPoint
{
    double? Latitude { get; }
    double? Longitude { get; }
}
