/*
 * Lets the operator find unconfirmed pick or put dockets for a chosen date and open one. The date
 * picker and the pick/put radio buttons set the query parameters and clear old results. The search
 * button sends those parameters to the server and swaps the returned list into the adapter. A
 * token stored when the searching dialog opens is compared when the response arrives, so the
 * response to a cancelled or superseded search is only logged. Date, type, response text and
 * result list are saved to the bundle and restored on recreation.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using VELVATRO.DTO.SmartSCAN;
using Newtonsoft.Json;

namespace SmartSCAN
{
    [Activity(Label = "DocketSearchActivity", Theme = "@style/ActivityTheme")]
    public class DocketSearchActivity : Activity
    {
        private Button _searchButton = null;
        private TextView _searchDateText = null;
        private TextView _responseText = null;
        private ListView _listView = null;
        private RadioButton _pickRadioButton = null;
        private RadioButton _putRadioButton = null;
        /// <summary>
        /// Created once in OnCreate; searches, date changes, type changes and restores only swap or
        /// clear its list.
        /// </summary>
        DocketSearchAdapter _adapter = null;

        // private variable for the search to use
        string _searchDate = "";
        /// <summary>
        /// Date sent with the query; it is saved as ticks so recreation restores the same value.
        /// </summary>
        DateTime _searchDateValue;
        /// <summary>
        /// Type sent with the query and also used when a row is tapped.
        /// </summary>
        DocketType _searchDocketType;
        private ProgressDialog _searchingDialog = null;

        /// <summary>
        /// Restores the saved state when there is one; otherwise starts at the current date with
        /// the type taken from the radio buttons.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.docketsearch);

            DebugLogWriter.Instance.WriteLog(nameof(DocketSearchActivity) + ".OnCreate");
            CreateControls();
            _adapter = new DocketSearchAdapter(this);
            _listView.Adapter = _adapter;

            if (savedInstanceState == null)
            {
                DisplayDefault();
            }
            else
            {
                DisplaySavedInstance(savedInstanceState);
            }
        }

        void CreateControls()
        {
            _searchButton = FindViewById<Button>(Resource.Id.searchButton);
            _searchDateText = FindViewById<TextView>(Resource.Id.searchDateText);
            _responseText = FindViewById<TextView>(Resource.Id.responseText);
            _listView = FindViewById<ListView>(Resource.Id.listView);
            _pickRadioButton = FindViewById<RadioButton>(Resource.Id.pickRadioButton);
            _putRadioButton = FindViewById<RadioButton>(Resource.Id.putRadioButton);

            _searchDateText.Click += OnSearchDateClick;
            
            _responseText.Text = "";
            _searchButton.Click += OnSearchButtonClick;
            _listView.ItemClick += OnListItemClick;
            _listView.FastScrollEnabled = true;

            _pickRadioButton.Click += OnPickClick;
            _putRadioButton.Click += OnPutClick;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Connection notices are registered only while the activity is in the foreground;
            // OnPause unregisters them.
            NetworkStateReceiver.Instance.RegisterConnectionChange(DataConnectionChanged);
        }

        protected override void OnPause()
        {
            base.OnPause();

            NetworkStateReceiver.Instance.UnregisterConnectionChange();
        }

        /// <summary>
        /// Shows a long toast naming the new connection state.
        /// </summary>
        public void DataConnectionChanged(NetworkStateReceiver.ConnectionState state)
        {
            Toast.MakeText(this, "Network " + NetworkStateReceiver.StateDescription(state), ToastLength.Long).Show();
        }

        /// <summary>
        /// Keeps the field and its label in step; the label shows weekday, day, month and two-digit
        /// year.
        /// </summary>
        void SetSearchDate(DateTime searchDate)
        {
            _searchDateValue = searchDate;
            _searchDateText.Text = _searchDateValue.ToString("ddd dd/MM/yy");
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutLong("_searchDateValue", _searchDateValue.Ticks);
            outState.PutInt("_searchDocketType", (int)_searchDocketType);
            outState.PutString("_responseText", _responseText.Text);
            // The list goes into the bundle as JSON only when one exists, which is why
            // DisplaySavedInstance checks for the key before reading it.
            if (_adapter.ResultList != null)
            {
                string json = JsonConvert.SerializeObject(_adapter.ResultList);
                outState.PutString("_adapter", json);
            }
        }

        /// <summary>
        /// Put is chosen only if its button starts checked; otherwise the type is Pick.
        /// </summary>
        private void DisplayDefault()
        {
            SetSearchDate((DateTime.Now));
            if (_putRadioButton.Checked)
            {
                _searchDocketType = DocketType.Put;
            }
            else
            {
                _searchDocketType = DocketType.Pick;
            }
        }

        private void DisplaySavedInstance(Bundle savedInstanceState)
        {
            SetSearchDate(new DateTime(savedInstanceState.GetLong("_searchDateValue")));
            _searchDocketType = (DocketType)savedInstanceState.GetInt("_searchDocketType");

            // Checks the matching radio button so that the UI agrees with the restored type.
            if (_searchDocketType == DocketType.Put)
            {
                _putRadioButton.Checked = true;
            }
            else
            {
                _pickRadioButton.Checked = true;
            }

            _responseText.Text = savedInstanceState.GetString("_responseText");

            if (savedInstanceState.ContainsKey("_adapter"))
            {
                string json = savedInstanceState.GetString("_adapter");
                List<DTODocketSearchResult> list = JsonConvert.DeserializeObject<List<DTODocketSearchResult>>(json);
                _adapter.SwapList(list);
            }
        }


        /// <summary>
        /// A newly picked date clears the response text and the list, so results from the old date
        /// are not shown under the new one.
        /// </summary>
        void OnSearchDateClick(object sender, EventArgs e)
        {
            DatePickerFragment dialog = DatePickerFragment.NewInstance(_searchDateValue, delegate (DateTime time)
            {
                SetSearchDate(time);
                _responseText.Text = "";
                _adapter.ClearList();
            });
            dialog.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Copies the token that ShowSearchingnDialog has just set. If the dialog is cancelled
        /// (token cleared) or another search starts (new token) before this response arrives, the
        /// tokens differ and the response is only logged.
        /// </summary>
        private async void OnSearchButtonClick(object sender, EventArgs e)
        {
            DebugLogWriter.Instance.WriteLog(nameof(DocketSearchActivity) + ".OnRefreshButtonClick - searchDate:" + _searchDateValue.ToString("dd/MM/yy"));
            IdleLogoutMonitor.Instance.ResetAlarm();
            _responseText.Text = "Querying Dockets";
            ShowSearchingnDialog();
            string searchPress = string.Copy(_searchDate);

            try
            {
                RestServiceFunctions rest = new RestServiceFunctions();
                List<DTODocketSearchResult> result = await rest.QueryUnconfirmedDocketsAsync(_searchDocketType, _searchDateValue);
                DismissSeachDialog();

                if (!_searchDate.Equals(searchPress))
                {
                    string logmessage = $"{nameof(DocketSearchActivity)}.OnSearchButtonClick - Response Received IS STALE. _search={_searchDate} : check:{searchPress}";
                    DebugLogWriter.Instance.WriteLog(logmessage);
                    return;
                }

                // A null result is treated as a failed call, and the rest helper's last response
                // code and reason are shown in a dialog.
                if (result == null)
                {
                    _responseText.Text = "Query Error";
                    HelperFunctions.ShowInfoDialog(this, "Response Error", $"Response Code:{rest.LastResponseCode}{System.Environment.NewLine}Reason:{rest.LastResponseReason}", null);
                    return;
                }
                // For example, 12 results give "12 un-confirmed dockets".
                _responseText.Text = $"{result.Count} un-confirmed dockets";

                _adapter.SwapList(result);
            }

            catch (Exception ex)
            {
                HandleDocketQueryException(ex);
            }
        }

        void HandleDocketQueryException(Exception ex)
        {
            PlaySound.PlayNotification(this, Resource.Raw.beepbeepbeep, false);
            string message = $"{nameof(DocketSearchActivity)}.{"OnRefreshButtonClick"}";
            DismissSeachDialog();
            HelperFunctions.HandleQueryException(ex, message, null, this);
        }

        /// <summary>
        /// Also stamps a new token from the current time, which the pending search compares when
        /// its response arrives.
        /// </summary>
        void ShowSearchingnDialog()
        {
            _searchDate = DateTime.Now.ToString("yyymmddHHmmssffff");
            _searchingDialog = new ProgressDialog(this);
            _searchingDialog.SetMessage("Searching Database ...");
            _searchingDialog.Indeterminate = true;
            _searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            _searchingDialog.SetCancelable(true);
            _searchingDialog.CancelEvent += OnSearchDialogCancelEvent;
            _searchingDialog.Show();
        }

        /// <summary>
        /// Clearing the token makes the pending response stale, though the request itself keeps
        /// running.
        /// </summary>
        void OnSearchDialogCancelEvent(object sender, EventArgs e)
        {
            DebugLogWriter.Instance.WriteLog(nameof(DocketSearchActivity) + $".{nameof(OnSearchDialogCancelEvent)}.");
            _searchDate = "";
            DismissSeachDialog();
        }

        /// <summary>
        /// Does nothing when no dialog is open, so the response path, the error path and the cancel
        /// handler can all call it.
        /// </summary>
        void DismissSeachDialog()
        {
            if (_searchingDialog != null)
            {
                _searchingDialog.Dismiss();
                _searchingDialog.Dispose();

                _searchingDialog = null;
            }
        }
        /// <summary>
        /// Opens the tapped docket using the type currently selected, which is the type that
        /// produced the list.
        /// </summary>
        void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            IdleLogoutMonitor.Instance.ResetAlarm();
            DTODocketSearchResult item = _adapter[e.Position];
            Intent intent;
            if (_searchDocketType == DocketType.Pick)
            {
                // Pick dockets open through the pick activity's own intent builder with a
                // one-element number array; put dockets get their extras set here.
                intent = PickDocketTabbedActivity.CreateIntent(this, new string[] { item.number }, item.id, null);
            }
            else
            {
                intent = new Intent(this, typeof(PutDocketTabbedActivity));
                intent.PutExtra("DocketNumber", item.number);
                intent.PutExtra("DocketId", item.id);
                intent.PutExtra("EnableSSCC", item.EnableSSCC);
            }

            StartActivity(intent);
            OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_right);
        }

        /// <summary>
        /// Changing the type clears the list, so a tap never uses a type other than the one that
        /// produced the list.
        /// </summary>
        void OnPickClick(object sender, EventArgs e)
        {
            SetSearchDocketType(DocketType.Pick);
        }

        void OnPutClick(object sender, EventArgs e)
        {
            SetSearchDocketType(DocketType.Put);
        }

        /// <summary>
        /// Clears results only when the type actually changes, so tapping the already-checked
        /// button keeps the list.
        /// </summary>
        void SetSearchDocketType(DocketType docketType)
        {
            if (_searchDocketType != docketType)
            {
                _responseText.Text = "";
                _adapter.ClearList();
            }
            _searchDocketType = docketType;
        }

        private void ShowErrorResponse(string errorMessage)
        {
            // Shows the message in an info dialog titled "Error".
            HelperFunctions.ShowInfoDialog(this, "Error", errorMessage, null);
        }
    }
}
