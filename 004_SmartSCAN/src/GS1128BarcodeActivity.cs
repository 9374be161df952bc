/*
 * Collects a barcode through ScanEntryActivityBase, which calls QueryBarcode once a non-blank
 * value arrives from the hardware scanner, the camera scanner or the Enter key. QueryBarcode
 * accepts only values that HelperFunctions.IsSSCCBarcode approves. It returns an accepted value to
 * the calling activity as an "SSCC" result extra and finishes. Any other value gets an inline
 * error, the entry box is cleared and the scanner is re-enabled. The docket numbers passed in
 * through CreateIntent are used only in the log line written for each scan, and a list over
 * Database.Instance.AiValues is attached shortly after creation.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SmartSCAN
{
	[Activity(Label = "GS1128BarcodeActivity",Theme = "@style/ActivityTheme")]
	public class GS1128BarcodeActivity : ScanEntryActivityBase
	{
		ImageButton _clearButton;
		ListView aiVlaues;
		View _separatorTop;
		ImageView _responseImage;
		TextView _responseText;
		/// <summary>
		/// Read from the launching intent in OnCreate and used only to build the log message in
		/// QueryBarcode.
		/// </summary>
		string[] _docketNumbers;

        public static Intent CreateIntent(Context packageContext, IEnumerable<string> docketNumbers)
		{
            Intent intent = new Intent(packageContext, typeof(GS1128BarcodeActivity));
			// Stored as a string array under the same key that OnCreate reads back with
			// GetStringArrayExtra.
			intent.PutExtra("_docketNumbers", docketNumbers.ToArray());
			return intent;
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.gs_1128Scan);
			// Must follow SetContentView because the base class looks up barcodeEntry and
			// scanButton in this layout; it also registers QueryBarcode as the synchronous
			// callback.
			InitialiseAbstract(savedInstanceState, QueryBarcode);
			_clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);
			_clearButton.Click += delegate
			{
				_barcodeEntry.Text = "";
			};
			aiVlaues = FindViewById<ListView>(Resource.Id._aiValues);
			_docketNumbers = Intent.GetStringArrayExtra("_docketNumbers");
			_separatorTop = FindViewById<View>(Resource.Id.separatorTop);
			_responseImage = FindViewById<ImageView>(Resource.Id.responseImage);
			_responseText = FindViewById<TextView>(Resource.Id.responseText);
			HideResponseFields();
			// The list is filled half a second after creation on a worker thread, then bound and
			// shown back on the UI thread because views may only be touched there.
			Task.Run(() =>
			{
				System.Threading.Thread.Sleep(500);
				RunOnUiThread(() =>
				{
					aiVlaues.Adapter = new GS1128ValuesAdapater(this, Database.Instance.AiValues);
					aiVlaues.Visibility = ViewStates.Visible;
				});
			});

		}
		private void QueryBarcode()
		{
			var barcode = _barcodeEntry.Text.Trim();
			HideResponseFields();
			var restService = new RestServiceFunctions();
            restService.LogInformation("GS1128 Scan - Dkt#:" + string.Join(", ", _docketNumbers) +  " - Barcode Scanned:[" + barcode + "]", true);
			if (HelperFunctions.IsSSCCBarcode(barcode))
            {
                // A 20-character value is cut to the 18 characters after its first two; any other
                // length the check accepts is returned unchanged.
                if (barcode.Length == 20)
                {
                    barcode = barcode.Substring(2, 18);
                }
				var resultIntent = new Intent();
				resultIntent.PutExtra("SSCC", barcode);
				SetResult(Android.App.Result.Ok, resultIntent);
				this.OverridePendingTransition(Resource.Animation.open_next, Resource.Animation.close_next);
				this.Finish();
			}
            else
            {
				ShowResponseError("The value entered / scanned is not a valid SSCC Number");
                _barcodeEntry.Text = "";
                EnableScanner();
            }
		}

        #region Response Controls
        private void ShowResponseError(string errorText)
        {
            PlaySound.PlayNotification(this, Resource.Raw.error_01, false);
            _responseText.Visibility = ViewStates.Visible;
            _responseText.Text = errorText;
            _responseImage.Visibility = ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Drawable.error_button);
            HelperFunctions.SetTextColor(_responseText, Resource.Color.red_response_text);

            // Moves the separator under the now-visible error text; HideResponseFields puts it
            // back under the entry box.
            var layoutParams = (RelativeLayout.LayoutParams)_separatorTop.LayoutParameters;
            layoutParams.AddRule(LayoutRules.Below, _responseText.Id);
        }

        private void HideResponseFields()
        {
            _responseText.Visibility = ViewStates.Gone;
            _responseImage.Visibility = ViewStates.Gone;

            var layoutParams = (RelativeLayout.LayoutParams)_separatorTop.LayoutParameters;
            layoutParams.AddRule(LayoutRules.Below, _barcodeEntry.Id);
            _responseText.Text = "";
        }



        #endregion
    }
}
