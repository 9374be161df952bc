/*
 * Provides a fixed set of record kinds, each with an integer Id, a display Name and an optional
 * Group, in the style of a class-based enum. Every instance registers itself in one shared static
 * list as it is constructed. Top-level instances are built when RecordType's static fields
 * initialize, and those in the nested Freight, Wms, Workshop and Wineloader classes are built when
 * each of those classes is first touched. GetList forces every nested class to initialize before
 * returning the list. The implicit conversion from int? searches that same list, so its result
 * depends on which classes have initialized so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obdero.ErpShared
{
    /// <summary>
    /// Besides IConvertible and IComparable, conversions to and from int? let an Id stand in for an
    /// instance and back again.
    /// </summary>
    public class RecordType : IConvertible, IComparable
    {
        private string _name;
        private int _value;
        private string _group;

        /// <summary>
        /// Created on first construction rather than by a field initializer, so the list exists
        /// whichever static initializer builds the first instance. It holds instances in
        /// registration order, not Id order.
        /// </summary>
        static List<RecordType> _recordTypes;
        /// <summary>
        /// Static initializers run in textual order, so this lock object is declared above every
        /// instance field and already exists when their constructors lock on it.
        /// </summary>
        private static readonly object _recordTypesLock = new object();

        /// <summary>
        /// Private, so the static fields in this file are the only instances. Group stays null when
        /// the caller passes none.
        /// </summary>
        private RecordType(string name, int value, string group = null)
        {
            _name = name;
            _value = value;
            _group = group;
            // The nested classes have their own type initializers, and two of them can run at the
            // same time on different threads, so both the lazy creation and the Add happen under
            // the lock.
            lock (_recordTypesLock)
            {
                if (_recordTypes == null)
                {
                    _recordTypes = new List<RecordType>();
                }

                // Registration happens in the constructor itself, so declaring a new static field
                // is enough to add a kind to the list.
                _recordTypes.Add(this);
            }
        }

        /// <summary>
        /// Get list of static record types
        /// </summary>
        /// <returns>List of RecordType</returns>
        public static List<RecordType> GetList() {
            //dummy code to trigger the refernces to record 
            int dummy = Wms.Job.Id;
            // Reading any static field of a nested class runs that class's initializer, which
            // constructs and registers all of its instances. If a class has already initialized,
            // the read does nothing more.
            dummy = Workshop.Job.Id;
            dummy = Wineloader.WineLoadSheet.Id;
            dummy = Freight.Region.Id;
            // Returns the shared list itself rather than a copy, so changes made through it are
            // also seen by the implicit int? conversion.
            return _recordTypes;
        }

        /// <summary>
        /// These are built, and so registered, as soon as RecordType's static fields initialize,
        /// which happens before any member of the type is first used.
        /// </summary>
        public static RecordType Debtor = new RecordType(nameof(Debtor), 1);
        public static RecordType Subcontractor = new RecordType(nameof(Subcontractor), 2);
        public static RecordType Creditor = new RecordType(nameof(Creditor), 3);
        /// <summary>
        /// Name is display text and need not match the field. Here the field Payroll_Account has
        /// the Name "Payroll Account". Vehicle's Name "Co. Fleet" is another case.
        /// </summary>
        public static RecordType Payroll_Account = new RecordType("Payroll Account", 4);
        public static RecordType General_Ledger = new RecordType("General Ledger", 5);
        public static RecordType Vehicle = new RecordType("Co. Fleet", 6);
        public static RecordType Invoice = new RecordType(nameof(Invoice), 7);
        public static RecordType Transaction = new RecordType(nameof(Transaction), 8);
        public static RecordType Project = new RecordType(nameof(Project), 9);
        public static RecordType Journal = new RecordType(nameof(Journal), 10);
        public static RecordType PurchaseOrder = new RecordType(nameof(PurchaseOrder), 11);
        public static RecordType Zone = new RecordType(nameof(Zone), 12);
        public static RecordType Consignment = new RecordType(nameof(Consignment), 13);
        public static RecordType Manifest = new RecordType(nameof(Manifest), 14);
        public static RecordType Runsheet = new RecordType(nameof(Runsheet), 15);
        public static RecordType Depot = new RecordType(nameof(Depot), 16);
        public static RecordType SenderReceiver = new RecordType(nameof(SenderReceiver), 17);
        public static RecordType Rate = new RecordType(nameof(Rate), 18);
        public static RecordType Rate_Schedule = new RecordType("Rate Schedule", 21);
        public static RecordType Trailer_Load = new RecordType("Trailer Load", 22);
        public static RecordType Report_Scheduler = new RecordType("Report Scheduler", 23);
        public static RecordType MapVehicle = new RecordType(nameof(MapVehicle), 24);
        public static RecordType Mobility = new RecordType(nameof(Mobility), 25);
        public static RecordType Asset = new RecordType(nameof(Asset), 26);
        public static RecordType Employee = new RecordType(nameof(Employee), 31);
        public static RecordType Container = new RecordType(nameof(Container), 32);
        
        public static class Freight {

            private const string _FREIGHT_GROUP = "Freight";
            public static RecordType Region = new RecordType(nameof(Region), 60, _FREIGHT_GROUP);
            public static RecordType ContainerPreAdvice = new RecordType("Container PreAdvice", 61, _FREIGHT_GROUP);
            public static RecordType ContainerMovement = new RecordType("Container Movement", 62, _FREIGHT_GROUP);
            public static RecordType Fleet = new RecordType(nameof(Fleet), 66);
            public static RecordType PalletExchangeDocket = new RecordType("Pallet Exchange Docket", 67);
            public static RecordType Agent = new RecordType(nameof(Agent), 68);
            public static RecordType AdditionalCharge = new RecordType(nameof(AdditionalCharge), 69, _FREIGHT_GROUP);
        }

        public static class Wms {
            private const string _WMS_GROUP = "WMS";
            public static RecordType JobDetail = new RecordType(nameof(JobDetail), 100, _WMS_GROUP);
            public static RecordType DocketItem = new RecordType(nameof(DocketItem), 101, _WMS_GROUP);
            public static RecordType Docket = new RecordType(nameof(Docket), 102, _WMS_GROUP);
            public static RecordType Schedule = new RecordType(nameof(Schedule), 103, _WMS_GROUP);
            public static RecordType Job = new RecordType(nameof(Job), 104, _WMS_GROUP);
            public static RecordType Product = new RecordType(nameof(Product), 105, _WMS_GROUP);
            public static RecordType StorageRow = new RecordType(nameof(StorageRow), 106, _WMS_GROUP);
            public static RecordType UOM = new RecordType(nameof(UOM), 110, _WMS_GROUP);
            public static RecordType Warehouse = new RecordType(nameof(Warehouse), 111, _WMS_GROUP);
            public static RecordType Stocktake = new RecordType(nameof(Stocktake), 112, _WMS_GROUP);
            public static RecordType ProcessResultStorageLocation = new RecordType(nameof(ProcessResultStorageLocation), 113, _WMS_GROUP);
            public static RecordType ProcessResultStorage = new RecordType(nameof(ProcessResultStorage), 114, _WMS_GROUP);
            public static RecordType PickAllocation = new RecordType(nameof(PickAllocation), 115, _WMS_GROUP);
            public static RecordType StockAdjustmentRequest = new RecordType(nameof(StockAdjustmentRequest), 116, _WMS_GROUP);
            /// <summary>
            /// The registered Name "RelocationJobDetailRequest" differs from the field name, so
            /// look this kind up by Id rather than by Name.
            /// </summary>
            public static RecordType RelocationJobDetail = new RecordType("RelocationJobDetailRequest", 117, _WMS_GROUP);
            public static RecordType ReplenishmentJob = new RecordType(nameof(ReplenishmentJob), 118, _WMS_GROUP);
            public static RecordType StocktakeDetail = new RecordType(nameof(StocktakeDetail), 119, _WMS_GROUP);
            public static RecordType ShippingRecord = new RecordType(nameof(ShippingRecord), 120, _WMS_GROUP);
            public static RecordType ProcessResultDocket = new RecordType(nameof(ProcessResultDocket), 121, _WMS_GROUP);
            public static RecordType ProcessResultOtherChargeItem = new RecordType(nameof(ProcessResultOtherChargeItem), 122, _WMS_GROUP);
            public static RecordType DocketServiceCharge = new RecordType(nameof(DocketServiceCharge), 123, _WMS_GROUP);
            public static RecordType StockSplitRequest = new RecordType(nameof(StockSplitRequest), 124, _WMS_GROUP);
        }

        public static class Workshop {
            private const string _WORKSHOP_GROUP = "Workshop";
            public static RecordType Issue = new RecordType(nameof(Issue), 200, _WORKSHOP_GROUP);
            /// <summary>
            /// Shares the Name "Job" with Wms.Job but has a different Id (201 against 104), so Name
            /// alone does not identify a kind.
            /// </summary>
            public static RecordType Job = new RecordType(nameof(Job), 201, _WORKSHOP_GROUP);
            public static RecordType Service = new RecordType(nameof(Service), 202, _WORKSHOP_GROUP);
            public static RecordType Mechanic = new RecordType(nameof(Mechanic), 203, _WORKSHOP_GROUP);
            public static RecordType Task = new RecordType(nameof(Task), 205, _WORKSHOP_GROUP);
            public static RecordType ASG = new RecordType(nameof(ASG), 207, _WORKSHOP_GROUP);
        }

        public static class Wineloader {
            private const string _WINELOADER_GROUP = "Wineloader";
            public static RecordType WineLoadSheet = new RecordType(nameof(WineLoadSheet), 300, _WINELOADER_GROUP);
            public static RecordType WineOrder = new RecordType(nameof(WineOrder), 301, _WINELOADER_GROUP);
        }

        /// <summary>
        /// Yields the Id, not the Name. For example, Debtor.ToString() returns "1" and
        /// Workshop.Job.ToString() returns "201".
        /// </summary>
        public override string ToString() {
            return this._value.ToString();
        }

        /// <summary>
        /// Id is the value that ToInt32, CompareTo and both int? conversions work with.
        /// </summary>
        public int Id { get { return _value; } }
        public string Name { get { return _name; } }
        public string Group { get { return _group; } }

        // IConvertible implementation
        #region IConvertible
        public TypeCode GetTypeCode()
        {
            // RecordType is a class that TypeCode does not list, so this reports TypeCode.Object.
            return Type.GetTypeCode(this.GetType());
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public char ToChar(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public byte ToByte(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public short ToInt16(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The one numeric IConvertible conversion that returns a value, so Convert.ToInt32 on an
        /// instance gives its Id.
        /// </summary>
        public int ToInt32(IFormatProvider provider)
        {
            return _value;
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public long ToInt64(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public float ToSingle(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public double ToDouble(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The provider is ignored, because the result is just the Id in the form that ToString()
        /// gives.
        /// </summary>
        public string ToString(IFormatProvider provider)
        {
            return this.ToString();

        }

        /// <summary>
        /// Used by Convert.ChangeType. Only a conversion to string is handled, and it returns the
        /// same Id text as ToString().
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider provider)
        {

            if (conversionType == typeof(string))
            {
                return ToString();
            }
            else throw new NotImplementedException();


        }

        /// <summary>
        /// A null or non-RecordType argument returns 1, so such values sort before this instance.
        /// Otherwise Ids are compared: Debtor (1) against Creditor (3) gives a negative result.
        /// </summary>
        public int CompareTo(object obj) {
            RecordType other = obj as RecordType;
            if (other == null)
            {
                return 1;
            }

            return _value.CompareTo(other._value);
        }

        /// <summary>
        /// The search is linear and returns the first registered instance whose Id matches. A null
        /// input, an empty or uncreated list, or an unknown Id gives null. The instances of a
        /// nested class can only be found after that class has initialized. For example, 201
        /// becomes Workshop.Job only once Workshop or GetList has run, and gives null before that.
        /// Reading _recordTypes here initializes RecordType's own fields, so top-level Ids such as
        /// 3 (Creditor) always resolve.
        /// </summary>
        public static implicit operator RecordType(int? v)
        {
            if (v.HasValue && _recordTypes != null && _recordTypes.Count>0 )
            {
                return _recordTypes.Cast<RecordType>().Where(t => t._value == v).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// A null instance converts to 0 rather than to null, so (int?)(RecordType)null is 0. No
        /// instance in this file uses that Id.
        /// </summary>
        public static explicit operator int?(RecordType v)
        {
            if (v == null)
            {
                return 0;
            }

            return v._value;
        }
                

        #endregion

    }
}
