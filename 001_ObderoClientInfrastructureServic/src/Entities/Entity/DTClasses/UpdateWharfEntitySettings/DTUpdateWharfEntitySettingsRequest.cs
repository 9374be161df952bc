/*
 * Update body for wharf settings: the same three strings as DTWharfSettings, without EntityId.
 */
using Obdero.Contracts.Frontend.Freight.UpdateWharfSettings;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateWharfEntitySettings
{
    public class DTUpdateWharfEntitySettingsRequest : IUpdateWharfSettingsRequest
    {
        public string PortConnectWebhookUri { get; set; }
        public string PortConnectWebhookToken { get; set; }
        public string PortConnectSubscriptionKey { get; set; }
    }
}
