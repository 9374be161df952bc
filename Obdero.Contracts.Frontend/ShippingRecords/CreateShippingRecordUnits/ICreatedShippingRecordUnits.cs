/*
 * Empty result contract for created shipping record units; no members.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecordUnits;

public interface ICreatedShippingRecordUnits
{
}
