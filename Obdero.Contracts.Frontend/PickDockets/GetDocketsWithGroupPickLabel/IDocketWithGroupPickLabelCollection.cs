/*
 * Exposes dockets with group pick labels as a read-only collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PickDockets.GetDocketsWithGroupPickLabel;

public interface IDocketWithGroupPickLabelCollection
{
    IReadOnlyCollection<IDocketWithGroupPickLabel> GroupPickLabels { get; }
}
