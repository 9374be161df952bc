/*
 * Active pick group: a string label and its dockets as a read-only collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PickDockets.GetActivePickDocketGroupLabels;

public interface IActivePickGroup
{
    IReadOnlyCollection<IActivePickGroupDocket> Dockets { get; }
    string Label { get; }
}
