/*
 * Empty request contract for updating a shipping record's selected dockets.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.UpdateSelectedDockets;

public interface IUpdateSelectedDocketsRequest
{
}
