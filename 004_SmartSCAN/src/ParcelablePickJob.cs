/*
 * Wraps a UIPickJob so it can travel through an Android Parcel. WriteToParcel writes the job's id,
 * bin id and five strings, then an allocation count followed by three ints per allocation. The
 * Parcel constructor reads the same values back in exactly that order, and the exported CREATOR
 * calls it to rebuild instances. Any field change must be made identically in both methods, or
 * every later value is read into the wrong field.
 */
using System;
using Android.OS;
using Android.Runtime;
using System.Collections.Generic;
using SmartSCAN.UIClasses;

namespace SmartSCAN
{
    public class ParcelablePickJob : Java.Lang.Object, IParcelable
    {
        public UIPickJob PickJob;

        #region IParcelable
        /// <summary>
        /// This constructor leaves PickJob null, so it must be assigned before WriteToParcel runs.
        /// </summary>
        public ParcelablePickJob()
        {

        }

        public ParcelablePickJob(Parcel parcel)
        {
            PickJob = new UIPickJob();
            PickJob.Id = parcel.ReadInt();
            PickJob.StorageBinId = parcel.ReadInt();
            PickJob.StorageBinFullName = parcel.ReadString();
            PickJob.LicensePlateNumber = parcel.ReadString();
            PickJob.ProductCode = parcel.ReadString();
            PickJob.ProductDescription = parcel.ReadString();
            PickJob.Serial = parcel.ReadString();

            List<UIPickJobAllocation> allocations = new List<UIPickJobAllocation>();

            // The count prefix tells how many triples follow. A count of 2 reads six ints:
            // allocation, docket item and docket id twice.
            var cnt = parcel.ReadInt();

            for (var i = 0; i < cnt; i++)
            {
                var allocationId = parcel.ReadInt();
                var docketItemId = parcel.ReadInt();
                var docketId = parcel.ReadInt();
                allocations.Add(new UIPickJobAllocation
                {
                    AllocationId = allocationId,
                    DocketItemId = docketItemId,
                    DocketId = docketId
                });
            }

            PickJob.Allocations = allocations;
        }

        /// <summary>
        /// Zero means the parcel holds no file descriptors.
        /// </summary>
        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(PickJob.Id);
            dest.WriteInt(PickJob.StorageBinId);
            dest.WriteString(PickJob.StorageBinFullName);
            dest.WriteString(PickJob.LicensePlateNumber);
            dest.WriteString(PickJob.ProductCode);
            dest.WriteString(PickJob.ProductDescription);
            dest.WriteString(PickJob.Serial);

            // Allocations must be non-null here, since its Count is written as the prefix the
            // reader relies on.
            dest.WriteInt(PickJob.Allocations.Count);

            foreach (var allocation in PickJob.Allocations)
            {
                dest.WriteInt(allocation.AllocationId);
                dest.WriteInt(allocation.DocketItemId);
                dest.WriteInt(allocation.DocketId);
            }
        }

        /// <summary>
        /// ExportField exposes this as the static CREATOR field that Android looks up when
        /// unparcelling.
        /// </summary>
        [Java.Interop.ExportField("CREATOR")]
        public static GenericParcelableCreator<ParcelablePickJob> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<ParcelablePickJob> _creator
            = new GenericParcelableCreator<ParcelablePickJob>((parcel) => new ParcelablePickJob(parcel));
        #endregion
    }
}
