/*
 * Gathers the criteria for a stock search: warehouses, barcode and product filters, tracking
 * values, owner, bins and a result limit. It implements no contract interface.
 */
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTStockSearch
    {
        /// <summary>
        /// An array of warehouse ids, while StorageBinIds below is any sequence.
        /// </summary>
        public int[] WarehouseIds { get; set; }
        public string Barcode { get; set; }
        public string ProductCode { get; set; }
        /// <summary>
        /// Nullable filters stay unset when null, and each string filter may simply be left empty.
        /// </summary>
        public int? ProductId { get; set; }
        public string Sscc { get; set; }
        public string Serial { get; set; }
        public string Batch { get; set; }
        public string Gtin8 { get; set; }
        public string Gtin13 { get; set; }
        public string Gtin14 { get; set; }
        public int? AccountOwnerId { get; set; }
        public int? AccountOwnerRecordTypeId { get; set; }
        public IEnumerable<int> StorageBinIds { get; set; }
        /// <summary>
        /// Nullable, so a search can be built without a limit value.
        /// </summary>
        public int? ResultLimit { get; set; }
    }
}
