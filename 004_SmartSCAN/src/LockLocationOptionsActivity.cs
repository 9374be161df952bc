using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Text;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.WMS;
using System;

namespace SmartSCAN
{
    [Activity(Label = "LockLocationOptionsActivity", Theme = "@style/ActivityTheme")]
    public partial class LockLocationOptionsActivity : ScanEntryActivityBase
    {
        // Data transfer object for populating the Location Locked event with data of interest
        public class LocationLockedEventArgs
        {
            /// <summary>
            /// Copies the location's full name, licence barcode and storage bin id out of the
            /// response.
            /// </summary>
            public LocationLockedEventArgs(DTOCheckWmsLocationResponse response)
            {
                SelectedLocation = response.fullName;
                LocationBarcode = response.license;
                BinId = response.StorageBinId;
            }

            public string SelectedLocation { get; }
            public string LocationBarcode { get; }
            public int BinId { get; }
        }

        // This delegate is the interface for the event handler that allows the calling
        // activity to access the selected location field when the location has been locked in.
        public delegate void LocationLockedEventHandler(object sender, LocationLockedEventArgs e);

        // Event to be picked up by the outer activity when a location is locked in
        public event LocationLockedEventHandler LocationLockedEvent;

        // Event to be picked up by the outer activity when the location lock in is disabled
        public event EventHandler LocationUnlockedEvent;

        /// <summary>
        /// Only set true by a successful barcode check. Any text edit while the lock is enabled
        /// resets it to false.
        /// </summary>
        private bool _locationVerified = false;
        // Event handler boolean. When the outer activity is ready to receive field data,
        // this will enable the LocationLockedEvent function to pass the data back over.
        public bool LocationLockedEventHandlerInitialised => LocationLockedEvent != null;

        public bool LocationUnLockedEventHandlerInitialised => LocationUnlockedEvent != null;

        // Define custom controls
        private CheckBox _enableLocationLockCheck;

        private EditText _selectedLocationField;
        private ImageButton _clearButton;
        private TextView _responseText;
        private ImageView _responseImage;

        /// <summary>
        /// True when the lock is off. When it is on, true only after the entered location has been
        /// verified.
        /// </summary>
        public bool HasValidOptions
        {
            get
            {
                var isValid = true;

                // The null check covers calls made before InitialiseControls has run.
                if (_enableLocationLockCheck?.Checked ?? false)
                {
                    isValid = _locationVerified;
                }

                return isValid;
            }
        }

        private void OnLocationLocked(DTOCheckWmsLocationResponse response)
        {
            // Raised only if a listener is attached; with no listener the lock is silently
            // dropped.
            LocationLockedEvent?.Invoke(this, new LocationLockedEventArgs(response));
        }

        private void OnLocationUnlocked()
        {
            LocationUnlockedEvent?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Unchecking fires CheckedChange, which clears the field, hides the response and raises
        /// LocationUnlockedEvent.
        /// </summary>
        public void ClearSelectedLocation()
        {
            if (_enableLocationLockCheck != null)
            {
                _enableLocationLockCheck.Checked = false;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Common_Dispatch_Location);

            // Scans and entries are routed to QueryBarcodeAsync by the base class.
            InitialiseAbstractForAsync(savedInstanceState, QueryBarcodeAsync);

            InitialiseControls();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Reapplies the checkbox state on each resume so the scanner's enabled state matches
            // the lock. Null args are fine because the handler ignores them.
            EnableLocationLockCheck_CheckedChange(null, null);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            DestoryAbstract();
        }

        private void EnableLocationLockCheck_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Also runs from OnResume, so it is guarded against controls not yet being found.
            if (_enableLocationLockCheck != null && _selectedLocationField != null && _clearButton != null)
            {
                if (_enableLocationLockCheck.Checked)
                {
                    _selectedLocationField.Enabled = true;
                    _selectedLocationField.Hint = "Scan or Enter Location";
                    _selectedLocationField.RequestFocus();

                    _clearButton.Enabled = true;

                    // Enable scanner so it's ready to queue the scan, this will signify the customer.
                    EnableScanner();
                }
                else
                {
                    _selectedLocationField.Enabled = false;
                    _selectedLocationField.Text = string.Empty;
                    _selectedLocationField.Hint = string.Empty;

                    _clearButton.Enabled = false;

                    HideResponse();
                    // Fires on every resume while unchecked, so listeners must tolerate repeated
                    // unlock events.
                    OnLocationUnlocked();

                    // Disable scanner, if customer scans in a location, the scanner will beep an error back to the customer
                    // because this control is checked out.
                    DisableScanner();
                }
            }
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            if (_enableLocationLockCheck != null && _selectedLocationField != null)
            {
                // Clearing is ignored when the lock is off; the field is already empty then.
                if (_enableLocationLockCheck.Checked)
                {
                    _selectedLocationField.Text = string.Empty;
                    HideResponse();
                }
            }
        }

        private void InitialiseControls()
        {
            _enableLocationLockCheck = FindViewById<CheckBox>(Resource.Id.locationLockCheckBox);
            // Handlers are attached after the first layout inflate only; OnCreate must call this
            // exactly once or events would fire twice.
            _enableLocationLockCheck.CheckedChange += EnableLocationLockCheck_CheckedChange;

            _selectedLocationField = FindViewById<EditText>(Resource.Id.selectedLocationField);

            _selectedLocationField.TextChanged += SelectedLocationField_TextChanged;

            _clearButton = FindViewById<ImageButton>(Resource.Id.locationLockClearButton);
            _clearButton.Click += ClearButton_Click;

            _responseText = FindViewById<TextView>(Resource.Id.responseText);
            _responseImage = FindViewById<ImageView>(Resource.Id.responseImage);
        }

        private void SelectedLocationField_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_enableLocationLockCheck?.Checked ?? false)
            {
                _locationVerified = false;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            if (_responseImage != null && _responseText != null)
            {
                // A blank message shows nothing and plays no sound.
                if (!string.IsNullOrWhiteSpace(message))
                {
                    // Set pass notification and sound.
                    PlaySound.PlayNotification(this, Resource.Raw.Success01, false);
                    _responseImage.SetImageResource(Resource.Drawable.ic_thumb_up_white_24dp);
                    _responseImage.Visibility = ViewStates.Visible;

                    HelperFunctions.SetTextColor(_responseText, Resource.Color.DarkGreen);
                    _responseText.Text = message;
                    _responseText.Visibility = ViewStates.Visible;
                }
            }
        }

        private void ShowErrorResponse(string description)
        {
            if (_responseImage != null && _responseText != null)
            {
                // Set fail notification and sound.
                PlaySound.PlayNotification(this, Resource.Raw.Failure02, false);
                _responseImage.SetImageResource(Resource.Drawable.ic_thumb_down_white_24dp);
                _responseImage.Visibility = ViewStates.Visible;

                HelperFunctions.SetTextColor(_responseText, Resource.Color.LittleRed);
                // Falls back to "Unknown Error" when the description is null.
                _responseText.Text = description ?? "Unknown Error"; ;
                _responseText.Visibility = ViewStates.Visible;
            }
        }

        private void HideResponse()
        {
            if (_responseImage != null && _responseText != null)
            {
                // Hide response images and text
                _responseImage.Visibility = ViewStates.Gone;
                _responseText.Visibility = ViewStates.Gone;
            }
        }
    }
}
