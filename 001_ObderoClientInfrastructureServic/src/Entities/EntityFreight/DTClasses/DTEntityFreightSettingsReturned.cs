/*
 * Freight settings as read by EntityFreightSettingsService.GetFreightEntitySettingsAsync: manifest
 * auto-depart and auto-arrive switches, and auto-arrival on the last direct drop.
 */
using Obdero.Contracts.Frontend.Entities.EntityFreightSettings;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.EntityFreight.DTClasses
{
    public class DTEntityFreightSettingsReturned : IEntityFreightSettings
    {
        public int EntityId { get; set; }
        public bool EnableManifestAutoDepart { get; set; }
        public bool EnableManifestAutoArrive { get; set; }
        public bool AutoArriveManifestOnLastDirectDrop { get; set; }
    }
}
