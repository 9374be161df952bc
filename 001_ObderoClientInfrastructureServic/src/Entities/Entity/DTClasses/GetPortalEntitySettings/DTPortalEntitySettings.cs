/*
 * Portal settings holding only the portal's base URL string.
 */
using Obdero.Contracts.Frontend.Entities.PortalSettings;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetPortalEntitySettings
{
    internal class DTPortalEntitySettings : IPortalEntitySettings
    {
        public string PortalBaseUrl { get; set; }
    }
}
