/*
 * Sends a JSON body to a topic using a caller-chosen HTTP method, returning the raw
 * HttpResponseMessage rather than an IResult.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.ObderoDriver
{
    public interface IObderoDriverApiService
    {
        Task<HttpResponseMessage> PostQueuedMessageAsync(string topic, string jsonBody, HttpMethod httpMethod);
    }
}
