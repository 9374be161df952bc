/*
 * Update body carrying only the portal base URL string.
 */
using Obdero.Contracts.Frontend.Entities.PortalEntitySettings;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdatePortalEntitySettings
{
    public class DTUpdatePortalEntitySettingsRequest : IUpdatePortalEntitySettings
    {
        public string PortalBaseUrl { get; set; }
    }
}
