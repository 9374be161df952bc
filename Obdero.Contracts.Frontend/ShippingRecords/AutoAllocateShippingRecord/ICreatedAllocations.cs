/*
 * Empty result contract for allocations from auto-allocating a shipping record.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.AutoAllocateShippingRecord;

public interface ICreatedAllocations
{
}
