/*
 * Holds a single API key string under the IApiKey contract.
 */
using Obdero.Contracts.Frontend.Entity.ApiKey;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses
{
    public class DTApiKey : IApiKey
    {
        public string ApiKey { get; set; }
    }
}
