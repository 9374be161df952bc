/*
 * Shows the put-away items of the docket held by the hosting PutDocketTabbedActivity as an
 * expandable list, with products as groups and their child items beneath. OnCreate reads the
 * docket, shows the confirmed banner for complete dockets and fills the list through
 * UpdatePutawayItems. UpdatePutawayItems can also be called again with a reloaded docket.
 */
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Obdero.WebAPI.DTO.SmartSCAN.WMS;
using VELVATRO.DTO.SmartSCAN.WMS;

namespace SmartSCAN
{
    [Activity(Label = "PutDocketItemsActivity", Theme = "@style/ActivityTheme")]
    public class PutDocketItemsActivity : AppCompatActivity
    {
        private Android.Widget.ExpandableListView _parentExpandable;
        private PutProductsAdapater _adapter;
        private Android.Widget.TextView _docketConfirmed;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_putdocketitems);

            // This activity must be embedded in a PutDocketTabbedActivity whose docket is already
            // loaded; if Parent is another type, accessing docket throws a NullReferenceException.
            var docket = (Parent as PutDocketTabbedActivity)!.docket!;

            _docketConfirmed = FindViewById<Android.Widget.TextView>(Resource.Id.confirmedMessageTextview)!;
            _docketConfirmed.Visibility = docket.Status == VELVATRO.DTO.SmartSCAN.DocketStatus.enumComplete ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;

            _parentExpandable = FindViewById<Android.Widget.ExpandableListView>(Resource.Id.receivedItemsList)!;
            _parentExpandable.SetAdapter(_adapter = new PutProductsAdapater(this.BaseContext));


            UpdatePutawayItems(docket);

        }

        public override void OnBackPressed()
        {
            Finish();
            base.OnBackPressed();
        }

        public void UpdatePutawayItems(DTOPutDocket docket)
        {
            // For a cancelled docket, the title and the list keep whatever they showed before.
            if (docket.Status != VELVATRO.DTO.SmartSCAN.DocketStatus.enumCancelled)
            {

                // The total counts child items across all products; for example, two products with
                // 3 and 2 children show "Total Put Items: 5".
                int totalPutItems = docket.Products.Sum(p => p.ChildItems.Count());
                FindViewById<Android.Widget.TextView>(Resource.Id.scannedItemsTitle)!.Text = $"Total Put Items: {totalPutItems}";


                _adapter.SwapList(docket.Products);
                _parentExpandable.SmoothScrollToPosition(0);

                // Every group is collapsed after the swap, so the refreshed list starts fully
                // closed at the top.
                for (int i = 0; i <= _adapter.GroupCount - 1; i++)
                    _parentExpandable.CollapseGroup(i);

            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _parentExpandable = null;
        }


    }
}
