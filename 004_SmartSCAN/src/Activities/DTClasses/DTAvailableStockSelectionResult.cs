namespace SmartSCAN.Activities.DTClasses
{
	/// <summary>
	/// Data transfer class for passing selected available stock from a <see cref="AvailableStockSelectionActivity"/> to caller.
	/// </summary>
	public class DTAvailableStockSelectionResult
	{
		/// <summary>
		/// Identifies the license plate chosen on the stock selection screen.
		/// </summary>
		public int LicensePlateId { get; set; }

		public string LicensePlateNumber { get; set; }

		/// <summary>
		/// The serial picked alongside the plate.
		/// </summary>
		public string SelectedSerial { get; set; }
	}
}
