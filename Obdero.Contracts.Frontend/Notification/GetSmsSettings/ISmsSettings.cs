/*
 * Empty contract for SMS settings; declares no members for implementers.
 */
namespace Obdero.Contracts.Frontend.Notification.GetSmsSettings;

public interface ISmsSettings
{
}
