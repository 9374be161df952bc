/*
 * Identifies a consolidation by id and number for a detailed stock-on-hand record, along with its
 * handling unit of measure.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTConsolidation : IConsolidation
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public int HandlingProductUomId { get; set; }
        /// <summary>
        /// Nullable, unlike HandlingProductUomId, so a consolidation may have no handling unit
        /// type.
        /// </summary>
        public int? HandlingUnitTypeId { get; set; }
    }
}
