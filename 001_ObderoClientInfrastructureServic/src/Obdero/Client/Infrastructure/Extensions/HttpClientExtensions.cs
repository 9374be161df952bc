/*
 * Sends a DELETE request with a JSON body, which HttpClient.DeleteAsync cannot carry; the value is
 * serialised with the given options and the default JSON media type. The request message is
 * disposed once the send completes or fails, while the returned response belongs to the caller.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json;
using System.Net.Http.Json;

namespace Obdero.Client.Infrastructure.Extensions
{
    public static class HttpClientExtensions
    {
        public static async Task<HttpResponseMessage> DeleteAsJsonAsync<TValue>(
            this HttpClient httpClient, string requestUri, TValue value, JsonSerializerOptions options = null, 
            CancellationToken cancelToken = default)
        {
            var testMsg = new HttpRequestMessage(HttpMethod.Delete, requestUri)
            {
                Content = JsonContent.Create(value, null, options)
            };
            try
            {
                return await httpClient.SendAsync(testMsg, cancelToken).ConfigureAwait(false);
            }
            finally
            {
                testMsg.Dispose();
            }
        }
    }
}
