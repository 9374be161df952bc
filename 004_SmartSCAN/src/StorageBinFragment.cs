using Android.OS;
using Android.Views;
using Android.Widget;

namespace SmartSCAN
{
    /// <summary>
    /// Shown in HomeFragment after a bin scan: the bin's name and its stock, grouped by product,
    /// from Database.Instance.LastScannedBin.
    /// </summary>
    public class StorageBinFragment : Android.Support.V4.App.Fragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.StorageBinLayout, container, false);
            var bin = Database.Instance.LastScannedBin;

            view.FindViewById<TextView>(Resource.Id.locationValue).Text = bin.FullName;
            view.FindViewById<ExpandableListView>(Resource.Id.binStockList).SetAdapter(new BinStockExpandableAdapter(Activity, bin));

            return view;
        }
    }
}
