/*
 * Minimal settable warehouse shape, an id and a name, exposed through IWarehouse.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand
{
    public class DTWarehouse : IWarehouse
    {
		public int Id { get; set; }

		public string Name { get; set; }
	}
}
