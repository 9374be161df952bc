/*
 * Request body for removing observations; UnobserveStocktakeStockAsync fills it with ids it has
 * already checked and sends it as JSON.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.Stocktakes.UnobserveStock;

namespace Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.UnobserveStocktakeStock
{
    internal class DTUnobserveStockRequest : IUnobserveStockRequest
    {
		public IEnumerable<int> LicensePlateIds { get; set; }
	}
}
