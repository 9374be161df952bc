using System.Collections.Generic;

namespace VELVATRO.DTO.SmartSCAN
{
	/// <summary>
	/// Specifies the barcode data for SmartSCAN.
	/// </summary>
	public enum BarcodeData
	{
		/// <summary>
		/// None.
		/// </summary>
		None,

		/// <summary>
		/// Pick / Put / Relocate (StorageBin, SystemStorageType.StorageBin, Receipt).
		/// </summary>
		StorageBin,

		/// <summary>
		/// Pick (ProductInstance, SystemStorageType.ProductInstance).
		/// </summary>
		Pick,

		/// <summary>
		/// Put (ProductInstance, SystemStorageType.ProductInstance).
		/// </summary>
		Put,

		/// <summary>
		/// Query by Product GTN (Product).
		/// </summary>
		ProductByGTIN,

		/// <summary>
		/// Query by Product Instance License Plate.
		/// </summary>
		ProductInstanceByLP,

		/// <summary>
		/// Manifest Number.
		/// </summary>
		Manifest,

		/// <summary>
		/// Manifest List.
		/// </summary>
		ManifestList,

		/// <summary>
		/// Consignment Number.
		/// </summary>
		Consignment,

		/// <summary>
		/// Local Vehicle No.
		/// </summary>
		LocalVehicle,

		/// <summary>
		/// Stock Take.
		/// </summary>
		StockTakeJob,

		/// <summary>
		/// Freight License Plate.
		/// </summary>
		FreightLicensePlate,

		/// <summary>
		/// Update Trailer No. of Local Freight Only vehicle.
		/// </summary>
		EmptyFleet,

		/// <summary>
		/// Dock Location.
		/// </summary>
		DockLocation,

		/// <summary>
		/// Error Message From Scanner.
		/// </summary>
		ErrorMessage,

		/// <summary>
		/// Trailer Load.
		/// </summary>
		TrailerLoad,

		/// <summary>
		/// TrailerLoadList.
		/// </summary>
		TrailerLoadList,

		/// <summary>
		/// The Cancelled warning indicator.
		/// </summary>
		CancelledDocket,

		/// <summary>
		/// Group pick label (WMS query).
		/// </summary>
		GroupPickLabel,

		// The app's names for the members above.
		NotFound = None,
		binQuery = StorageBin,
		pick_docket = Pick,
		put_docket = Put,
		ProductSearchQuery = ProductByGTIN,
		ProductInstanceQueryByLP = ProductInstanceByLP,
		manifestQuery = Manifest,
		manifestSearchQuery = ManifestList,
		connoteQuery = Consignment,
		localVehicleQuery = LocalVehicle,
		stock_take_job = StockTakeJob,
		licensePlateQuery = FreightLicensePlate,
		EmptyFleetQuery = EmptyFleet,
		dockLocationQuery = DockLocation,
		RetrieveError = ErrorMessage,
		trailerLoadQuery = TrailerLoad,
		DocketIsCancelled = CancelledDocket
	}
}
