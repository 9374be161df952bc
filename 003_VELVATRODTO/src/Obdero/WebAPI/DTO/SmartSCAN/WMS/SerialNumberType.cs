namespace Obdero.WebAPI.DTO.SmartSCAN.WMS
{
	/// <summary>
	/// Specifies the serial number type for SmartSCAN.
	/// </summary>
	public enum SerialNumberType
	{
		/// <summary>
		/// Inwards.
		/// </summary>
		Inwards,

		/// <summary>
		/// Outwards.
		/// </summary>
		Outwards
	}
}
