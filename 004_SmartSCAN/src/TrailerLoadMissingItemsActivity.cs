/*
 * Queries missing items for the trailer load currently held in
 * Database.Instance.CurrentTrailerLoad, passing its id, number, type and resolved load type name
 * to the base class overload.
 */
using VELVATRO.DTO.SmartSCAN.Freight;
using System;
using System.Threading.Tasks;
using Android.Views;
using Android.App;
using Java.Lang;

namespace SmartSCAN
{
    [Android.App.Activity(
        Label = "TrailerLoadMissingItemsActivity", 
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, 
        Theme = "@style/ActivityTheme")]
    public class TrailerLoadMissingItemsActivity : BaseMissingItemsActivity
    {
        public async Task QueryMissingItemsAsync()
        {
            DTOTrailerLoad activeTrailerLoad = Database.Instance.CurrentTrailerLoad;

            // Null-conditional reads let a null current load pass nulls through instead of
            // throwing here.
            string loadTypeName = HelperFunctions.ResolveLoadTypeName(activeTrailerLoad?.LoadType);

            await QueryMissingItemsAsync(
                activeTrailerLoad?.id, 
                activeTrailerLoad?.number,
                activeTrailerLoad?.type,
                loadTypeName);
        }

    }
}
