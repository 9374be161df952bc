/*
 * Scans barcodes with the ZXing camera scanner. On a successful scan it plays the default
 * notification sound and passes the decoded text to SuccessfulScan subscribers.
 */
using Android.App;
using Android.Net;
using Android.Media;
using ZXing.Mobile;

namespace SmartSCAN
{
    public class ZXingScanner
    {
        /// <summary>
        /// Callers can check this before scanning to see whether anything will receive the result.
        /// </summary>
        public bool IsSuccessfulScanRegistered => SuccessfulScan != null;

        public event HelperFunctions.SuccessfulScanDelegate SuccessfulScan;

        public async void StartScanner()
        {
            var scanner = new MobileBarcodeScanner();

            scanner.CancelButtonText = "Cancel";

            // Scan shows the camera UI and waits for it to close; a null result plays no sound and
            // raises no event.
            var result = await scanner.Scan();

            if (result != null)
            {
                var scanned = result.Text;

                var notificationUri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

                var player = RingtoneManager.GetRingtone(Application.Context, notificationUri);

                player.Play();

                SuccessfulScan?.Invoke(scanned);
            }
        }

        /// <summary>
        /// A new scanner is created on every StartScanner call, so there is nothing to enable or
        /// disable.
        /// </summary>
        public void EnableScanner()
        {
            // none required
        }

        public void DisableScanner()
        {
            // none required
        }
    }
}
