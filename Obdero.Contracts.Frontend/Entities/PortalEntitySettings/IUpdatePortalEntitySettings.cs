/*
 * Update contract for portal entity settings; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Entities.PortalEntitySettings;

public interface IUpdatePortalEntitySettings
{
}
