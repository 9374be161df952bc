/*
 * Memberless created allocations type, separate from the auto-allocate namespace one.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecordUnitAllocations;

public interface ICreatedAllocations
{
}
