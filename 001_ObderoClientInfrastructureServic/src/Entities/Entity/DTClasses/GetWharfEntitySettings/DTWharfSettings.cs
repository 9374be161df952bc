/*
 * Wharf settings of one entity: a webhook URI, webhook token and subscription key, all held as
 * plain strings.
 */
using Obdero.Contracts.Frontend.Freight.GetWharfSettings;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetWharfEntitySettings
{
    internal class DTWharfSettings : IWharfSettings
    {
        public int EntityId { get; set; }
        public string PortConnectWebhookUri { get; set; }
        public string PortConnectWebhookToken { get; set; }
        public string PortConnectSubscriptionKey { get; set; }
    }
}
