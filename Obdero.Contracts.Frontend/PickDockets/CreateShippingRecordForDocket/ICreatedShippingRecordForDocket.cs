/*
 * Empty result contract for a shipping record created from a docket.
 */
namespace Obdero.Contracts.Frontend.PickDockets.CreateShippingRecordForDocket;

public interface ICreatedShippingRecordForDocket
{
}
