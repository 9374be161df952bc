/*
 * Empty contract for one shipping record pick allocation; no members.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordPickAllocations;

public interface IShippingRecordPickAllocation
{
}
