namespace VELVATRO.DTO
{
	/// <summary>
	/// This enum provides the type of Query for a Fleet vehicle.
	/// </summary>
	public enum VehicleQueryType
	{
		/// <summary>
		/// None.
		/// </summary>
		None = 0,

		/// <summary>
		/// Exists=1.
		/// </summary>
		Exists = 1,

		/// <summary>
		/// Departing Manifest=2.
		/// </summary>
		DepartingManifest = 2,

		/// <summary>
		/// Runsheet=3.
		/// </summary>
		Runsheet = 3,

		/// <summary>
		/// Arriving Manifest=4.
		/// </summary>
		ArrivingManifest = 4,

		/// <summary>
		/// Local Arrived=5.
		/// </summary>
		LocalArrived = 5,

		/// <summary>
		///  Trailer Load Outward.
		/// </summary>
		DepartingTrailerLoad = 6,

		/// <summary>
		///  Trailer Load Inward.
		/// </summary>
		ArrivingTrailerLoad = 7,
	}
}
