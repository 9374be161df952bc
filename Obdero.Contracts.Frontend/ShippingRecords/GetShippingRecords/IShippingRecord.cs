/*
 * Empty contract for one shipping record; declares no members at all.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecords;

public interface IShippingRecord
{
}
