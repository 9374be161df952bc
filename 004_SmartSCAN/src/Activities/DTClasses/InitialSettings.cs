/*
 * Holds a device API version, an ERP API service name and an error text.
 */
namespace SmartSCAN.Activities.DTClasses
{
	public class InitialSettings
	{
		public string DeviceApiVersion { get; set; }

		public string ErpApiService { get; set; }

		public string Error { get; set; }
	}
}
