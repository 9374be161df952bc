/*
 * Exposes generated docket groups as a read-only collection with Count.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PickDockets.GeneratePickDocketGroupLabels;

public interface IGeneratedPickDocketGroupLabels
{
    IReadOnlyCollection<IDocketGroup> DocketGroups { get; }
}
