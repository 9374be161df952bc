/*
 * Shows, for one record, the consignments that come back from a missing-items query. It binds an
 * expandable list to a MissingItemsExpandableParent adapter and gives subclasses
 * QueryMissingItemsAsync to call. That method clears the list, shows a cancellable spinner,
 * fetches results through RestServiceFunctions and loads them into the adapter, expanding each
 * group that has children. Failures go to HandleQueryMissingItemsException. The finally block
 * dismisses the spinner whichever way the query ends. The dialog field is shared state:
 * ShowSearchingDialog creates it, and DismissSearchDialog, reached from both the finally block and
 * the cancel handler, nulls it so that a second dismiss does nothing.
 */
namespace SmartSCAN
{
    using System;
    using System.Threading.Tasks;
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using VELVATRO.DTO;
    using VELVATRO.DTO.SmartSCAN;

    public abstract class BaseMissingItemsActivity : Activity
    {
        protected ExpandableListView _parentExpandable;
        protected MissingItemsExpandableParent _listAdapter;
        protected TextView _queryStatus;
        protected string _searchDate = "";
        protected ProgressDialog _searchingDialog;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.SetContentView(Resource.Layout.MissingItems);

            // Setup the parent expandable list
            this._parentExpandable = this.FindViewById<ExpandableListView>(Resource.Id.lvConsignments);
            // The adapter receives the list view as well as the activity.
            this._listAdapter = new MissingItemsExpandableParent(this, this._parentExpandable);

            this._parentExpandable.SetAdapter(this._listAdapter);

            this._queryStatus = this.FindViewById<TextView>(Resource.Id.queryStatusLbl);
            this._queryStatus.Text = "";
        }

        public override void OnBackPressed()
        {
            this.Finish();
            base.OnBackPressed();
        }

        protected override void OnResume()
        {
            base.OnResume();
            HelperFunctions.HideSoftInput(this);
        }

        /// <summary>
        /// type is only a label for the status text and log; for example, type "Trip" with number
        /// "T42" shows "Querying Trip: T42". A query runs only when currentId has a value and
        /// currentNumber is not blank; otherwise the status reads "No Trip To Query" and no request
        /// is made.
        /// </summary>
        protected async Task QueryMissingItemsAsync(int? currentId, string currentNumber, ManifestScanType? scanType, string type)
        {
            try
            {
                // Clearing first means a skipped or failed query leaves an empty list rather than
                // the previous results.
                this._listAdapter.ClearConsignmentList();

                if (currentId != null && !string.IsNullOrWhiteSpace(currentNumber))
                {
                    this._queryStatus.Text = $"Querying {type}: {currentNumber}";
                    this.ShowSearchingDialog();
                    await this.QueryMissingItemsApiAsync(currentId.Value, currentNumber, scanType.Value, type);
                }
                else
                {
                    this._queryStatus.Text = $"No {type} To Query";
                }
            }
            catch (Exception ex)
            {
                // The number goes into the error context only when an id was present, so without
                // one the context reads "MissingItems []".
                this.HandleQueryMissingItemsException(ex, currentId.HasValue ? currentNumber : "");
            }
            finally
            {
                // This also runs on the branch that never showed a dialog; DismissSearchDialog
                // copes with the null field.
                this.DismissSearchDialog();
            }
        }

        private async Task QueryMissingItemsApiAsync(int currentId, string currentNumber, ManifestScanType scanType, string type)
        {
            RestServiceFunctions restServiceFunctions = new RestServiceFunctions();

            DebugLogWriter.Instance.WriteLog($"Query Missing Items. {type} {currentNumber}");

            System.Collections.Generic.List<ConsignmentMissingItems> results =
                await restServiceFunctions.QueryMissingItemsAsync(currentId, currentNumber, scanType);

            if (results != null)
            {
                // For example, 3 consignments give "3 Consignments returned".
                this._queryStatus.Text = results.Count + " Consignments returned";
                this._listAdapter.ConsignmentMissingItemsList = results;
                this._listAdapter.NotifyDataSetChanged();

                // This runs after NotifyDataSetChanged so GroupCount reflects the new list; groups
                // with zero children stay collapsed.
                for (int i = 0; i < this._listAdapter.GroupCount; i++)
                {
                    if (this._listAdapter.GetChildrenCount(i) > 0)
                    {
                        this._parentExpandable.ExpandGroup(i);
                    }
                }
            }
            else
            {
                this._queryStatus.Text = "No response object";
            }
        }

        /// <summary>
        /// The error sound plays before the shared handler deals with the exception, using the
        /// "MissingItems [number]" context.
        /// </summary>
        protected void HandleQueryMissingItemsException(Exception ex, string number)
        {
            PlaySound.PlayNotification(this, Resource.Raw.Error);

            string context = $"MissingItems [{number}]";
            HelperFunctions.HandleQueryException(ex, context, null, this);
        }

        protected void ShowSearchingDialog()
        {
            // The cancel handler resets this timestamp to "".
            this._searchDate = DateTime.Now.ToString("yyymmddHHmmssffff");
            this._searchingDialog = new ProgressDialog(this);
            this._searchingDialog.SetMessage("Searching ...");
            this._searchingDialog.Indeterminate = true;
            this._searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            // Cancelling fires CancelEvent, which only clears _searchDate and closes the dialog;
            // the awaited query in QueryMissingItemsAsync carries on, and its results are still
            // loaded into the list.
            this._searchingDialog.SetCancelable(true);
            this._searchingDialog.CancelEvent += this.OnSearchDialogCancelEvent;
            this._searchingDialog.Show();
        }

        private void OnSearchDialogCancelEvent(object sender, EventArgs e)
        {
            DebugLogWriter.Instance.WriteLog(this.GetType().Name + ".OnSearchDialogCancelEvent.");

            this._searchDate = "";

            this.DismissSearchDialog();
        }

        protected void DismissSearchDialog()
        {
            // The null check and the reset below make dismissal idempotent, since both the cancel
            // handler and the query's finally block can call it.
            if (this._searchingDialog != null)
            {
                this._searchingDialog.Dismiss();
                this._searchingDialog.Dispose();
                this._searchingDialog = null;
            }
        }
    }
}
