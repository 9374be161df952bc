/*
 * Exposes fetched geofences as an enumerable sequence of IGeofence items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Geofences.GetGeofences;

public interface IGeofences
{
    IEnumerable<IGeofence> Geofences { get; }
}
