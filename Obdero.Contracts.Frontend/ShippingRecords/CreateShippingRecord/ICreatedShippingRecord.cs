/*
 * Empty result contract for a created shipping record; no members.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecord;

public interface ICreatedShippingRecord
{
}
