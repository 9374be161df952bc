/*
 * Empty result contract for a created consignment; declares no members.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.CreateConsignment;

public interface ICreatedConsignment
{
}
