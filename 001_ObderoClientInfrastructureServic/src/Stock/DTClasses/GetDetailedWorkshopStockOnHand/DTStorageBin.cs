/*
 * Holds one storage bin's identity, naming, ordering, quarantine flag and storage type, exposed
 * through IStorageBin.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;
using Obdero.ErpShared;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand
{
    public class DTStorageBin : IStorageBin
    {
		public int Id { get; set; }
		
		public string FullName { get; set; }

		public string FullOrder { get; set; }

		/// <summary>
		/// Holds the ordering as a LocationFullOrder value next to the string FullOrder; each has
		/// its own setter, so nothing here keeps the two in step.
		/// </summary>
		public LocationFullOrder FullOrderV2 { get; set; }

		public bool Quarantined { get; set; }

		public int StorageTypeId { get; set; }

		public string StorageTypeName { get; set; }
	}
}
