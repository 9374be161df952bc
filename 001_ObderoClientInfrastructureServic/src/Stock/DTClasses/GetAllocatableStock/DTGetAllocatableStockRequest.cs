/*
 * Carries a query for allocatable stock: a product and warehouse, optional batch, serial, date and
 * receiver filters, plates already picked, and quantity thresholds.
 */
using System;
using System.Collections.Generic;
using Obdero.Contracts.Frontend.Stock.GetAllocatableStock;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetAllocatableStock
{
    internal class DTGetAllocatableStockRequest : IGetAllocatableStockRequest
    {
		public int ProductId { get; set; }

		public int WarehouseId { get; set; }

		public string Batch { get; set; }

		public string Serial { get; set; }

		public DateTime? DateRequirement { get; set; }

		public string ThirdPartyReference { get; set; }

		public int? ReceiverId { get; set; }

		public DateTime? DeliveryDate { get; set; }

		public IReadOnlyCollection<int> PickedLicensePlateIds { get; set; }

		/// <summary>
		/// Nullable, unlike the two minimum quantities, so an unspecified amount to allocate is
		/// distinguishable from zero.
		/// </summary>
		public int? BaseQuantityToAllocate { get; set; }

		public int MinimumBaseQuantity { get; set; }

		public int MinimumAvailableBaseQuantity { get; set; }

		public bool IncludeReplenishments { get; set; }
    }
}
