/*
 * Empty request contract for reserving a shipping number; no members.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.ReserveShippingNumber;

public interface IReserveShippingNumberRequest
{
}
