/*
 * Describes the pick/put unit of measure: its base conversion, physical dimensions and the
 * configuration set it belongs to.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTPickPutProductUom : IPickPutProductUom
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int BaseConversion { get; set; }

        public decimal Weight { get; set; }
        public decimal Length { get; set; }
        public decimal Width { get; set; }
        public decimal Depth { get; set; }
        /// <summary>
        /// Stored separately from Length, Width and Depth. This class does not compute cube from
        /// them.
        /// </summary>
        public decimal Cubic { get; set; }

        public int ConfigSetId { get; set; }
    }
}
