/*
 * Lists pending replenishment jobs for the current warehouse, grouped by movement date, and opens
 * a job when a row is tapped or its number is scanned. OnCreate creates a service scope, wires up
 * the scan entry and the list, then loads the jobs. OnDestroy disposes that scope. A load fills
 * both the expandable list adapter and a flat job list that scans are matched against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared.Enums.Inventory.ReplenishmentJobs;

using Microsoft.Extensions.DependencyInjection;

using SmartSCAN.Activities.Adapters;
using SmartSCAN.UIClasses;

namespace SmartSCAN.Activities.WMS
{
	[Activity(WindowSoftInputMode = SoftInput.StateHidden, Theme = "@style/ActivityTheme")]
	public class ReplenishmentJobsListActivity : ScanEntryActivityBase
	{
		private List<UIReplenishmentJob> _replenishmentJobs;
		private ExpandableListView _jobList;
		private ReplenishmentJobsAdapter _adapter;
		private ProgressDialog _progressDialog;
		private IServiceScope _scope;
		private IReplenishmentJobService _replenishmentJobService;


		protected override async void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.activity_replenishment_jobs_list);

			DebugLogWriter.Instance.WriteLog("ReplenishmentJobsListActivity.OnCreate");

			// The job service is resolved from this scope, so its lifetime ends when the scope is
			// disposed in OnDestroy.
			_scope = Startup.CreateScope();
			_replenishmentJobService = _scope.ServiceProvider.GetRequiredService<IReplenishmentJobService>();

			// The callback reads whatever text is in _barcodeEntry when it fires and hands it to
			// HandleBarcodeScanned.
			InitialiseAbstract(savedInstanceState, new Action(() => {
				HandleBarcodeScanned(_barcodeEntry.Text);
			}));

			_jobList = FindViewById<ExpandableListView>(Resource.Id.replenishment_job_list_jobs);
			_jobList.ChildClick += HandleJobListChildClick;

			// The adapter is given _jobList so that ExpandGroupsWithDate can expand groups on it
			// directly.
			_adapter = new ReplenishmentJobsAdapter(this, _jobList);
			_jobList.SetAdapter(_adapter);

			// Loading runs only after the adapter is attached, because the load ends by swapping
			// data into _adapter.
			await LoadReplenishmentJobsAsync();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// Dismissing here covers the case where the activity is destroyed while a load is
			// still showing its dialog.
			HelperFunctions.DismissProgressDialog(ref _progressDialog);
			_scope.Dispose();
		}

		#region Event Handling

		private void HandleBarcodeScanned(string barcode)
		{
			// The scanner stays disabled while a scan is handled. It is re-enabled afterwards, and
			// the entry is cleared so the next scan starts from empty text.
			DisableScanner();

			// Before a load finishes, or after a load fails, _replenishmentJobs is null, so every
			// scan falls through to not found. Matching ignores case, so "rj001" finds a job
			// numbered "RJ001".
			UIReplenishmentJob foundJob = _replenishmentJobs?.FirstOrDefault(job => job.Number.Equals(barcode, StringComparison.OrdinalIgnoreCase));
			if (foundJob != null)
			{
				OpenReplenishmentJob(foundJob);
			}
			else
			{
				PlaySound.PlayNotification(this, Resource.Raw.error, false);
				HelperFunctions.ShowInfoDialog(this, "Relocation Job Not Found", $"The scanned barcode '{barcode}' did not match any of the loaded Replenishment Jobs.");
			}

			EnableScanner();
			_barcodeEntry.Text = "";
		}

		private void HandleJobListChildClick(object sender, ExpandableListView.ChildClickEventArgs e)
		{
			PlaySound.PlayNotification(this, Resource.Raw.success, false);
			// The group and child positions from the event index into the adapter's current
			// grouped list.
			UIReplenishmentJob replenishmentJob = _adapter.GetReplenishmentJob(e.GroupPosition, e.ChildPosition);
			OpenReplenishmentJob(replenishmentJob);
		}

		#endregion

		#region Private Methods

		private void OpenReplenishmentJob(UIReplenishmentJob replenishmentJob)
		{
			Intent intent = new Intent(this, typeof(ReplenishmentJobActivity));
			ReplenishmentJobActivity.PutIntentData(intent, replenishmentJob);
			StartActivity(intent);
		}

		private async Task LoadReplenishmentJobsAsync()
		{
			_progressDialog = HelperFunctions.ShowProgressDialog(this, "Loading Replenishment Jobs...");

			// Only the current warehouse and the Pending status are used as filters, and every
			// other search criterion is left null.
			IResult<DTDetailedReplenishmentJobCollection> result = await _replenishmentJobService.SearchReplenishmentJobsAsync(null, null, new int[] { Database.Instance.WarehouseId }, null, null, null, new ReplenishmentJobStatus[] { ReplenishmentJobStatus.Pending });

			if (!result.HasSucceeded)
			{
				PlaySound.PlayNotification(this, Resource.Raw.error, false);
				// The header line is placed before the service errors. For example, an error list
				// of ["Timeout"] is shown as "Failed to get Replenishment Jobs." followed by
				// "Timeout" on the next line.
				HelperFunctions.ShowInfoDialog(this, "Failed to get Jobs", string.Join(System.Environment.NewLine, result.Errors.Prepend("Failed to get Replenishment Jobs.")));
				// On failure the adapter and _replenishmentJobs are left as they were, so the
				// dialog must be dismissed before the early return.
				HelperFunctions.DismissProgressDialog(ref _progressDialog);
				return;
			}

			// Grouping on .Date drops the time of day, so jobs at 08:00 and 15:30 on the same day
			// land in one group. Groups follow the order in which each date first appears in the
			// result.
			List<UIReplenishmentJobsByMovementDate> groupedReplenishmentJobs = result.Value.ReplenishmentJobs
				.GroupBy(job => job.MovementDate.Date)
				.Select(group => new UIReplenishmentJobsByMovementDate
				{
					MovementDate = group.Key,
					ReplenishmentJobs = group.Select(job => new UIReplenishmentJob
					{
						Id = job.Id,
						Number = job.JobNumber,
						ProductId = job.ProductId,
						ProductCode = job.ProductCode,
						ProductDescription = job.ProductDescription,
						TargetBaseQuantity = job.TargetCapacityBaseQuantity,
						TargetProductUomId = job.TargetCapacityProductUomId,
						TargetProductUomName = job.TargetCapacityProductUomName,
						TargetProductUomBaseConversion = job.TargetCapacityProductUomBaseConversion,
						StorageBinId = job.StorageBinId,
						StorageBinFullName = job.StorageBinFullName,
					}).ToList()
				})
				.ToList();

			//Keep a list of all jobs for scanned barcode matching
			_replenishmentJobs = groupedReplenishmentJobs.SelectMany(group => group.ReplenishmentJobs).ToList();

			// Expanding must come after the swap, because ExpandGroupsWithDate walks the adapter's
			// new groups and expands only the one whose date is today.
			_adapter.SwapList(groupedReplenishmentJobs);
			_adapter.ExpandGroupsWithDate(DateTime.Now);

			HelperFunctions.DismissProgressDialog(ref _progressDialog);
		}

		#endregion
	}
}
