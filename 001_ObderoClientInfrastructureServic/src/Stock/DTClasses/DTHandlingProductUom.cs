/*
 * Describes the handling unit of measure for stock by id, name, base conversion and the underlying
 * unit id.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTHandlingProductUom : IHandlingProductUom
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int BaseConversion { get; set; }
        public int UomId { get; set; }
    }
}
