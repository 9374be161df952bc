/*
 * Records one license plate as seen in a stocktake, returned by StocktakeService for a single
 * plate and, inside DTObservableStockCollection, for a whole job. Most stock attributes come in
 * Original/Observed pairs, so the recorded state and the counted state can be compared side by
 * side. Quantities are held in base units, with unit-of-measure ids, names and base conversions
 * carried next to them.
 */
using System;
using Obdero.Contracts.Frontend.Stocktakes.GetObservableStock;
using Obdero.ErpShared.Enums.Inventory.Product;

namespace Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.GetObservableStock
{
    public class DTObservableStock : IObservableStock
    {
		public int LicensePlateId { get; set; }

		public string LicensePlateNumber { get; set; }

		public int AccountOwnerId { get; set; }

		public int AccountOwnerRecordTypeId { get; set; }

		public string AccountOwnerName { get; set; }

		public int ProductId { get; set; }

		public string ProductCode { get; set; }

		public string ProductDescription { get; set; }

		public DateRequirementType DateRequirementType { get; set; }

		public int? MeasureUomId { get; set; }

		public string MeasureUomName { get; set; }

		/// <summary>
		/// Nullable like MeasureUomId; nothing here requires the id, name and conversion to be set
		/// together.
		/// </summary>
		public int? MeasureUomBaseConversion { get; set; }

		public int HandlingProductUomId { get; set; }

		public string HandlingProductUomName { get; set; }

		public string Sscc { get; set; }

		public string Comments { get; set; }

		public int AllocatedBaseQuantity { get; set; }

		/// <summary>
		/// Only the original side is nullable, so a plate can lack a recorded quantity while
		/// ObservedBaseQuantity holds a number, zero when it is never set.
		/// </summary>
		public int? OriginalBaseQuantity { get; set; }

		public int ObservedBaseQuantity { get; set; }

		public string OriginalSerial { get; set; }

		public string ObservedSerial { get; set; }

		public string OriginalBatch { get; set; }

		public string ObservedBatch { get; set; }

		public DateTime? OriginalDateRequirement { get; set; }
		
		public DateTime? ObservedDateRequirement { get; set; }

		public int? OriginalPickPutProductUomId { get; set; }

		public string OriginalPickPutProductUomName { get; set; }

		public int? OriginalPickPutProductUomBaseConversion { get; set; }

		public int? ObservedPickPutProductUomId { get; set; }

		public string ObservedPickPutProductUomName { get; set; }

		public int? ObservedPickPutProductUomBaseConversion { get; set; }

		public int? OriginalStorageBinId { get; set; }

		public string OriginalStorageBinFullName { get; set; }

		public int? ObservedStorageBinId { get; set; }

		public string ObservedStorageBinFullName { get; set; }

		/// <summary>
		/// ObservedBy stays null and ObservedAt stays null until values are supplied, as does every
		/// other reference-type or nullable member.
		/// </summary>
		public string ObservedBy { get; set; }

		public DateTimeOffset? ObservedAt { get; set; }
	}
}
