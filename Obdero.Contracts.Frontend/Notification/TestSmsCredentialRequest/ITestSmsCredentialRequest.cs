/*
 * Empty request contract for testing an SMS credential; no members.
 */
namespace Obdero.Contracts.Frontend.Notification.TestSmsCredentialRequest;

public interface ITestSmsCredentialRequest
{
}
