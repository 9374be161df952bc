/*
 * Describes a handling unit type by id, name and code, with an optional cube and weight.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTHandlingUnitType : IHandlingUnitType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Both measurements are nullable, so a type may have no cube or weight recorded.
        /// </summary>
        public decimal? Cubic { get; set; }
        public decimal? Weight { get; set; }
    }
}
