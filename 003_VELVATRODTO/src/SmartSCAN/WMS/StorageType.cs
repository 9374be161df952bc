namespace VELVATRO.DTO.SmartSCAN.WMS
{
	/// <summary>
	/// Enumeration of the <see cref="SystemStorageTypeDO"/>.
	/// </summary>
	public enum StorageType
	{
		/// <summary>
		/// Ad-hoc location for server resolution.
		/// </summary>
		SystemStorageType = 1,

		/// <summary>
		/// Warehouse storage locations based on StorageType.
		/// </summary>
		HighRack = 2,

		/// <summary>
		/// Warehouse storage locations based on StorageType.
		/// </summary>
		PickFace = 3,

		/// <summary>
		/// Warehouse storage locations based on StorageType.
		/// </summary>
		BulkStack = 4,

		/// <summary>
		/// Warehouse storage locations based on StorageType.
		/// </summary>
		StagingArea = 5,

		/// <summary>
		/// Warehouse storage locations based on StorageType.
		/// </summary>
		Outwards = 6,

		Quarantine = 7,

		ConveyorDischarge = 8,
	}
}
