/*
 * Holds a product's settings for one warehouse, such as preferred bin and replenishment
 * quantities; GetProductWarehouseSettingsAsync reads the products/{id}/warehouse-settings/{id}
 * response into this type.
 */
using Obdero.Contracts.Frontend.Products.GetProductWarehouseSetting;

namespace Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetProductWarehouseSettings
{
    public class DTProductWarehouseSettings : IProductWarehouseSettings
    {
        public int ProductId { get; set; }
        public int WarehouseId { get; set; }
        /// <summary>
        /// Nullable, so a product may have no preferred bin in the warehouse.
        /// </summary>
        public int? PreferredStorageBinId { get; set; }
        public string PreferredStorageBinFullName { get; set; }
        public bool AutoReplenish { get; set; }
        public int MinimumBaseQuantity { get; set; }
        public int ReorderBaseQuantity { get; set; }
        public bool AutoConfirmFullPicks { get; set; }
        public bool EnableCustomPickFlows { get; set; }
    }
}
