/*
 * Models a driver's job allocation. AllocatedJob carries the consignment, parties, times,
 * instructions, payment and detail lines. It also has JsonIgnore properties computed from those
 * values that classify the job as pickup or delivery, choose its run order, and summarise meter
 * readings and scanned items. CheckJobDataChanged merges another AllocatedJob into this one field
 * by field, using private helpers for detail lines, sender, receiver and receiver legs, and
 * reports whether anything differed. AllocatedJobSummary and AllocationChangeSummary are lighter
 * shapes of a job, and ConsignmentAttachment names an attached file.
 */
using VELVATRO.DTO.ObderoDriver;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVATRO.DTO {
    public class AllocatedJob {
        public Int32 ConsignmentID { get; set; }

        public Int32? DeliveryConsignmentID { get; set; }

        public String ConsignmentNo { get; set; }

        public String JobNo { get; set; }

        public Int32 AllocationID { get; set; }

        public Int32 OneToOneConID { get; set; }

        public Int32 DebtorId { get; set; }

        public String CustomerName { get; set; }

        public String CustomerCode { get; set; }

        public Boolean RequiresPOP { get; set; }

        public Boolean AllowPdaDeliveryCodes { get; set; }
        
        public Boolean? OnlyUseDebtorDeliveryCodes { get; set; }

        public Boolean AgentHeldToDepot { get; set; }

        public bool PODImageCaptured { get; set; }

        public int RunsheetID { get; set; }

        public JobSenderReceiver Sender { get; set; }

        public List<JobSenderReceiver> SenderLegs { get; set; }

        public JobSenderReceiver Receiver { get; set; }

        public List<JobSenderReceiver> ReceiverLegs { get; set; }
        
        public DateTime ReadyAt { get; set; }

        public DateTime CloseTime { get; set; }

        public String   SenderRef { get; set; }

        public String   ReceiverRef { get; set; }

        public String   GeneralInstructions { get; set; }

        public String   PickupInstructions { get; set; }

        public String   DeliveryInstructions { get; set; }

        public DateTime? DeliveryReqTime { get; set; }

        public DateTime? RunsheetTime { get; set; }

        public CNPaymentType? PaymentType { get; set; }

        public Decimal  CashToCollect {get;set;}

        public Decimal? SubbieCommission {get;set;}
        

        /// <summary>
        /// CompletionStatus is a raw Int32 rather than JobCompletionStatus; PickupOrDelivery
        /// compares it numerically with 21.
        /// </summary>
        public Int32    CompletionStatus { get; set; }

        public AllocationType AllocationType { get; set; }

        public List<JobDetailLine> JobDetailLines { get; set; }

        public List<ConsignmentAttachment> PDFAttachments { get; set; }

        public List<DTConsignmentBarcodedPackages> LinkedLPNS { get; set; }

        public DateTime? Acknowledged { get; set; }
        public DateTime? Unallocated { get; set; }

        public List<FreightProduct> SenderFreightProducts {get;set;}

        /// <summary>
        /// Types that are always deliveries; PickupOrDelivery, IsPickup and IsDelivery all read
        /// this set, so changing it shifts all three.
        /// </summary>
        private static readonly AllocationType[] _deliveryAllocationTypes = new AllocationType[] {
            AllocationType.Delivery,
            AllocationType.XDockDEL,
            AllocationType.InterstateJobDEL,
            AllocationType.LocalDropIntoDepot };

        /// <summary>
        /// Types covering both legs of a job; how they classify depends on which property reads
        /// them.
        /// </summary>
        private static readonly AllocationType[] _pickupAndDeliveryAllocationTypes = new AllocationType[] {
            AllocationType.LocalJob,
            AllocationType.DirectJob };

        /// <summary>
        /// Returns only Delivery or Pickup. A type in the delivery set always gives Delivery.
        /// LocalJob or DirectJob gives Delivery once CompletionStatus reaches 21, so a status of 21
        /// or 22 gives Delivery and 11 gives Pickup. Any other type, such as Runsheet, gives
        /// Pickup.
        /// </summary>
        public AllocationType PickupOrDelivery {
            get {
                if (_deliveryAllocationTypes.Contains(this.AllocationType) || (_pickupAndDeliveryAllocationTypes.Contains(this.AllocationType) && this.CompletionStatus >= 21)) {
                    return AllocationType.Delivery;
                }
                return AllocationType.Pickup;
            }
        }

        public Boolean Timeslot {get;set;}
        public String TimeslotBookingReference1 {get;set;}
        public String TimeslotBookingReference2 {get;set;}
        public Int32 WindowHours {get;set;}
        
        public Boolean Food {get;set;}
        public String DG {get;set;} 
        public Pallets PalletDetails {get;set;} 
        public String SvcCode {get;set;}

        public int PickupOrder { get; set; }
        public int DeliveryOrder { get; set; }
        public string ChildConsignmentNos { get; set; }

        public string Trailer1UnitNumber { get; set; }
        public string Trailer2UnitNumber { get; set; }

        public AllocationType MeterReadingMovementType { get; set; }
        public List<RequestedProductReading> RequestedProductReadings { get; set; }
        public int? ContainerMovementID { get; set; }
        public Containers ContainerInfo { get; set; }

        /// <summary>
        /// Gives 0 when RequestedProductReadings is null.
        /// </summary>
        [JsonIgnore]
        public int RequestedProductReadingsCount { get { return RequestedProductReadings?.Count ?? 0; } }

        /// <summary>
        /// Takes the first detail line's Description; a null list, an empty list or a null
        /// Description each give an empty string. MachineSerial does the same with Ref.
        /// </summary>
        [JsonIgnore]
        public string MachineName {
            get
            {
                return JobDetailLines?.FirstOrDefault()?.Description ?? string.Empty;
            }
        }

        [JsonIgnore]
        public string MachineSerial
        {
            get
            {
                return JobDetailLines?.FirstOrDefault()?.Ref ?? string.Empty;
            }
        }
        /// <summary>
        /// True when the list is null or empty, or when every Value is at least 1; readings of 5
        /// and 0 give false because 0 is below 1.
        /// </summary>
        [JsonIgnore]
        public bool AllMeterReadingsEntered
        {
            get
            {
                return !(RequestedProductReadings?.Any(pr => pr.Value < 1) ?? false);
            }
        }
        /// <summary>
        /// True only when at least one reading is requested; the delivery variant below applies the
        /// same test.
        /// </summary>
        [JsonIgnore]
        public bool RequiresCapturePickupMeterReadings {
            get {
                return RequestedProductReadings != null && RequestedProductReadings.Any();
            }
        }
        [JsonIgnore]
        public bool RequiresCaptureDeliveryMeterReadings
        {
            get
            {
                return RequestedProductReadings != null && RequestedProductReadings.Any();
            }
        }

        #region Fleet Scanning Support

        /// <summary>
        /// Casts each line's Qty to Int32 and sums the results, so quantities 2 and 3 give 5;
        /// JobDetailLines is not null-checked here.
        /// </summary>
        [JsonIgnore]
        public Int32 TotalItemQuantity { get { return JobDetailLines.Cast<JobDetailLine>().Select(d => (Int32)d.Qty).Sum(); } }
        /// <summary>
        /// True when PUDScans is null or when any consignment has fewer scanned items than
        /// TotalItems, such as 2 of 3 scanned; an empty PUDScans list gives false.
        /// </summary>
        [JsonIgnore]
        public bool PUDScanItemsAreMissing {
            get {
                if (PUDScans == null)
                    return true;
                foreach (var f in PUDScans) {
                    if (f.ScannedItems.Count < f.TotalItems) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// This is a public field rather than a property and is kept out of JSON;
        /// PUDScanItemsAreMissing treats null as missing items.
        /// </summary>
        [JsonIgnore]
        public List<FSCons> PUDScans;

        /// <summary>
        /// Disposes each FSCons, which empties its item list, then sets PUDScans to null, so
        /// PUDScanItemsAreMissing returns true afterwards; when PUDScans is already null this does
        /// nothing.
        /// </summary>
        public void DisposePUDScanning() {
            if (PUDScans != null) {
                foreach (var scan in PUDScans) {
	                scan.Dispose();
                }
                PUDScans.Clear();
                PUDScans = null;
            }
        }

        /// <summary>
        /// Follows PickupOrDelivery, so a LocalJob sorts by PickupOrder until CompletionStatus
        /// reaches 21 and by DeliveryOrder after that.
        /// </summary>
        [JsonIgnore]
        public Int32 JobOrder {
            get {
                return (PickupOrDelivery == AllocationType.Pickup) ? PickupOrder : DeliveryOrder;
            }
        }

        /// <summary>
        /// Any positive OneToOneConID counts; 0 or a negative ID gives false.
        /// </summary>
        [JsonIgnore]
        public Boolean OneToOnePup {
            get {
                return OneToOneConID > 0;
            }
        }

        #endregion

        #region UI Helpers

        [JsonIgnore]
        public Boolean MultiSelected { get; set; }

        [JsonIgnore]
        public Boolean SignatureCollected { get; set; }

        /// <summary>
        /// These ignore CompletionStatus, unlike PickupOrDelivery: LocalJob and DirectJob are both
        /// IsPickup and IsDelivery at any status, while a Delivery type is only IsDelivery.
        /// </summary>
        [JsonIgnore]
        public Boolean IsPickup => !_deliveryAllocationTypes.Contains(this.AllocationType);

        [JsonIgnore]
        public Boolean IsDelivery => _deliveryAllocationTypes.Contains(this.AllocationType) || _pickupAndDeliveryAllocationTypes.Contains(this.AllocationType);


        #endregion

        /// <summary>
        /// For each compared field, copies the value from change into this job when the two differ,
        /// and returns true if any did. change is dereferenced at once, so it must not be null.
        /// Members not compared here keep their current values, including ConsignmentID,
        /// AllocationID, RunsheetID, PaymentType, CashToCollect, SenderLegs and the timeslot
        /// fields.
        /// </summary>
        public bool CheckJobDataChanged(AllocatedJob change)
        {
            bool hasChanged = false;

            if (CustomerName != change.CustomerName)
            {
                CustomerName = change.CustomerName;
                hasChanged = true;
            }
            if (AllocationType != change.AllocationType)
            {
                AllocationType = change.AllocationType;
                hasChanged = true;
            }
            // Uses |= rather than ||, so each helper always runs and applies its own update even
            // when an earlier field has already changed.
            hasChanged |= CheckSenderReceiverChanged(Sender, change.Sender, copy => Sender = copy);
            hasChanged |= CheckSenderReceiverChanged(Receiver, change.Receiver, copy => Receiver = copy);
            hasChanged |= CheckReceiverLegsChanged(change.ReceiverLegs);

            if (ReadyAt != change.ReadyAt)
            {
                ReadyAt = change.ReadyAt;
                hasChanged = true;
            }
            if (CloseTime != change.CloseTime)
            {
                CloseTime = change.CloseTime;
                hasChanged = true;
            }
            if (SenderRef != change.SenderRef)
            {
                SenderRef = change.SenderRef;
                hasChanged = true;
            }
            if (ReceiverRef != change.ReceiverRef)
            {
                ReceiverRef = change.ReceiverRef;
                hasChanged = true;
            }
            if (GeneralInstructions != change.GeneralInstructions)
            {
                GeneralInstructions = change.GeneralInstructions;
                hasChanged = true;
            }
            if (PickupInstructions != change.PickupInstructions)
            {
                PickupInstructions = change.PickupInstructions;
                hasChanged = true;
            }
            if (DeliveryInstructions != change.DeliveryInstructions)
            {
                DeliveryInstructions = change.DeliveryInstructions;
                hasChanged = true;
            }
            if (SvcCode != change.SvcCode)
            {
                SvcCode = change.SvcCode;
                hasChanged = true;
            }
            // The three branches copy change's value whenever the two differ: null to a time sets
            // it, a time to null clears it, and 09:00 to 10:00 replaces it. RunsheetTime below
            // follows the same pattern.
            if (DeliveryReqTime == null && change.DeliveryReqTime != null)
            {
                DeliveryReqTime = change.DeliveryReqTime;
                hasChanged = true;
            }
            else
            {
                if (DeliveryReqTime != null && change.DeliveryReqTime == null)
                {
                    DeliveryReqTime = null;
                    hasChanged = true;
                }
                else
                {
                    if (DeliveryReqTime != change.DeliveryReqTime)
                    {
                        DeliveryReqTime = change.DeliveryReqTime;
                        hasChanged = true;
                    }
                }
            }
            if (RunsheetTime == null && change.RunsheetTime != null)
            {
                RunsheetTime = change.RunsheetTime;
                hasChanged = true;
            }
            else
            {
                if (RunsheetTime != null && change.RunsheetTime == null)
                {
                    RunsheetTime = null;
                    hasChanged = true;
                }
                else
                {
                    if (RunsheetTime != change.RunsheetTime)
                    {
                        RunsheetTime = change.RunsheetTime;
                        hasChanged = true;
                    }
                }
            }
            if (Food != change.Food)
            {
                Food = change.Food;
                hasChanged = true;
            }
            // The nullable comparison treats null and 0 as different, so a commission going from
            // null to 0 counts as a change.
            if (SubbieCommission != change.SubbieCommission)
            {
                SubbieCommission = change.SubbieCommission;
                hasChanged = true;
            }
            if (PODImageCaptured && PODImageCaptured != change.PODImageCaptured)
            {
                if (PODImageCaptured == false)
                {
                    PODImageCaptured = change.PODImageCaptured;
                    hasChanged = true;
                }
            }
            // Detail lines are merged last, and their result can only set hasChanged, never clear
            // it.
            if (CheckDetailLinesChanged(change.JobDetailLines))
            {
                hasChanged = true;
            }

            return hasChanged;
        }

        /// <summary>
        /// Merges change's detail lines into JobDetailLines. If this job has no list, it takes
        /// copies of change's lines. If change has no list, the existing list is cleared but stays
        /// non-null. If both are null, the result is false. A different count replaces every line
        /// with copies, while an equal count compares lines pairwise by position through
        /// CheckDetailLineChanged.
        /// </summary>
        private bool CheckDetailLinesChanged(List<JobDetailLine> changedDetailLines)
        {
            if (JobDetailLines == null && changedDetailLines != null)
            {
                JobDetailLines = new List<JobDetailLine>();
                foreach (var d in changedDetailLines)
                {
                    JobDetailLines.Add(d.Copy());
                }
                return true;
            }
            if (JobDetailLines != null && changedDetailLines == null)
            {
                JobDetailLines.Clear();
                return true;
            }
            if (JobDetailLines == null)
            {
                return false;
            }
            if (JobDetailLines.Count != changedDetailLines.Count())
            {
                JobDetailLines.Clear();
                foreach (var d in changedDetailLines)
                {
                    JobDetailLines.Add(d.Copy());
                }
                return true;
            }
            bool hasChanged = false;
            for (var x = 0; x < JobDetailLines.Count; x++)
            {
                hasChanged |= JobDetailLines[x].CheckDetailLineChanged(changedDetailLines[x]);
            }
            return hasChanged;
        }

        /// <summary>
        /// Shared by sender, receiver and each receiver leg; replaceOriginal writes the new value
        /// back into whichever slot the caller owns. A null change clears the slot. A null original
        /// takes a Copy of change, so later edits to change do not reach this job. Both null gives
        /// false, and otherwise SenderReceiverDataChanged on the original decides.
        /// </summary>
        private bool CheckSenderReceiverChanged(JobSenderReceiver original, JobSenderReceiver change, Action<JobSenderReceiver> replaceOriginal)
        {
            if (original != null && change == null)
            {
                replaceOriginal(null);
                return true;
            }
            if (original == null && change != null)
            {
                replaceOriginal(change.Copy());
                return true;
            }
            if (original == null)
            {
                return false;
            }
            return original.SenderReceiverDataChanged(change);
        }

        /// <summary>
        /// Follows the same pattern as CheckDetailLinesChanged for ReceiverLegs: copy in when this
        /// job has none, clear when change has none, replace everything on a count mismatch,
        /// otherwise compare leg by leg.
        /// </summary>
        private bool CheckReceiverLegsChanged(List<JobSenderReceiver> changeLegs)
        {
            if (ReceiverLegs == null && changeLegs != null)
            {
                ReceiverLegs = new List<JobSenderReceiver>();
                foreach(var l in changeLegs)
                {
                    ReceiverLegs.Add(l.Copy());
                }
                return true;
            }
            if (ReceiverLegs != null && changeLegs == null)
            {
                ReceiverLegs.Clear();
                return true;
            }
            if (ReceiverLegs != null && changeLegs != null)
            {
                if (ReceiverLegs != null && changeLegs != null && ReceiverLegs.Count != changeLegs.Count)
                {
                    ReceiverLegs.Clear();
                    foreach (var l in changeLegs)
                    {
                        ReceiverLegs.Add(l.Copy());
                    }
                    return true;
                }
                bool hasChanged = false;
                for (var x = 0; x < ReceiverLegs.Count; x++)
                {
                    // The lambda runs inside CheckSenderReceiverChanged before the loop advances,
                    // so the captured x still indexes the current leg when a replacement is
                    // written.
                    hasChanged |= CheckSenderReceiverChanged(ReceiverLegs[x], changeLegs[x], copy => ReceiverLegs[x] = copy);
                }
                return hasChanged;
            }
            return false;
        }
    }

    /// <summary>
    /// A named List subclass with no added members, usable anywhere a
    /// List&lt;AllocatedJobSummary&gt; is.
    /// </summary>
    public class AllocatedJobSummaryList : List<AllocatedJobSummary> { };
    
    /// <summary>
    /// A flattened view of a job: sender and receiver fields as separate strings, each LatLong held
    /// as a single string, plus JobInfoURL and UpdateJobAcknowledgedURL strings.
    /// </summary>
    public class AllocatedJobSummary {
        public Int32 ConsignmentID { get; set; }

        public String JobNo { get; set; }

        public String SenderName { get; set; }

        public String SenderAddress1 { get; set; }

        public String SenderSuburb { get; set; }

        public String SenderPostcode {get;set;}
        
        public String SenderLatLong {get;set;}
        
        public String ReceiverName { get; set; }

        public String ReceiverAddress1 { get; set; }

        public String ReceiverSuburb { get; set; }

        public String ReceiverPostcode {get;set;}
        
        public String ReceiverLatLong {get;set;}

        public DateTime ReadyAt { get; set; }

        public DateTime CloseTime { get; set; }

        public int CompletionStatus { get; set; }

        public AllocationType AllocationType { get; set; }

        public String SenderRef { get; set; }

        public DateTime? Acknowledged { get; set; }
        public DateTime? Unallocated { get; set; }

        public String JobInfoURL { get; set; }
        public String UpdateJobAcknowledgedURL { get; set; }
    }

    /// <summary>
    /// Holds a changed allocation's identifiers, parties and ready time, with nullable Unallocated
    /// and DelReqTime and a LocalTypeChanged flag.
    /// </summary>
    public class AllocationChangeSummary
    {
        public Int32 ConsignmentID { get; set; }

        public Int32 AllocationID { get; set; }

        public String JobNo { get; set; }

        public AllocationType AllocationType { get; set; }
        
        public JobSenderReceiver Sender { get; set; }

        public JobSenderReceiver Receiver { get; set; }

        public DateTime? Unallocated { get; set; }

        public DateTime ReadyAt { get; set; }

        public Boolean LocalTypeChanged { get; set; }

        public DateTime? DelReqTime { get; set; }
    }

    public class ConsignmentAttachment
    {
        public String Name { get; set; }
        public Int32 FileId { get; set; }
        public String FileExt { get; set; }

        /// <summary>
        /// Used by ToString: Name invoice and FileExt pdf give invoice.pdf, and a null FileExt
        /// formats as empty text, leaving a trailing dot.
        /// </summary>
        private String _toStringFormat = "{0}.{1}";
        public override string ToString()
        {
            return String.Format(_toStringFormat, Name,FileExt);
        }
    }
}
