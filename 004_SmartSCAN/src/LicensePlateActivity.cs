/*
 * Manages one license plate of the selected detail line. Both the line and the plate are read from
 * the Database singleton when the activity is constructed, and the plate's temperature readings
 * are listed. The user can add a reading from the From and To fields, delete a reading by tapping
 * it, delete the whole plate, and set a pallet number through the barcode entry. QueryBarcode only
 * copies the entry into the plate object; the pallet number is sent to the server on Back or
 * together with an added reading. Each successful add or delete calls LoadTempsAsync, which
 * replaces the adapter. Deleting the plate or pressing Back finishes with Result.Ok, so
 * LicensePlatesToDetailLineActivity reloads its plates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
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
using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
  [Activity(Label = "LicensePlateActivity", Theme = "@style/ActivityTheme")]
  public class LicensePlateActivity : ScanEntryActivityBase
  {
    /// <summary>
    /// Field initializers run before OnCreate, so CurrentlySelectedDetailLine and
    /// CurrentlySelectedLicensePlate must already be set; LicensePlatesToDetailLineActivity sets
    /// the plate just before starting this activity.
    /// </summary>
    readonly JobDetailLine JobDetailLine = Database.Instance.CurrentlySelectedDetailLine;
    readonly JobDetailLine.LicensePlate LicensePlate = Database.Instance.CurrentlySelectedLicensePlate;
    private ListView ProductReadingListView;
    private TextView LPPRHeading;
    private EditText FromTempText;
    private EditText ToTempText;
    private Button DelButton;
    private Button AddButton;
    private ProductReadingListAdapter _productReadingListAdapater;
    /// <summary>
    /// This list is replaced by each LoadTempsAsync call, not updated in place.
    /// </summary>
    private List<DTOProductReading> ProductReadingList = new List<DTOProductReading>();

    protected override async void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      SetContentView(Resource.Layout.license_plate);

      InitialiseAbstract(savedInstanceState, QueryBarcode);

      ProductReadingListView = FindViewById<ListView>(Resource.Id.product_reading_listview);
      ProductReadingListView.ItemClick += OnListItemClick;
      LPPRHeading = FindViewById<TextView>(Resource.Id.lppr_heading);
      // The heading holds the plate barcode, and LoadTempsAsync reads this text as the plate key
      // for its request.
      LPPRHeading.Text = LicensePlate.Barcode;
      FromTempText = FindViewById<EditText>(Resource.Id.lppr_from_temp);
      // Both text handlers control AddButton, so Add is enabled only while both temperature fields
      // hold usable text.
      FromTempText.TextChanged += FromEditTextOnChanged;
      ToTempText = FindViewById<EditText>(Resource.Id.lppr_to_temp);
      ToTempText.TextChanged += ToEditTextOnChanged;
      DelButton = FindViewById<Button>(Resource.Id.lppr_del);
      DelButton.Click += OnDelButtonClick;
      AddButton = FindViewById<Button>(Resource.Id.lppr_add);
      AddButton.Click += OnAddButtonClick;

      // OnCreate is async void, so Android gets control back at this await; the scanner is enabled
      // only after the readings have loaded.
      await LoadTempsAsync();
      EnableScanner();

      //Override scanID as we want pallet number saved
      _barcodeEntry.Text = LicensePlate.PalletNumber;
    }

    public async Task LoadTempsAsync()
    {
      var rest = new RestServiceFunctions();
      // The returned list becomes the backing list of a new adapter; any previous adapter is
      // replaced without being disposed here.
      ProductReadingList = await rest.RequestLicensePlateProductReadings(LPPRHeading.Text, RestServiceFunctions.GeneratePUDMessageBody(-1, -1, -1));
      _productReadingListAdapater = new ProductReadingListAdapter(this, ProductReadingList);
      ProductReadingListView.Adapter = _productReadingListAdapater;
    }

    public override async void OnBackPressed()
    {
      try
      {
        // The pallet number is saved only when the entry is non-empty, with an empty reading list.
        // Because SetResult and Finish come after the try block, the activity closes with
        // Result.Ok whether the save returned true, returned false or threw.
        if (!String.IsNullOrEmpty(_barcodeEntry.Text))
        {
          var rest = new RestServiceFunctions();
          bool recieved = await rest.SaveLicensePlateAndProductReadings(JobDetailLine.ConsignmentID, JobDetailLine.ConsignmentNo, JobDetailLine.LineId, LicensePlate.Barcode, _barcodeEntry.Text, JobDetailLine.AddedFromSplitID, new List<DTOProductReading>());
        }
      }
      catch (Exception ex)
      {
        PlaySound.PlayNotification(this, Resource.Raw.error, false);
        HelperFunctions.HandleQueryException(ex, "LicensePlateActivity - OnBackPressed - barcode: " + _barcodeEntry.Text, OkDialogButtonClick, this);
      }
      finally
      {
        EnableScanner();
        DismissSearchDialog();
      }

      SetResult(Result.Ok);
      Finish();
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();
      DestoryAbstract();
    }

    void QueryBarcode()
    {
      // This only updates the in-memory plate; nothing is sent to the server until Back or Add.
      LicensePlate.PalletNumber = _barcodeEntry.Text;
    }

    private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
    {
      EnableScanner();
    }

    void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
      try
      {
        // The try block covers only showing the dialog. The delete runs later from the Yes
        // callback, and its Task is not awaited, so failures inside it do not reach this catch.
        HelperFunctions.DisplayAlertDialog(this, "Product Readings", "Are you sure you want to delete this Product Reading?", true, "Yes", (a, d) => DeleteProductReadingAsync(e), true, "No", null, false);
      }
      catch (Exception ex)
      {
        PlaySound.PlayNotification(this, Resource.Raw.error, false);
        HelperFunctions.HandleGeneralException(ex, "LicensePlatesToDetailLineActivity - OnListItemClick", OkDialogButtonClick, this);
      }
      finally
      {
        EnableScanner();
        DismissSearchDialog();
      }
    }

    internal async Task DeleteProductReadingAsync(AdapterView.ItemClickEventArgs e)
    {
      // The reading is looked up through the current adapter at the tapped position, so the list
      // must not have been reloaded between the tap and pressing Yes.
      DTOProductReading DTOProd = ((ProductReadingListAdapter)ProductReadingListView.Adapter)[e.Position];

      var rest = new RestServiceFunctions();
      bool recieved = await rest.DeleteProductReading(DTOProd.ProductReadingID);
      // The list is refreshed only when the server reports success; otherwise the deleted row
      // stays on screen.
      if (recieved)
        await LoadTempsAsync();
    }

    void OnDelButtonClick(object sender, EventArgs e)
    {
      HelperFunctions.DisplayAlertDialog(this, "Delete License Plate", "All associated Product Readings will be deleted\n\nAre you sure you want to delete this License Plate?",
          true, "Yes", (a, d) => DeleteLicensePlateAsync(),
          true, "No", (a, d) => { }, false);
    }

    internal async Task DeleteLicensePlateAsync()
    {
      var rest = new RestServiceFunctions();
      // The plate and its readings are deleted by barcode. Only on success does the activity close
      // with Result.Ok so the parent reloads; on false it stays open.
      bool received = await rest.DeleteLicensePlateAndProductReadings(LicensePlate.Barcode);
      if (received)
      {
        SetResult(Result.Ok);
        Finish();
      }
    }

    void FromEditTextOnChanged(object sender, TextChangedEventArgs e)
    {
      // Add is enabled only when the edited field has non-whitespace text and the other field is
      // neither blank nor ".". For example, From "5" with To "." leaves Add disabled. The edited
      // field itself is not checked for ".", so final validation is left to
      // ValidateTemperatureInput.
      AddButton.Enabled = !String.IsNullOrWhiteSpace(e.Text.ToString()) && !String.IsNullOrWhiteSpace(ToTempText.Text) && ToTempText.Text != ".";
    }

    void ToEditTextOnChanged(object sender, TextChangedEventArgs e)
    {
      AddButton.Enabled = !String.IsNullOrWhiteSpace(e.Text.ToString()) && !String.IsNullOrWhiteSpace(FromTempText.Text) && FromTempText.Text != ".";
    }

    private async void OnAddButtonClick(object sender, EventArgs e)
    {
      try
      {
        // If validation throws, the catch shows the error and the temperature fields keep their
        // text for correction.
        var (fromTemp, toTemp) = HelperFunctions.ValidateTemperatureInput(FromTempText, ToTempText);

        var rest = new RestServiceFunctions();

        DTOProductReading temp = new DTOProductReading();
        temp.ConsignmentID = LicensePlate.ConsignmentID;
        temp.BarcodedPackageID = LicensePlate.BarcodedPackageID;
        // Reading .Value throws when ConsignmentDetailLineID is null; that exception is handled by
        // the catch below.
        temp.ConsignmentDetailID = LicensePlate.ConsignmentDetailLineID.Value;
        temp.FromTempValue = fromTemp;
        temp.ToTempValue = toTemp;
        temp.TakenAt = 23;

        // The current pallet number entry is sent along with the single new reading in the same
        // save.
        bool received = await rest.SaveLicensePlateAndProductReadings(JobDetailLine.ConsignmentID, JobDetailLine.ConsignmentNo, JobDetailLine.LineId, LicensePlate.Barcode, _barcodeEntry.Text, JobDetailLine.AddedFromSplitID, new List<DTOProductReading>() { temp });
        if (received)
          await LoadTempsAsync();

        // The fields are cleared whether or not the save succeeded. Clearing them fires the text
        // handlers, which disable Add again.
        FromTempText.Text = "";
        ToTempText.Text = "";
      }
      catch (Exception ex)
      {
        PlaySound.PlayNotification(this, Resource.Raw.error, false);
        HelperFunctions.HandleQueryException(ex, "LicensePlateActivity - OnAddButtonClick - barcode: " + _barcodeEntry.Text, OkDialogButtonClick, this);
      }
      finally
      {
        EnableScanner();
        DismissSearchDialog();
      }
    }

    internal void ClearToTemp(object sender, DialogClickEventArgs args)
    {
      ToTempText.Text = "";
    }

    internal void ClearFromTemp(object sender, DialogClickEventArgs args)
    {
      FromTempText.Text = "";
    }

  }
}
