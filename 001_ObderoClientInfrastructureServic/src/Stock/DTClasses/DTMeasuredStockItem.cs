/*
 * Describes one license plate's measured stock: product identity, base and allocated quantities,
 * tracking values, and the two conversions callers need to express base quantities in other units.
 */
using Obdero.Contracts.Frontend.Stock.GetMeasuredStock;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTMeasuredStockItem : IMeasuredStockItem
    {
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }

        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }

        /// <summary>
        /// Both quantities are whole counts in base units.
        /// </summary>
        public int BaseQuantity { get; set; }
        public int AllocatedBaseQuantity { get; set; }

        public string Batch { get; set; }
        public string Serial { get; set; }
        public string ThirdPartyReference { get; set; }
        /// <summary>
        /// Conversions are stored as given. This class does no unit arithmetic with them.
        /// </summary>
        public int PickPutUomBaseConversion { get; set; }
        public int MeasureUomBaseConversion { get; set; }
    }
}
