/*
 * Portal entity settings contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Entities.PortalSettings;

public interface IPortalEntitySettings
{
}
