/*
 * Concrete shape of ITestSmsCredentialRequest for a test send: message body, target number, the
 * Sid and AuthToken to use, and the provider.
 */
using Obdero.Contracts.Frontend.Notification.TestSmsCredentialRequest;
using Obdero.ErpShared.Enums.Notification;

namespace Obdero.Client.Infrastructure.Services.Api.Notifications.DTClasses
{
    public class DTTestSmsCredentialRequest : ITestSmsCredentialRequest
    {
        public string Body { get; set; }

        public string PhoneNumber { get; set; }

        public string Sid { get; set; }

        public string AuthToken { get; set; }

        public SmsProvider Provider { get; set; }
    }
}
