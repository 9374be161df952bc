/*
 * Exposes shipping record units as a read-only collection with Count.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordUnits;

public interface IShippingRecordUnits
{
    IReadOnlyCollection<IShippingRecordUnit> ShippingRecordUnits { get; }
}
