/*
 * Describes a measure unit by id, name and an integer base factor.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTMeasureUom : IMeasureUom
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int BaseFactor { get; set; }
    }
}
