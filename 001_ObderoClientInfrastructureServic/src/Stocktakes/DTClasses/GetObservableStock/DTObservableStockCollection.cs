/*
 * Wraps a job's observable stock list; GetObservableStockByJobIdAsync reads its response into this
 * type.
 */
using Obdero.Contracts.Frontend.Stocktakes.GetObservableStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.GetObservableStock
{
    public class DTObservableStockCollection : IObservableStockCollection
    {
		public List<DTObservableStock> ObservableStock { get; set; }
		/// <summary>
		/// Exposes the concrete list through covariance, with no copy; a null list stays null
		/// through this view.
		/// </summary>
		IEnumerable<IObservableStock> IObservableStockCollection.ObservableStock => ObservableStock;
	}
}
