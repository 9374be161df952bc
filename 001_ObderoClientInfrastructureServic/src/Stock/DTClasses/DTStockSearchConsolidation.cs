/*
 * Describes a consolidation found by a stock search: its id, number, bin and inactive flag. It
 * implements the SearchStock IConsolidation, a different interface from the one DTConsolidation
 * implements.
 */
using Obdero.Contracts.Frontend.Stock.SearchStock;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTStockSearchConsolidation : IConsolidation
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public int StorageBinId { get; set; }
        public bool Inactive { get; set; }
    }
}
