/*
 * Exposes a shipping record's selected dockets as a read-only collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ShippingRecords.GetSelectedDockets;

public interface IShippingRecordSelectedDocketCollection
{
    IReadOnlyCollection<IShippingRecordSelectedDocket> SelectedDockets { get; }
}
