/*
 * Sends a request with an optional JSON body to the path passed as topic, using the named
 * unauthenticated ERP HTTP client, and hands the response back to the caller. A non-success status
 * is logged together with the body, but the response is still returned unchanged. A thrown
 * exception is logged and replaced by an empty 500 response, so callers get a response object
 * instead of an exception.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Net;
using System.Text;

namespace Obdero.Client.Infrastructure.Services.ObderoDriver;

internal sealed class ObderoDriverApiService : IObderoDriverApiService
{
	private readonly IHttpClientFactory _httpClientFactory;
    private readonly ILogger<ObderoDriverApiService> _logger;
    
    public ObderoDriverApiService(IServiceProvider serviceProvider)
	{
		_httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
		_logger = serviceProvider.GetRequiredService<ILogger<ObderoDriverApiService>>();
	}

    public async Task<HttpResponseMessage> PostQueuedMessageAsync(string topic, string jsonBody, HttpMethod httpMethod)
	{
		try
		{
			HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.UNAUTHENTICATED_ERP);

			using HttpRequestMessage request = new(httpMethod, topic);

			// A null, empty or whitespace body sends the request without content, so it carries no
			// JSON Content-Type header.
			if (!string.IsNullOrWhiteSpace(jsonBody))
			{
				request.Content = new StringContent(jsonBody, Encoding.UTF8, "application/json");
			}

			// ResponseHeadersRead returns once the headers arrive, without buffering the body; the
			// returned response is left for the caller to read and dispose.
			HttpResponseMessage response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead)
				.ConfigureAwait(false);

			if (!response.IsSuccessStatusCode)
			{
				_logger.LogError("ERP API request ({topic}) failed with status code {statusCode}.\n{json}\n{class}.{method}",
					topic, response.StatusCode, jsonBody, nameof(ObderoDriverApiService), nameof(PostQueuedMessageAsync));
			}

			return response;
		}
		catch (Exception ex)
		{
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(ObderoDriverApiService), nameof(PostQueuedMessageAsync));
            return new HttpResponseMessage(HttpStatusCode.InternalServerError);
		}
	}
}
