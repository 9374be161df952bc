/*
 * Shell is one point sequence; Holes nests point sequences of this namespace's memberless IPoint.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Geofences.GetGeofences;

public interface IGeofence
{
    IEnumerable<IEnumerable<IPoint>> Holes { get; }
    IEnumerable<IPoint> Shell { get; }
}
