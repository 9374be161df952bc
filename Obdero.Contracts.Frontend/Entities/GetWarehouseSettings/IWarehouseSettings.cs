/*
 * Warehouse settings: two read-only flags about service charges on the device.
 */
namespace Obdero.Contracts.Frontend.Entities.GetWarehouseSettings;

public interface IWarehouseSettings
{
    bool AllowServiceChargesOnDevice { get; }
    bool PromptForServiceChargesOnDocketConfirm { get; }
}
