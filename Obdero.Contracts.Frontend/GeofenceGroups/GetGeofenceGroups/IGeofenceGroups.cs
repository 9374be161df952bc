/*
 * Exposes geofence groups as an enumerable sequence of IGeofenceGroup items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.GeofenceGroups.GetGeofenceGroups;

public interface IGeofenceGroups
{
    IEnumerable<IGeofenceGroup> GeofenceGroups { get; }
}
