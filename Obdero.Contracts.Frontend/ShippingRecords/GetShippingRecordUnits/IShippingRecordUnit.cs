/*
 * Empty contract for one shipping record unit; declares no members.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordUnits;

public interface IShippingRecordUnit
{
}
