/*
 * Fetches the missing items for the current load. It reads the load from the shared database
 * instance and passes the load's id, number and type to the base class query, together with a
 * display label.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using VELVATRO.DTO.SmartSCAN;

namespace SmartSCAN
{
    [Activity(Label = "MissingItemsActivity", Theme = "@style/ActivityTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ManifestMissingItemsActivity : BaseMissingItemsActivity
    {
        public async Task QueryMissingItemsAsync()
        {
            var currentLoad = Database.Instance.CurrentLoad;
            // Runsheets are labelled runsheets; all other types, or no load, are labelled manifests.
            var loadType = currentLoad?.type == ManifestScanType.Runsheet ? "Runsheet" : "Manifest";
            // When there is no current load, the null-conditional reads pass a null id, number and
            // type, and the label falls back to "Manifest".
            await QueryMissingItemsAsync(currentLoad?.id,
                currentLoad?.number,
                currentLoad?.type,
                loadType).ConfigureAwait(true);
        }
    }
}
