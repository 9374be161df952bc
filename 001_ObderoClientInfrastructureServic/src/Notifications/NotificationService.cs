/*
 * Sends SMS requests to the notification API: one call queues a message and the other sends a test
 * message with the supplied credentials. Both serialize the request as JSON, post it on a fresh
 * client from the factory, and convert the response through ToResultAsync. Both turn any exception
 * into a logged, failed result.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Notification.EnqueueSmsNotification;
using Obdero.Contracts.Frontend.Notification.TestSmsCredentialRequest;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Notifications
{
    internal class NotificationService : INotificationService
    {
        /// <summary>
        /// Relative paths; the test path is the queue path with one more segment.
        /// </summary>
        private const string _POST_SMS = "notifications/sms";
        private const string _POST_SMS_TEST = "notifications/sms/test";

        private readonly ILogger<NotificationService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        public NotificationService(IServiceProvider serviceProvider)
        {
            _logger = serviceProvider.GetRequiredService<ILogger<NotificationService>>();
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        }

        public async Task<IResult> EnqueueSmsNotificationAsync(IEnqueueSmsNotificationRequest request, CancellationToken cancelToken = default)
        {
            try
            {
                // Casting to object makes System.Text.Json serialize the request's runtime type
                // instead of only the members declared on the interface. Any extra properties of
                // the concrete class are sent too.
                var response = await _httpClientFactory.CreateClient()
                    .PostAsJsonAsync(_POST_SMS, (object)request, cancelToken)
                    .ConfigureAwait(false);

                return await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Cancellation from the token also lands here and is logged as an error, like any
                // other exception.
                _logger.LogError(e, "Exception in {service}.{method}", nameof(NotificationService), nameof(EnqueueSmsNotificationAsync));
                return DTResult.Fail(e.Message);
            }
        }

        public async Task<IResult> SendTestSmsNotificationAsync(ITestSmsCredentialRequest request, CancellationToken cancelToken = default)
        {
            try
            {
                // Uses the same object cast as the queue call, so the concrete request type
                // decides which JSON fields are sent.
                var response = await _httpClientFactory.CreateClient()
                    .PostAsJsonAsync(_POST_SMS_TEST, (object)request, cancelToken)
                    .ConfigureAwait(false);

                return await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {service}.{method}", nameof(NotificationService), nameof(SendTestSmsNotificationAsync));
                return DTResult.Fail(e.Message);
            }
        }
    }
}
