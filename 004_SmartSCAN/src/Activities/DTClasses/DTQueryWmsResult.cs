using System.Collections.Generic;
using System.Linq;

using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using Obdero.Contracts.Frontend.Dockets.GetDockets;
using Obdero.Contracts.Frontend.PickDockets.GetDocketsWithGroupPickLabel;
using Obdero.Contracts.Frontend.Stock.SearchStock;

using VELVATRO.DTO.SmartSCAN;

namespace SmartSCAN.Activities.DTClasses
{
	/// <summary>
	/// Result of a WMS query for one scanned barcode; ScannedBarcodeType decides which of the other
	/// properties are filled.
	/// </summary>
	class DTQueryWmsResult
	{
		public BarcodeData ScannedBarcodeType { get; set; }

		/// <summary>
		/// Errors raised by the query.
		/// </summary>
		public IEnumerable<string> Errors { get; set; }

		/// <summary>
		/// The storage bin that was looked up, when the barcode resolved to one.
		/// </summary>
		public IStorageBin StorageBin { get; set; }

		public IProduct Product { get; set; }

		/// <summary>
		/// The consolidation that was looked up, when the barcode resolved to one.
		/// </summary>
		public IConsolidation Consolidation { get; set; }

		/// <summary>
		/// Docket returned for Query WMS.
		/// Only used when <see cref="ScannedBarcodeType"/> is <see cref="BarcodeData.OutboundDocket"/>.
		/// Otherwise, this value will be null.
		/// </summary>
		public IDocket Docket { get; set; }

		/// <summary>
		/// value is true when the Docket has oubound palletization where products are palletised by SSCC
		/// Only used when <see cref="ScannedBarcodeType"/> is <see cref="BarcodeData.OutboundDocket"/>.
		/// Otherwise, this value will be false.
		/// </summary>
		public bool DocketEnableSscc { get; set; }

		/// <summary>
		/// Group pick dockets matched by the scan.
		/// </summary>
		public IDocketWithGroupPickLabelCollection GroupPick { get; set; }

		/// <summary>
		/// The Detailed Stock on Hand from the scanned item.
		/// Only used when <see cref="ScannedBarcodeType"/> is <see cref="BarcodeData.LicensePlate"/> or <see cref="BarcodeData.StorageBin"/>
		/// indicating that a license plate or storage bin has been scanned.
		/// </summary>
		public IEnumerable<DTDetailedStockOnHand> DetailedStockOnHand { get; set; } = Enumerable.Empty<DTDetailedStockOnHand>();
	}
}
