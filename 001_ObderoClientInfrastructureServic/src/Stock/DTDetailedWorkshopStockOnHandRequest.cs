/*
 * Holds the filters for a detailed workshop stock-on-hand query as plain settable properties
 * behind IDetailedWorkshopStockOnHandRequest. Most filters are sequences of ids or strings,
 * AsAtDate is nullable, and ExcludeConsignmentStock and IncludeQuarantinedStock default to false.
 * Nothing here validates the values or fills defaults, so a sequence the caller never sets stays
 * null.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock
{
    internal class DTDetailedWorkshopStockOnHandRequest : IDetailedWorkshopStockOnHandRequest
    {
        public IEnumerable<int> WarehouseIds { get; set; }

        public DateTimeOffset? AsAtDate { get; set; }

        public IEnumerable<int> LicensePlateIds { get; set; }

        public IEnumerable<int> MasterProductIds { get; set; }

        public IEnumerable<int> SupplierIds { get; set; }

        public bool ExcludeConsignmentStock { get; set; }

        public IEnumerable<int> ProductGroupIds { get; set; }

        public IEnumerable<int> SupplierProductIds { get; set; }

        public IEnumerable<int> PickPutProductUomIds { get; set; }

        public IEnumerable<int> HandlingProductUomIds { get; set; }

        public IEnumerable<int> HandlingUnitTypeIds { get; set; }

        public IEnumerable<string> Batches { get; set; }

        public IEnumerable<string> Serials { get; set; }

        public IEnumerable<DateRequirementType> DateRequirementTypes { get; set; }

        public IEnumerable<DateTime> DateRequirements { get; set; }

        public bool IncludeQuarantinedStock { get; set; }
    }
}
