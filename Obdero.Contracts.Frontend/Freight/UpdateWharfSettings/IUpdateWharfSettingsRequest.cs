/*
 * Empty request contract for updating wharf settings; no members declared.
 */
namespace Obdero.Contracts.Frontend.Freight.UpdateWharfSettings;

public interface IUpdateWharfSettingsRequest
{
}
