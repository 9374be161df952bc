/*
 * Empty contract for one unit allocation inside a shipping dataset.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordDataset;

public interface IShippingRecordUnitAllocationDataset
{
}
