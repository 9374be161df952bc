/*
 * Exposes active pick groups as a read-only collection of IActivePickGroup.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PickDockets.GetActivePickDocketGroupLabels;

public interface IActivePickGroupCollection
{
    IReadOnlyCollection<IActivePickGroup> PickGroups { get; }
}
