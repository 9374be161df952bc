/*
 * Lets the user look up a consignment barcode and pick one of its detail lines to apply license
 * plates to. QueryBarcode is registered with the base class, fetches the consignment's detail
 * lines from the REST service and hands them to HandleQueryResponse, which replaces the list
 * adapter. Tapping a row stores that line in Database.Instance.CurrentlySelectedDetailLine and
 * then opens LicensePlatesToDetailLineActivity, which reads that value in a field initializer. The
 * scanner is disabled while a query runs and re-enabled in every finally block and by the OK
 * dialog button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Com.Symbol.Emdk.Barcode;
using VELVATRO.DTO;

namespace SmartSCAN
{
  [Activity(Label = "ApplyLicensePlatesToDetailLinesActivity", Theme = "@style/ActivityTheme")]
  public class ApplyLicensePlatesToDetailLinesActivity : ScanEntryActivityBase
  {
    private ListView DetailLineSearchList;

    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      SetContentView(Resource.Layout.licenseplate_detailline_query);

      // QueryBarcode is passed to the base class as the handler for barcode entry; it reads
      // _barcodeEntry, which the base class supplies.
      InitialiseAbstract(savedInstanceState, QueryBarcode);

      DetailLineSearchList = FindViewById<ListView>(Resource.Id.detailline_list);
      DetailLineSearchList.ItemClick += OnListItemClick;
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();
      // The list adapter is disposed after the base teardown, and only if one was ever set.
      DestoryAbstract();
      DetailLineSearchList.Adapter?.Dispose();
    }

    async void QueryBarcode()
    {
      // The barcode is captured before the await so the request uses the value present when the
      // query started.
      string barcode = _barcodeEntry.Text;
      try
      {
        HideSoftInput();
        DisableScanner();
        ShowSearchingDialog();

        var rest = new RestServiceFunctions();
        List<JobDetailLine> list = await rest.QueryConsignmentDetailLines(barcode);

        // The function name is passed only so the log line can show which query produced an empty
        // result.
        HandleQueryResponse(list, "QueryBarcode");
      }
      catch (Exception ex)
      {
        PlaySound.PlayNotification(this, Resource.Raw.error, false);
        HelperFunctions.HandleQueryException(ex, "ApplyLicensePlatesToDetailLinesActivity - QueryBarcode - barcode: " + _barcodeEntry.Text, OkDialogButtonClick, this);
        // The entry is cleared after a failed query so the next scan starts from an empty field.
        _barcodeEntry.Text = "";
      }
      finally
      {
        // This runs after both success and failure, so the scanner is always re-enabled once the
        // query ends.
        EnableScanner();
        DismissSearchDialog();
      }
    }

    private void HandleQueryResponse(List<JobDetailLine> list, string function)
    {
      DismissSearchDialog();
      // A null or empty result leaves the current list untouched and only shows an info dialog.
      if (list == null || !list.Any())
      {
        DebugLogWriter.Instance.WriteLog("ApplyLicensePlatesToDetailLinesActivity.HandleQueryResponse " + function + " - RESEPOSNE IS NULL");
        string message = "Sorry, no detail lines were found";
        HelperFunctions.ShowInfoDialog(this, "Apply License Plates", message, OkDialogButtonClick);
        return;
      }

      // The previous adapter is disposed before it is replaced, so repeated queries do not leave
      // old adapters alive.
      if (DetailLineSearchList.Adapter != null)
        ((DetailLineListAdapter)DetailLineSearchList.Adapter).Dispose();

      DetailLineSearchList.Adapter = new DetailLineListAdapter(this, list);
      EnableScanner();
    }

    private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
    {
      EnableScanner();
    }

    void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
      try
      {
        // The adapter indexer maps the tapped position to its JobDetailLine.
        JobDetailLine jobDetailLine = ((DetailLineListAdapter)DetailLineSearchList.Adapter)[e.Position];
        // The selection must be stored before StartActivity, because the next activity reads it
        // when it is constructed.
        Database.Instance.CurrentlySelectedDetailLine = jobDetailLine;

        Intent intent = new Intent(this, typeof(LicensePlatesToDetailLineActivity))
            .SetFlags(ActivityFlags.ClearTask);
        StartActivity(intent);
      }
      catch (Exception ex)
      {
        PlaySound.PlayNotification(this, Resource.Raw.error, false);
        HelperFunctions.HandleGeneralException(ex, "ApplyLicensePlatesToDetailLinesActivity - OnListItemClick", OkDialogButtonClick, this);
        _barcodeEntry.Text = "";
      }
      finally
      {
        EnableScanner();
        DismissSearchDialog();
      }
    }
  }

}
