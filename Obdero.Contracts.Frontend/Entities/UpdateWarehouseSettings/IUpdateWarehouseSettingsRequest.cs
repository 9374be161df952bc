/*
 * Request contract for updating warehouse settings; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Entities.UpdateWarehouseSettings;

public interface IUpdateWarehouseSettingsRequest
{
}
