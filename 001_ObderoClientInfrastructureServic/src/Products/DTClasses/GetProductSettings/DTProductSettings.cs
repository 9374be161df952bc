/*
 * Carries a product's inventory settings, such as GTIN codes, date and serial number requirements
 * and pick instructions; GetProductSettingsAsync reads the products/{id}/settings response into
 * this type and returns it as IProductSettings.
 */
using Obdero.Contracts.Frontend.Products.GetProductSettings;
using Obdero.ErpShared.Enums.Inventory.Product;

namespace Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetProductSettings
{
    internal class DTProductSettings : IProductSettings
    {
        public int ProductId { get; set; }

        public string Gtin13 { get; set; }
        public string Gtin14 { get; set; }
        public string Gtin8 { get; set; }

        public DateRequirementType DateRequirementType { get; set; }
        /// <summary>
        /// Nullable, so a product can have no shelf life set.
        /// </summary>
        public int? ShelfLife { get; set; }

        public SerialNumberType SerialNumberType { get; set; }

        public string PickInstructions { get; set; }

        public bool ForceUniqueReferenceScanningOnPick { get; set; }
    }
}
