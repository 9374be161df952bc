/*
 * Describes one observation change inside an update request: the plate to change, plus its new
 * quantity, bin, unit, batch, serial, date and comments.
 */
using System;
using Obdero.Contracts.Frontend.Stocktakes.UpdateObservableStock;

namespace Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.UpdateObservableStock
{
    public class DTObservableStockToUpdate : IObservableStockToUpdate
    {
		public int LicensePlateId { get; set; }

		/// <summary>
		/// BaseQuantity, StorageBinId and PickPutProductUomId are non-nullable ints, so any that
		/// are left unset hold zero.
		/// </summary>
		public int BaseQuantity { get; set; }

		public int StorageBinId { get; set; }

		public int PickPutProductUomId { get; set; }

		public string Batch { get; set; }

		public string Serial { get; set; }

		public DateTime? DateRequirement { get; set; }

		public string Comments { get; set; }
	}
}
