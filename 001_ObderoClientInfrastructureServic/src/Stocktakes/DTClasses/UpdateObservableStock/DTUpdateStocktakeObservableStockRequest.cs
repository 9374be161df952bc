/*
 * Body of the PATCH that UpdateObservableStockAsync sends, listing the observations to change.
 */
using Obdero.Contracts.Frontend.Stocktakes.UpdateObservableStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.UpdateObservableStock
{
    public class DTUpdateStocktakeObservableStockRequest : IUpdateStocktakeObservableStockRequest
	{
		public IEnumerable<DTObservableStockToUpdate> ObservationsToUpdate { get; set; }
		/// <summary>
		/// Interface view of the same sequence through covariance; no items are copied or
		/// converted.
		/// </summary>
		IEnumerable<IObservableStockToUpdate> IUpdateStocktakeObservableStockRequest.ObservationsToUpdate => ObservationsToUpdate;
	}
}
