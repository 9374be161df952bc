/*
 * Carries one replenishment job and can pass through an Android Parcel. WriteToParcel and the
 * Parcel constructor handle the same twelve values in the same order. The exported CREATOR field
 * lets Android rebuild instances through that constructor.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;
using Java.Lang;

namespace SmartSCAN.UIClasses
{
    /// <summary>
    /// Implementing IParcelable on a Java.Lang.Object subclass lets instances be placed in Android
    /// bundles and intents.
    /// </summary>
    public class UIReplenishmentJob : Java.Lang.Object, IParcelable
    {
        public int Id { get; set; }
        public string Number { get; set; }

        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }

        public int TargetBaseQuantity { get; set; }

        public int TargetProductUomId { get; set; }
        public string TargetProductUomName { get; set; }
        public int TargetProductUomBaseConversion { get; set; }

        public int StorageBinId { get; set; }
        public string StorageBinFullName { get; set; }

        public string LicensePlateNumber { get; set; }

        /// <summary>
        /// Used for normal construction; the Parcel overload is only for rebuilding.
        /// </summary>
        public UIReplenishmentJob()
        {
        }

        /// <summary>
        /// Reads must mirror WriteToParcel exactly: int, string, int, string, string, int, int,
        /// string, int, int, string, string. Any change in order or type on one side corrupts every
        /// later field on the other.
        /// </summary>
        public UIReplenishmentJob(Parcel parcel)
        {
            Id = parcel.ReadInt();
            Number = parcel.ReadString();

            ProductId = parcel.ReadInt();
            ProductCode = parcel.ReadString();
            ProductDescription = parcel.ReadString();

            TargetBaseQuantity = parcel.ReadInt();
            TargetProductUomId = parcel.ReadInt();
            TargetProductUomName = parcel.ReadString();
            TargetProductUomBaseConversion = parcel.ReadInt();

            StorageBinId = parcel.ReadInt();
            StorageBinFullName = parcel.ReadString();
            LicensePlateNumber = parcel.ReadString();
        }

        public int DescribeContents()
        {
            // Zero signals that the parcel carries no special objects such as file descriptors.
            return 0;
        }

        /// <summary>
        /// Any property added to the class must be written here and read in the Parcel constructor
        /// at the same position.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(Id);
            dest.WriteString(Number);

            dest.WriteInt(ProductId);
            dest.WriteString(ProductCode);
            dest.WriteString(ProductDescription);

            dest.WriteInt(TargetBaseQuantity);
            dest.WriteInt(TargetProductUomId);
            dest.WriteString(TargetProductUomName);
            dest.WriteInt(TargetProductUomBaseConversion);

            dest.WriteInt(StorageBinId);
            dest.WriteString(StorageBinFullName);
            dest.WriteString(LicensePlateNumber);
        }

        /// <summary>
        /// One shared creator instance; its lambda routes every rebuild through the Parcel
        /// constructor.
        /// </summary>
        private static readonly GenericParcelableCreator<UIReplenishmentJob> _creator
         = new GenericParcelableCreator<UIReplenishmentJob>((parcel) => new UIReplenishmentJob(parcel));

        /// <summary>
        /// Android looks up a static field named CREATOR; this attribute exposes the method's
        /// result under that name.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<UIReplenishmentJob> GetCreator()
        {
            return _creator;
        }
    }
}
