/*
 * Describes one unit of measure of a product within a UOM config set, with its conversion,
 * dimensions and inactive flag; GetProductUomsByConfigSetAsync reads its response as a List of
 * these.
 */
using Obdero.Contracts.Frontend.Products.GetProductUoms;

namespace Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetProductUoms
{
    public class DTProductUom : IProductUom
    {
        public int Id { get; set; }
        public int UomId { get; set; }
        public string Name { get; set; }
        public int EntityId { get; set; }
        public int ProductId { get; set; }
        public int BaseConversion { get; set; }
        public int ConfigSetId { get; set; }
        public decimal Weight { get; set; }
        public decimal Cubic { get; set; }
        public decimal Length { get; set; }
        public decimal Width { get; set; }
        public decimal Depth { get; set; }
        public bool Inactive { get; set; }
    }
}
