/*
 * Lists the active group picks for the current warehouse and opens the chosen one in the tabbed
 * pick docket screen. OnCreate resolves the pick docket service from a DI scope, wires the list's
 * item click and registers the barcode handler with the scanner base class. OnStart then fetches
 * the group picks, maps them to UI objects and hands them to the adapter. A tap on a row and a
 * scan of a matching label both end in OpenGroupPick, which passes the group's docket numbers and
 * label on. _groupPicks is shared by the loader and the scan handler, so a scan before a
 * successful load matches nothing.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.PickDockets;
using Obdero.Contracts.Frontend.PickDockets.GetActivePickDocketGroupLabels;
using Microsoft.Extensions.DependencyInjection;
using SmartSCAN.Activities.Adapters;
using SmartSCAN.UIClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SmartSCAN.Activities.WMS
{
    [Activity(
        Theme = "@style/ActivityTheme",
        WindowSoftInputMode = Android.Views.SoftInput.StateHidden)]
    public class GroupPickListActivity : ScanEntryActivityBase
    {
        #region Private Controls

        private ListView _groupPickList;

        #endregion

        #region Private Properties

        private GroupPickListAdapter _adapter;
        private List<UIGroupPickJob> _groupPicks;
        private ProgressDialog _progressDialog;
        private IServiceScope _scope;
        private IPickDocketService _pickDocketService;

        #endregion

        protected async override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.GroupPickList);

            // The service is resolved from a scope created for this activity instance.
            _scope = Startup.CreateScope();
            _pickDocketService = _scope.ServiceProvider.GetRequiredService<IPickDocketService>();

            // Locate our controls and setup our event handlers
            _groupPickList = FindViewById<ListView>(Resource.Id._groupPickList);
            _groupPickList.ItemClick += GroupPickList_ItemClick;

            // Setup our list
            _adapter = new GroupPickListAdapter(this);
            _groupPickList.Adapter = _adapter;

            // The scan callback reads the entry box text at scan time and passes it to
            // HandleBarcodeScanned.
            InitialiseAbstract(savedInstanceState, () => HandleBarcodeScanned(_barcodeEntry.Text));
        }

        /// <summary>
        /// Loading here rather than in OnCreate refreshes the list every time the activity starts
        /// again, such as when the user comes back from an opened group pick.
        /// </summary>
        protected async override void OnStart()
        {
            base.OnStart();

            // Load content for our list
            await LoadActiveGroupPicksAsync();
        }

        #region Change Handlers

        private void GroupPickList_ItemClick(object? sender, AdapterView.ItemClickEventArgs e)
        {
            // The clicked row position is turned into its group pick through the adapter's
            // indexer.
            var groupPick = _adapter[e.Position];
            OpenGroupPick(groupPick);
        }

        #endregion

        #region Private Methods

        private async Task LoadActiveGroupPicksAsync()
        {
            // The dialog is kept in a field so DismissProgressDialog can clear it through the ref.
            _progressDialog = HelperFunctions.ShowProgressDialog(this, "Loading Group Picks...");

            try
            {
                // Only the current warehouse ID is sent, wrapped in a one-element array.
                var groupPicksResult = await _pickDocketService.GetActiveGroupPicksAsync(
                    new[] { Database.Instance.WarehouseId });

                // On failure the previous _groupPicks and adapter contents stay as they were, and
                // the finally block still dismisses the dialog.
                if (!groupPicksResult.HasSucceeded)
                {
                    PlaySound.PlayNotification(this, Resource.Raw.beep_failed, false);
                    HelperFunctions.ShowInfoDialog(
                        this,
                        "Failed to get Group Picks",
                        string.Join(System.Environment.NewLine, groupPicksResult.Errors));

                    return;
                }

                // Each API group becomes a UIGroupPickJob, with its dockets reduced to ID and
                // number pairs; the whole list is rebuilt, not merged.
                _groupPicks = groupPicksResult.Value.PickGroups.Select(groupPick => new UIGroupPickJob()
                {
                    Label = groupPick.Label,
                    Dockets = groupPick.Dockets.Select(docket => new UIGroupPickJobDocket()
                    {
                        DocketId = docket.DocketId,
                        DocketNumber = docket.DocketNumber
                    }).ToArray()
                }).ToList();

                // Set our list contents
                _adapter.ReplaceList(_groupPicks);
            }
            finally
            {
                // Running in finally means the dialog goes away even on the early return or if the
                // service call throws.
                HelperFunctions.DismissProgressDialog(ref _progressDialog);
            }
        }

        private void HandleBarcodeScanned(string barcode)
        {
            // The label match ignores case, and with duplicate labels the first in list order
            // wins. Before the first successful load _groupPicks is null, so the null-conditional
            // makes the scan fall through to the not-found branch.
            var groupPick = _groupPicks?.FirstOrDefault(gp => gp.Label.Equals(barcode, StringComparison.OrdinalIgnoreCase));

            if (groupPick is not null) OpenGroupPick(groupPick);
            else
            {
                PlaySound.PlayNotification(this, Resource.Raw.beep_failed, false);
                HelperFunctions.ShowInfoDialog(
                    this,
                    "No Group Pick Found",
                    $"No Group Pick found matching label [{barcode}]");
            }

            // The scanner is re-enabled and the entry is cleared on both outcomes, so the next
            // scan starts empty.
            EnableScanner();
            _barcodeEntry.Text = string.Empty;
        }

        private void OpenGroupPick(UIGroupPickJob groupPick)
        {
            // Only the docket numbers and the label travel to the next screen; the docket IDs are
            // not passed.
            var action = PickDocketTabbedActivity.CreateIntentForGroupPick(
                this,
                groupPick.Dockets.Select(d => d.DocketNumber),
                groupPick.Label);

            StartActivity(action);
            OverridePendingTransition(Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out);
        }

        #endregion
    }
}
