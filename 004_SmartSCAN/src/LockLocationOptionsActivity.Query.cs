using System;
using System.Threading.Tasks;

namespace SmartSCAN
{
    public partial class LockLocationOptionsActivity
    {
        /// <summary>
        /// Checks the scanned or entered location with the device API. A known location is shown in
        /// the location field, marked verified and passed on through LocationLockedEvent.
        /// </summary>
        private async Task QueryBarcodeAsync()
        {
            var barcode = _barcodeEntry.Text;
            _barcodeEntry.Text = string.Empty;

            if (!_enableLocationLockCheck.Checked)
            {
                ShowErrorResponse("Location lock is not enabled");
                return;
            }

            ShowSearchingDialog();
            try
            {
                var rest = new RestServiceFunctions();
                var response = await rest.CheckWHLocationName(barcode);
                DismissSearchDialog();

                if (response == null)
                {
                    ShowErrorResponse("Query Response: " + rest.LastResponseCode);
                }
                else if (response.StorageBinId <= 0)
                {
                    ShowErrorResponse($"Couldn't find location [{barcode}]");
                }
                else
                {
                    // The text is set first: its TextChanged clears the verified flag.
                    _selectedLocationField.Text = response.fullName;
                    _locationVerified = true;
                    ShowSuccessMessage($"Location [{response.fullName}] locked in");
                    OnLocationLocked(response);
                }
            }
            catch (Exception ex)
            {
                DismissSearchDialog();
                DebugLogWriter.Instance.WriteExceptionLog($"{nameof(LockLocationOptionsActivity)}.{nameof(QueryBarcodeAsync)}", ex);
                ShowErrorResponse(ex.Message);
            }
        }
    }
}
