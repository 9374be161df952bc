/*
 * Loads one put docket from the server and drives a PutDocketTabsFragment with it. OnCreate reads
 * the docket number, id, SSCC flag and license plate from the intent, creates a service scope, and
 * attaches or finds the fragment. OnStart runs the first QueryPutDocketAsync, and later reloads
 * come from the fragment's DocketReloadRequired event. Each query shows a cancellable spinner and
 * stamps _searchDate, so a response arriving after cancellation or a newer query is ignored.
 * Scanner and picker results are routed to fragment methods by request code, and GoBack handles
 * every exit.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.Debtors;
using Obdero.ErpShared;
using Obdero.WebAPI.DTO.SmartSCAN.WMS;
using Microsoft.Extensions.DependencyInjection;
using VELVATRO.DTO.SmartSCAN;
using VELVATRO.DTO.SmartSCAN.WMS;

namespace SmartSCAN
{
    /// <summary>
    /// Density and screen-size changes are handled in place instead of recreating the activity, so
    /// the loaded docket and the fragment reference stay as they are.
    /// </summary>
    [Activity(Label = "PutDocketTabbedActivity", Theme = "@style/ActivityTheme", ConfigurationChanges = ConfigChanges.Density | ConfigChanges.ScreenSize)]
    public class PutDocketTabbedActivity : AppCompatActivity
    {
        /// <summary>
        /// OnStart runs each time the activity becomes visible; this flag limits the automatic
        /// query to the first start only.
        /// </summary>
        private bool _firstDisplay = true;
        private PutDocketTabsFragment _pdtf;
        /// <summary>
        /// Token of the query in progress: ShowSearchingDialog sets it, cancelling clears it, and
        /// QueryPutDocketAsync compares it once the response returns.
        /// </summary>
        private string _searchDate = "";
        private TextView _lockedLocation;

        private string? _docketNumber;
        private int _docketId;
        private bool _enableSSCC;
        private string? _licensePlate;

        /// <summary>
        /// Latest docket returned by the server. It is read by embedded activities such as
        /// PutDocketItemsActivity and by FindLegacyLabelLicensePlate.
        /// </summary>
        public DTOPutDocket? docket;
        public Bundle? SavedInstanceState;

        /// <summary>
        /// Created in OnCreate and disposed in OnDestroy; the debtor service is resolved from this
        /// scope, so it should not be used after OnDestroy.
        /// </summary>
        private IServiceScope? _scope;
        private IDebtorService? _debtorApiService;
        private ProgressDialog? _searchingDialog;

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_putdockettabbed);

            _scope = Startup.CreateScope();
            _debtorApiService = _scope.ServiceProvider.GetRequiredService<IDebtorService>();


            _docketNumber = Intent!.GetStringExtra("DocketNumber");
            _docketId = Intent!.GetIntExtra("DocketId", 0);
            _enableSSCC = Intent!.GetBooleanExtra("EnableSSCC", false);
            _licensePlate = Intent!.GetStringExtra("LicensePlate");

            DebugLogWriter.Instance.WriteLog("PutDocketTabbedActivity.OnCreate - DktNum:" + _docketNumber);

            FindViewById<TextView>(Resource.Id.docketTitleViewJob)!.Text = "Put Docket - " + _docketNumber;

            _lockedLocation = FindViewById<TextView>(Resource.Id.lockedLocation)!;
            _lockedLocation.Visibility = Android.Views.ViewStates.Gone;

            SavedInstanceState = savedInstanceState;
            var fm = SupportFragmentManager;
            if (savedInstanceState == null)
            {
                _pdtf = new PutDocketTabsFragment(_docketNumber, _docketId, _enableSSCC, _licensePlate);
                fm.BeginTransaction()
                 .Replace(Resource.Id.RelocateTabbedFragmentContainerView, _pdtf, "PutDocketTabsFragment")
                 .Commit();
            }
            else
            {
                _pdtf = (PutDocketTabsFragment)fm.FindFragmentByTag("PutDocketTabsFragment")!;
            }

            // Each handler is attached only when the fragment's matching Initialised flag is
            // false. OnDestroy detaches each one only when that flag is true, so those flags
            // govern both attaching and detaching.
            if (_pdtf is not null)
            {
                if (!_pdtf.LocationLockedEventHandlerInitialised)
                {
                    _pdtf.LocationLockedEvent += PutDocketTabsFragment_LocationLockedEvent;
                }
                if (!_pdtf.LocationUnlockedEventHandlerInitialised)
                {
                    _pdtf.LocationUnlockedEvent += PutDocketTabsFragment_LocationUnlockedEvent;
                }
                if (!_pdtf.DocketReloadRequiredEventHandlerInitialised)
                {
                    _pdtf.DocketReloadRequired += PutDocketTabsFragment_DocketReloadRequired;
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _scope?.Dispose();

            if (_pdtf is not null)
            {
                if (_pdtf.LocationLockedEventHandlerInitialised)
                {
                    _pdtf.LocationLockedEvent -= PutDocketTabsFragment_LocationLockedEvent;
                }
                if (_pdtf.LocationUnlockedEventHandlerInitialised)
                {
                    _pdtf.LocationUnlockedEvent -= PutDocketTabsFragment_LocationUnlockedEvent;
                }
                if (_pdtf.DocketReloadRequiredEventHandlerInitialised)
                {
                    _pdtf.DocketReloadRequired -= PutDocketTabsFragment_DocketReloadRequired;
                }
                _pdtf = null;
            }

        }

        private void PutDocketTabsFragment_LocationLockedEvent(object? sender, LockLocationOptionsActivity.LocationLockedEventArgs e)
        {
            if (_lockedLocation is not null && !string.IsNullOrWhiteSpace(e.SelectedLocation))
            {
                _lockedLocation.Text = "Location Locked: " + e.SelectedLocation;
                _lockedLocation.Visibility = Android.Views.ViewStates.Visible;
            }
        }

        private void PutDocketTabsFragment_LocationUnlockedEvent(object? sender, EventArgs e)
        {
            if (_lockedLocation is not null)
            {
                _lockedLocation.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        /// <summary>
        /// The reload is not awaited because event handlers return void. Exceptions inside the
        /// query's try block are still reported by its catch.
        /// </summary>
        private void PutDocketTabsFragment_DocketReloadRequired(object? sender, EventArgs e)
        {
            _ = QueryPutDocketAsync();
        }


        protected async override void OnStart()
        {
            base.OnStart();

            if (_firstDisplay)
            {
                _firstDisplay = false;

                await QueryPutDocketAsync();
            }
        }

        public async Task QueryPutDocketAsync()
        {
            DebugLogWriter.Instance.WriteLog("PutDocketActivity.QueryJobDetails - docketNumber:" + _docketNumber);

            ShowSearchingDialog();
            // Snapshot of the token that ShowSearchingDialog just stamped. Cancelling clears
            // _searchDate, and a newer query restamps it, so a late response no longer matches and
            // is dropped, as is one that arrives after OnDestroy has released the fragment.
            string searchPress = string.Copy(_searchDate);


            try
            {

                var rest = new RestServiceFunctions();

                docket = await rest.QueryPutDocket(_docketNumber!);


                // The spinner is dismissed before the staleness check so it closes even when the
                // response is dropped. The second call in finally then does nothing.
                DismissSearchDialog();

                if (_pdtf is null || !_searchDate.Equals(searchPress))
                {
                    string s = $"PutDocketActivity.QueryJobDetails - Response Received IS STALE. _search={_searchDate} : check:{searchPress}";
                    DebugLogWriter.Instance.WriteLog(s);
                    return;
                }
                // have we any details returned?
                if (docket is null)
                {
                    PlaySound.PlayNotification(this, Resource.Raw.beep47_short_temp_error, false);

                    // Pressing OK on this dialog leaves the activity through OkDialogButtonClick.
                    HelperFunctions.ShowInfoDialog(this, "Response Error", $"Response Code:{rest.LastResponseCode}{System.Environment.NewLine}Reason:{rest.LastResponseReason}", OkDialogButtonClick);

                    return;
                }

                if (!string.IsNullOrWhiteSpace(docket!.ErrorMessage))
                {
                    // If the error returns as serious then stop all forward movement
                    GoBack(docket.ErrorMessage);
                    return;
                }

                // WMS settings are fetched only for debtor-owned dockets. For any other owner, a
                // succeeded result holding null is used, so the check below passes and
                // InitialiseDocket receives null settings.
                var customerSettings = docket.AccountOwnerRecordTypeId == RecordType.Debtor.Id
                    ? await _debtorApiService!.GetDebtorWmsSettingsAsync(docket.AccountOwnerId)
                    : Obdero.Client.Infrastructure.DTClasses.DTResult<Obdero.Contracts.Frontend.Debtors.GetWmsSettings.IDebtorWmsSettings>.Succeed(null);
                // Checked again because the activity can be destroyed while the settings call is
                // awaited, and OnDestroy sets _pdtf to null.
                if (_pdtf is null)
                    return;

                if (!customerSettings.HasSucceeded)
                {
                    // The errors are joined one per line under a fixed first line; for example,
                    // one error "Timeout" gives "Failed to load customer settings." followed by
                    // "Timeout".
                    GoBack(string.Join(System.Environment.NewLine, customerSettings.Errors.Prepend("Failed to load customer settings.")));
                    return;
                }

                // Cancelled dockets hide the tabs and skip InitialiseDocket. Any status other than
                // active or cancelled rebuilds the tabs with false before initialising. Active
                // dockets keep the current tabs.
                if (docket.Status == VELVATRO.DTO.SmartSCAN.DocketStatus.enumCancelled)
                {
                    _pdtf.HideTabs();
                }
                else if (docket.Status != VELVATRO.DTO.SmartSCAN.DocketStatus.enumActive)
                {
                    _pdtf.RecreateTabs(false);
                }

                if (docket.Status != VELVATRO.DTO.SmartSCAN.DocketStatus.enumCancelled)
                {
                    _pdtf.InitialiseDocket(docket, customerSettings.Value!);
                }

                // The license plate from the intent is queried on the first load that finds the
                // docket active. It is then cleared so later reloads do not query it again.
                if (docket.Status == VELVATRO.DTO.SmartSCAN.DocketStatus.enumActive && !string.IsNullOrWhiteSpace(_licensePlate))
                {
                    _pdtf.QueryScannedLicensePlate(_licensePlate);
                    _licensePlate = "";
                }

            }
            catch (Exception exc)
            {
                // Any exception from the server call, the settings call or the fragment calls is
                // logged as a line and as a full exception, then shown in a dialog whose dismissal
                // keeps the activity open.
                PlaySound.PlayNotification(this, Resource.Raw.beep47_short_temp_error, false);

                string s = $"PutDocketActivity.QueryJobDetails [{_docketNumber}]";
                DebugLogWriter.Instance.WriteLog(s + " Exception:" + exc.Message);
                DebugLogWriter.Instance.WriteExceptionLog(s, exc);

                HelperFunctions.ShowInfoDialog(this, "Exception", $"PutDocketActivity QueryJobDetails{System.Environment.NewLine}{exc.Message}", null);

                return;
            }
            finally
            {
                DismissSearchDialog();
            }
        }

        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            GoBack(null);
        }


        protected override async void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent? data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The request code chooses the fragment method. Codes 4 and 1 both read the "SSCC"
            // extra but go to different handlers, and 11 reads "Serial"; any other code with an OK
            // result is ignored.
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case 4:
                        {
                            var sscc = data!.GetStringExtra("SSCC");
                            await _pdtf.ScannedGs1SsccAsync(sscc!);
                        }
                        break;
                    case 1:
                        {
                            var sscc = data!.GetStringExtra("SSCC");
                            await _pdtf.PutProductLicenseSelectedAsync(sscc!);
                        }
                        break;
                    case 11:
                        {
                            await _pdtf.SetPutProductSerialAsync(data!.GetStringExtra("Serial")!);
                        }
                        break;
                }
            }
            else if (resultCode == 0)
            {
                // A cancelled result (code 0) carries no data; it only tells the fragment to
                // resume its workflow.
                _pdtf.PutDocketActivityResumeWorkFlow();
            }
        }

        public void ShowScanningTab()
        {
            _pdtf.ShowScanningTab();
        }

        public void ShowServicesTab()
        {
            _pdtf.ShowServicesTab();
        }

        /// <summary>
        /// Walks products in order and returns the first child whose serial and batch match
        /// ignoring case, and whose GTIN-8, GTIN-13 or GTIN-14 equals the identifier exactly, or
        /// whose parent's product code does. For example, serial "ab1" matches a child holding
        /// "AB1". It returns null when nothing matches and requires docket to be loaded.
        /// </summary>
        public Obdero.WebAPI.DTO.SmartSCAN.WMS.DTOPutChildItem? FindLegacyLabelLicensePlate(string productIdentifier, string batch, string serial)
        {
            foreach (var pi in docket!.Products)
            {
                var childItem = pi.ChildItems.Where(p => p.Serial.ToLower() == serial.ToLower()
                                                && p.Batch.ToLower() == batch.ToLower()
                                                && (p.Gtin8 == productIdentifier || p.Gtin13 == productIdentifier || p.Gtin14 == productIdentifier || pi.ProductCode == productIdentifier)
                ).FirstOrDefault();

                if (childItem is not null)
                {
                    return childItem;
                }
            }
            return null;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }

        public override void OnBackPressed()
        {
            GoBack(null);
        }

        /// <summary>
        /// With a message, leaving waits for the error dialog's button; with null or blank, it
        /// happens at once. base.OnBackPressed is called directly so the overridden OnBackPressed
        /// is not re-entered.
        /// </summary>
        public void GoBack(string errMsg)
        {
            OverridePendingTransition(Resource.Animation.slide_pop_in_left, Resource.Animation.slide_pop_out_right);

            if (!string.IsNullOrWhiteSpace(errMsg))
            {
                HelperFunctions.ShowInfoDialog(this, "Error", errMsg, (sender, e) =>
                {
                    base.OnBackPressed();
                });
                return;
            }

            base.OnBackPressed();
        }


        private void ShowSearchingDialog()
        {
            // Each call restamps the token from the current time, so a query that started earlier
            // holds a snapshot that no longer matches.
            _searchDate = DateTime.Now.ToString("yyymmddHHmmssffff");
            _searchingDialog = new ProgressDialog(this)
            {
                Indeterminate = true,
            };

            _searchingDialog.SetMessage("Searching ...");
            _searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            // Cancelable so a slow query can be abandoned; the cancel handler clears the token.
            _searchingDialog.SetCancelable(true);
            _searchingDialog.CancelEvent += OnSearchDialogCancelEvent;
            _searchingDialog.Show();
        }

        private void OnSearchDialogCancelEvent(object sender, EventArgs e)
        {
            DebugLogWriter.Instance.WriteLog("PutDocketActivity.OnSearchDialogCancelEvent.");
            // The running query's snapshot is a non-empty timestamp, so after this it can never
            // match, and its response is discarded.
            _searchDate = "";
            DismissSearchDialog();
        }

        /// <summary>
        /// Setting the field to null makes repeat calls do nothing, which lets QueryPutDocketAsync
        /// call this both in the try body and in finally.
        /// </summary>
        private void DismissSearchDialog()
        {
            if (_searchingDialog is not null)
            {
                _searchingDialog.Dismiss();
                _searchingDialog.Dispose();
                _searchingDialog = null;
            }
        }
    }
}
