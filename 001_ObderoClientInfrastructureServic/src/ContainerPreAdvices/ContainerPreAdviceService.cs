/*
 * Cancels a container pre-advice with a DELETE to container-pre-advices/{id}, sent through the
 * default client from IHttpClientFactory. The reply becomes a non-generic IResult through
 * ToResultAsync; any exception is logged and returned as a DTResult failure with its message.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.ContainerPreAdvices
{
    internal sealed class ContainerPreAdviceService : IContainerPreAdviceService
    {
        private const string _CONTAINER_PRE_ADVICES = "container-pre-advices/{0}";

        private readonly ILogger<ContainerPreAdviceService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        /// <summary>
        /// Resolves the logger and factory from the provider; GetRequiredService throws when either
        /// one is not registered.
        /// </summary>
        public ContainerPreAdviceService(IServiceProvider serviceProvider)
        {
            _logger = serviceProvider.GetRequiredService<ILogger<ContainerPreAdviceService>>();
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        }

        public async Task<IResult> CancelPreAdviceAsync(int preAdviceId)
        {
            IResult result;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                // preAdviceId 9 gives container-pre-advices/9; no cancellation token is passed.
                var response = await httpClient.DeleteAsync(string.Format(_CONTAINER_PRE_ADVICES, preAdviceId)).ConfigureAwait(false);
                result = await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(ContainerPreAdviceService), nameof(CancelPreAdviceAsync));
            }

            return result;
        }
    }
}
