/*
 * Shows the service charge lines of one docket in a list. OnCreate reads the docket id from the
 * launching intent and opens a dependency-injection scope, and the scope's docket service fetches
 * the charges. The charges become DocketServiceLine rows sorted by ServiceChargeId. Those rows,
 * the scope's service provider and the docket id are handed to DocketServicesListAdapter. The
 * scope lives as long as the activity and is disposed in OnDestroy. On a failed response or an
 * exception, the user sees a dialog, the error is logged and the list stays empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Obdero.Client.Infrastructure.Services.Api.Dockets;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses;
using Microsoft.Extensions.DependencyInjection;

namespace SmartSCAN
{
    [Activity(Label = "DocketServiceChargeActivity", Theme = "@style/ActivityTheme")]
    public class DocketServiceChargeActivity : AppCompatActivity
    {
        private RecyclerView _listView;
        public Bundle SavedInstanceState;
        private List<DocketServiceLine> _docketServiceLine = new List<DocketServiceLine>();
        private IDocketService _docketApiService;
        private int _docketId;
        private IServiceScope _serviceScope;

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Disposing the scope also disposes the scoped services resolved from it, including
            // those reachable through the provider handed to the adapter, so it must happen only
            // when the activity is gone.
            _serviceScope.Dispose();
        }

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A missing "DocketId" extra yields 0, and that 0 is passed unchanged to the service
            // call.
            _docketId = Intent.GetIntExtra("DocketId", default(int));

            _serviceScope = Startup.CreateScope();
            var serviceProvider = _serviceScope.ServiceProvider;

            _docketApiService = _serviceScope.ServiceProvider.GetRequiredService<IDocketService>();

            SetContentView(Resource.Layout.DocketServiceCharge);

            CreateControls();

            // OnCreate is async void, so the layout manager and adapter are attached only after
            // loading finishes. LoadServicesListAsync catches its own failures and then returns an
            // empty list, so the adapter is still created.
            _docketServiceLine = await LoadServicesListAsync();

            _listView.SetLayoutManager(new LinearLayoutManager(this));
            DocketServicesListAdapter adapter = new DocketServicesListAdapter(this, _docketServiceLine, serviceProvider, _docketId);
            _listView.SetAdapter(adapter);
        }

        public override void OnBackPressed()
        {
            Finish();
            base.OnBackPressed();
        }

        private void CreateControls()
        {
            _listView = FindViewById<RecyclerView>(Resource.Id.docketServiceListView);
        }

        public async System.Threading.Tasks.Task<List<DocketServiceLine>> LoadServicesListAsync()
        {
            var docketServiceLines = new List<DocketServiceLine>();

            try
            {
                var response = await _docketApiService.GetDocketServiceChargesAsync(_docketId, true, default);

                if (response.HasSucceeded)
                {
                    // Each row starts with OriginalQuantity equal to Quantity. Rows are ordered by
                    // ServiceChargeId, so charges 7, 2, 5 appear as 2, 5, 7.
                    docketServiceLines.AddRange(
                        response.Value.DocketServiceCharges.OrderBy(dsl => dsl.ServiceChargeId).Select(dsl =>
                        new DocketServiceLine
                        {
                            Code = dsl.Code,
                            Description = dsl.Description,
                            ServiceChargeId = dsl.ServiceChargeId,
                            Quantity = dsl.Quantity,
                            OriginalQuantity = dsl.Quantity,
                            Mandatory = dsl.Mandatory
                        }));
                }
                else
                {
                    // All error strings from the response are joined one per line in both the
                    // dialog and the log entry.
                    HelperFunctions.ShowInfoDialog(this, "Error Getting Service Charges",
                    string.Join(System.Environment.NewLine, response.Errors), null);

                    DebugLogWriter.Instance.WriteLog("Error in Getting Service Charges: "
                     + string.Join(System.Environment.NewLine, response.Errors));
                }
            }
            catch (Exception ex)
            {
                HelperFunctions.ShowInfoDialog(this,
                "Error Getting Service Charges",
                ex.Message, null);

                DebugLogWriter.Instance.WriteExceptionLog("DocketServiceChargeActivity.LoadServiceListAsync", ex);
            }

            return docketServiceLines;
        }
    }
}
