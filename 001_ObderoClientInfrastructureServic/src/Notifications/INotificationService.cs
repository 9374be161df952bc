/*
 * Declares two SMS calls: one queues a notification and one sends a test message for a credential.
 * Both take contract request interfaces and return an IResult with no payload.
 */
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Notification.EnqueueSmsNotification;
using Obdero.Contracts.Frontend.Notification.TestSmsCredentialRequest;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.Notifications;

public interface INotificationService
{
    /// <summary>
    /// Enqueues SmsNotification
    /// </summary>
    Task<IResult> EnqueueSmsNotificationAsync(IEnqueueSmsNotificationRequest request, CancellationToken cancelToken = default);

    /// <summary>
    /// Send test SmsNotification using Credential
    /// </summary>
    Task<IResult> SendTestSmsNotificationAsync(ITestSmsCredentialRequest request, CancellationToken cancelToken= default);
}
