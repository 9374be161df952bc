/*
 * Describes a product's base unit of measure by id, name and a decimal price, exposed through
 * IBaseProductUom.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTBaseProductUom : IBaseProductUom
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
    }
}
