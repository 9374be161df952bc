using Android.OS;
using Android.Runtime;
using Java.Interop;
using System;

namespace SmartSCAN.UIClasses
{
    /// <summary>
    /// Parcelable snapshot of one source pallet for a replenishment job, passed between activities
    /// through intent extras. Base quantities are in base units; the summaries are display strings
    /// already formatted for the pick-put UOM.
    /// </summary>
    public class UIReplenishmentJobSource : Java.Lang.Object, IParcelable
    {
        /// <summary>
        /// Shared creator used by Android to rebuild instances from a parcel; it defers to the
        /// parcel constructor.
        /// </summary>
        private static readonly GenericParcelableCreator<UIReplenishmentJobSource> _creator = new GenericParcelableCreator<UIReplenishmentJobSource>((Parcel parcel) => new UIReplenishmentJobSource(parcel));

        #region Properties

        /// <summary>
        /// Id of the source's license plate
        /// </summary>
        public int LicensePlateId { get; set; }

        /// <summary>
        /// Number of the source's license plate
        /// </summary>
        public string LicensePlateNumber { get; set; }

        /// <summary>
        /// Quantity from the source that has been selected
        /// </summary>
        public int SelectedBaseQuantity { get; set; }

        /// <summary>
        /// Summary of the quantity selected from the source, formatted for a Pick-Put UOM
        /// </summary>
        public string SelectedQuantitySummary { get; set; }

        /// <summary>
        /// Quantity from the source that is available for replenishment
        /// </summary>
        public int AvailableBaseQuantity { get; set; }

        /// <summary>
        /// Summary of the quantity available from the source, formatted for a Pick-Put UOM
        /// </summary>
        public string AvailableQuantitySummary { get; set; }

        /// <summary>
        /// Quantity of the source that SmartSTOCK suggests using to fulfil the replenishment
        /// </summary>
        public int SuggestedBaseQuantity { get; set; }

        /// <summary>
        /// Summary of the suggested quantity from the source, formatted for a Pick-Put UOM
        /// </summary>
        public string SuggestedQuantitySummary { get; set; }

        /// <summary>
        /// Full name of the storage bay that the source's license plate is in
        /// </summary>
        public string StorageBinFullName { get; set; }

        /// <summary>
        /// UOM base conversion used to express pick/put quantities. For example, if the pick-put UOM is Boxes of 12, this would
        /// be 12.
        /// </summary>
        public int PickPutProductUomBaseConversion { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Needed alongside the parcel constructor so instances can be built and filled through the
        /// property setters.
        /// </summary>
        public UIReplenishmentJobSource()
        {
        }

        /// <summary>
        /// Reads fields in exactly the order WriteToParcel writes them; parcels carry no field
        /// names, so any change in order or type on either side shifts every later value.
        /// </summary>
        public UIReplenishmentJobSource(Parcel parcel)
        {
            LicensePlateId = parcel.ReadInt();
            LicensePlateNumber = parcel.ReadString();
            SelectedBaseQuantity = parcel.ReadInt();
            SelectedQuantitySummary = parcel.ReadString();
            AvailableBaseQuantity = parcel.ReadInt();
            AvailableQuantitySummary = parcel.ReadString();
            SuggestedBaseQuantity = parcel.ReadInt();
            SuggestedQuantitySummary = parcel.ReadString();
            StorageBinFullName = parcel.ReadString();
            PickPutProductUomBaseConversion = parcel.ReadInt();
        }

        #endregion

        #region Parcelable

        public int DescribeContents()
        {
            // No file descriptors are written, so no special content flags are reported.
            return 0;
        }

        /// <summary>
        /// Write order must match the parcel constructor field for field: int, string, int, string,
        /// int, string, int, string, string, int.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(LicensePlateId);
            dest.WriteString(LicensePlateNumber);
            dest.WriteInt(SelectedBaseQuantity);
            dest.WriteString(SelectedQuantitySummary);
            dest.WriteInt(AvailableBaseQuantity);
            dest.WriteString(AvailableQuantitySummary);
            dest.WriteInt(SuggestedBaseQuantity);
            dest.WriteString(SuggestedQuantitySummary);
            dest.WriteString(StorageBinFullName);
            dest.WriteInt(PickPutProductUomBaseConversion);
        }

        /// <summary>
        /// Exposed to Java as the static CREATOR field that Android looks up when unparcelling this
        /// type.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<UIReplenishmentJobSource> GetCreator()
        {
            return _creator;
        }

        #endregion
    }
}
