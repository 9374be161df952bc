/*
 * Describes one consolidated unit row by configuration set, unit name and measure name, with
 * total, allocated and quarantined quantities in that unit.
 */
using Obdero.Contracts.Frontend.Stock.GetProductConsolidatedStock;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTProductConsolidatedStockUnit : IProductConsolidatedStockUnit
    {
        public string ConfigSetName { get; set; }
        public string ProductUomName { get; set; }
        public string MeasureName { get; set; }

        /// <summary>
        /// Decimal quantities, so fractional amounts in the unit are allowed.
        /// </summary>
        public decimal UnitQuantity { get; set; }
        public decimal UnitAllocatedQuantity { get; set; }
        public decimal UnitQuarantinedQuantity { get; set; }
    }
}
