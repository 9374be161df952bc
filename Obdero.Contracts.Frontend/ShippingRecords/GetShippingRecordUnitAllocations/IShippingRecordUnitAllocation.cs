/*
 * Empty contract for one shipping record unit allocation; no members.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordUnitAllocations;

public interface IShippingRecordUnitAllocation
{
}
