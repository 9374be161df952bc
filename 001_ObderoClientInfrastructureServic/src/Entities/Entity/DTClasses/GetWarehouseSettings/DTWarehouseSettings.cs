/*
 * Warehouse settings of one entity: replenishment, freight consolidation and group pick switches,
 * plus two switches for service charges on device and at docket confirm.
 */
using Obdero.Contracts.Frontend.Entities.GetWarehouseSettings;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetWarehouseSettings
{
    internal class DTWarehouseSettings : IWarehouseSettings
    {
        public int EntityId { get; set; }
        public bool ReplenishmentsEnabled { get; set; }
        public bool FreightConsolidationEnabled { get; set; }
        public bool GroupPicksEnabled { get; set; }
        public bool AllowServiceChargesOnDevice { get; set; }
        public bool PromptForServiceChargesOnDocketConfirm { get; set; }
    }
}
