using System.Linq;

using Android.OS;
using Android.Runtime;

using Java.Interop;
using VELVATRO.DTO.SmartSCAN.WMS;

namespace SmartSCAN.Activities.DTClasses
{
	/// <summary>
	/// Wrapper for the data returned from the relocation activity via startActivityForResult
	/// </summary>
	public class DTRelocationResult : Java.Lang.Object, IParcelable
	{
		//IParcelable requires an exported Java field called CREATOR that contains a javaified object of the IParcelable interface
		//https://developer.xamarin.com/api/type/Android.OS.IParcelable/
		[ExportField("CREATOR")]
		public static GenericParcelableCreator<DTRelocationResult> GetCreator()
		{
			// The creator rebuilds instances through the Parcel constructor, so field order there
			// must match WriteToParcel.
			return _creator;
		}
		static readonly GenericParcelableCreator<DTRelocationResult> _creator
			= new GenericParcelableCreator<DTRelocationResult>((parcel) => new DTRelocationResult(parcel));

		/// <summary>
		/// Whether the relocation actually took place or not (i.e. the user had to cancel the relocation for some reason)
		/// </summary>
		public bool RelocationPerformed { get; set; }

		/// <summary>
		/// The license plates that were relocated.
		/// </summary>
		public int[] LicensePlateIds { get; set; }

		/// <summary>
		/// License plate numbers kept in the same order as LicensePlateIds.
		/// </summary>
		public string[] LicensePlateNumbers { get; set; }

		/// <summary>
		/// The storage bin that the pallet was relocated to
		/// </summary>
		public int StorageBinId { get; set; }

		/// <summary>
		/// The storage bin name for the pallet was relocated to
		/// </summary>
		public string StorageBinFullName { get; set; }

		/// <summary>
		/// The storage type of the bin that was relocated to.
		/// If null, this information was never fetched.
		/// </summary>
		public StorageType? StorageType { get; set; }

		public DTRelocationResult()
		{
		}

		public DTRelocationResult(Parcel parcel)
		{
			// The bool is stored as an int, with 1 meaning true.
			RelocationPerformed = parcel.ReadInt() == 1;

			// Each array is preceded by its length so a correctly sized array can be allocated
			// before reading into it.
			LicensePlateIds = new int[parcel.ReadInt()];
			parcel.ReadIntArray(LicensePlateIds);

			LicensePlateNumbers = new string[parcel.ReadInt()];
			parcel.ReadStringArray(LicensePlateNumbers);

			StorageBinId = parcel.ReadInt();
			StorageBinFullName = parcel.ReadString();
			// -1 marks a null StorageType, so no real StorageType value may be -1.
			int? storageType = parcel.ReadInt();
			StorageType = storageType == -1 ? null : (StorageType?)storageType.Value;
		}

		public int DescribeContents()
		{
			return 0;
		}

		/// <summary>
		/// The write order here must stay identical to the read order in the Parcel constructor.
		/// Both arrays must be non-null, because their Length is written.
		/// </summary>
		public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
		{
			dest.WriteInt(RelocationPerformed ? 1 : 0);

			dest.WriteInt(LicensePlateIds.Length);
			dest.WriteIntArray(LicensePlateIds);

			dest.WriteInt(LicensePlateNumbers.Length);
			dest.WriteStringArray(LicensePlateNumbers);

			dest.WriteInt(StorageBinId);
			dest.WriteString(StorageBinFullName);
			// A null StorageType is written as -1.
			dest.WriteInt((int?)StorageType ?? -1);
		}
	}
}
