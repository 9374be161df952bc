using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;

using Obdero.Client.Infrastructure.Wrapper;

using Microsoft.Extensions.DependencyInjection;

namespace SmartSCAN
{
	/// <summary>
	/// A scanner that can be switched on and off, with a single handler for successful scans.
	/// </summary>
	public interface IBarcodeScanner
	{
		/// <summary>
		/// Enables the scanner
		/// </summary>
		Task EnableScanner(string from);

		/// <summary>
		/// Disables the scanner
		/// </summary>
		Task DisableScanner(string from);

		/// <summary>
		/// Returns whether a successful scan has been registered. 
		/// This must return false by default, so that if scanning is enabled when the app starts
		///  we can catch the very first scan irrespective of whether isSuccessfulScanRegistered still references the old activity or not.
		/// </summary>
		bool IsSuccessfulScanRegistered { get; }

		/// <summary>
		/// Whether the barcode scanner is enabled or not
		/// </summary>
		bool IsEnabled { get; }

		/// <summary>
		/// Raised when a scan fails.
		/// </summary>
		event HelperFunctions.BarcodeScanErrorDelegate BarcodeScanError;

		/// <summary>
		/// Sets the handler for successful scans; only one handler is held at a time.
		/// </summary>
		void RegisterSuccessfulScan(HelperFunctions.SuccessfulScanDelegate e);
		/// <summary>
		/// Removes the successful-scan handler.
		/// </summary>
		void UnregisterSuccessfulScan();
	}
}
