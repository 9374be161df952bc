/*
 * Exposes shipping records as a read-only collection of IShippingRecord.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecords;

public interface IShippingRecordCollection
{
    IReadOnlyCollection<IShippingRecord> ShippingRecords { get; }
}
