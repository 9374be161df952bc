/*
 * Update body for warehouse settings: the same five switches as DTWarehouseSettings, without
 * EntityId; each is a plain bool, so unset ones are sent as false.
 */
using Obdero.Contracts.Frontend.Entities.UpdateWarehouseSettings;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateWarehouseSettings
{
    public class DTUpdateWarehouseSettingsRequest : IUpdateWarehouseSettingsRequest
    {
        public bool ReplenishmentsEnabled { get; set; }

        public bool FreightConsolidationEnabled { get; set; }
        public bool GroupPicksEnabled { get; set; }
        public bool AllowServiceChargesOnDevice { get; set; }
        public bool PromptForServiceChargesOnDocketConfirm { get; set; }
    }
}
