/*
 * Holds a sender or receiver stop on a job: address, contact, geofence, arrival and completion
 * state, and balances for Chep and Loscam. Copy produces a separate instance, and the Geofence is
 * copied through its own Copy method. SenderReceiverDataChanged merges incoming data for a subset
 * of the fields and reports whether any of them differed, which lets callers decide whether to
 * refresh.
 */
namespace VELVATRO.DTO {
    using System;
    using Newtonsoft.Json;

    public class JobSenderReceiver {
        /// <summary>
        /// This is a public field rather than a property. Newtonsoft serializes public fields by
        /// default, so it still goes into the JSON.
        /// </summary>
        public FutileReason.ReturnOptions ReturnOption;
        public int? SenderReceiverID { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Suburb { get; set; }
        public string Postcode { get; set; }
        public string State { get; set; }
        public string Instructions { get; set; }
        public string LatLong { get; set; }
        public string ContactName { get; set; }
        public string ContactNumber { get; set; }
        public string SiteInformation { get; set; }
        public Geofence Geofence { get; set; }
        public bool IsArrived { get; set; }
        public bool IsCompleted { get; set; }
        public bool HasPhotoCaptured { get; set; }
        public int LegNumber { get; set; }
        /// <summary>
        /// JsonIgnore leaves FridgeTemp out of Newtonsoft serialization in both directions, so the
        /// value is lost in any JSON round trip.
        /// </summary>
        [JsonIgnore]
        public Decimal? FridgeTemp { get; set; }
        public int? ChepBalance { get; set; }
        public int? LoscamBalance { get; set; }

        /// <summary>
        /// Copies every member into a new instance. Value and string members are assigned directly,
        /// and only the Geofence goes through its own Copy call.
        /// </summary>
        public JobSenderReceiver Copy() {
            JobSenderReceiver output = new JobSenderReceiver();
            output.SenderReceiverID = this.SenderReceiverID;
            output.Name = this.Name;
            output.Address1 = this.Address1;
            output.Address2 = this.Address2;
            output.Address3 = this.Address3;
            output.Suburb = this.Suburb;
            output.Postcode = this.Postcode;
            output.State = this.State;
            output.Instructions = this.Instructions;
            output.LatLong = this.LatLong;
            output.ContactName = this.ContactName;
            output.ContactNumber = this.ContactNumber;
            output.SiteInformation = this.SiteInformation;
            // The null guard keeps a missing Geofence as null in the copy instead of throwing.
            if (this.Geofence != null) {
                output.Geofence = this.Geofence.Copy();
            }
            output.IsArrived = this.IsArrived;
            output.IsCompleted = this.IsCompleted;
            output.HasPhotoCaptured = this.HasPhotoCaptured;
            output.FridgeTemp = this.FridgeTemp;
            output.LegNumber = this.LegNumber;
            output.ReturnOption = this.ReturnOption;
            output.ChepBalance = ChepBalance;
            output.LoscamBalance = LoscamBalance;
            return output;
        }

        /// <summary>
        /// Overwrites each differing field with the incoming value and returns true if any
        /// differed. SenderReceiverID, LatLong, Geofence, HasPhotoCaptured, LegNumber and
        /// FridgeTemp are neither compared nor copied. A null argument throws
        /// NullReferenceException at the Name check.
        /// </summary>
        public bool SenderReceiverDataChanged(JobSenderReceiver changed) {
            bool senderReceiverChanged = false;
            // String comparison is ordinal and case-sensitive: for example, "Smith St" against
            // "smith st" counts as a change.
            if (Name != changed.Name) {
                Name = changed.Name;
                senderReceiverChanged = true;
            }

            if (Address1 != changed.Address1) {
                Address1 = changed.Address1;
                senderReceiverChanged = true;
            }

            if (Address2 != changed.Address2) {
                Address2 = changed.Address2;
                senderReceiverChanged = true;
            }

            if (Address3 != changed.Address3) {
                Address3 = changed.Address3;
                senderReceiverChanged = true;
            }

            if (Suburb != changed.Suburb) {
                Suburb = changed.Suburb;
                senderReceiverChanged = true;
            }

            if (Postcode != changed.Postcode) {
                Postcode = changed.Postcode;
                senderReceiverChanged = true;
            }

            if (State != changed.State) {
                State = changed.State;
                senderReceiverChanged = true;
            }

            if (Instructions != changed.Instructions) {
                Instructions = changed.Instructions;
                senderReceiverChanged = true;
            }

            if (ContactName != changed.ContactName) {
                ContactName = changed.ContactName;
                senderReceiverChanged = true;
            }

            if (ContactNumber != changed.ContactNumber) {
                ContactNumber = changed.ContactNumber;
                senderReceiverChanged = true;
            }

            if (SiteInformation != changed.SiteInformation) {
                SiteInformation = changed.SiteInformation;
                senderReceiverChanged = true;
            }

            if (IsArrived != changed.IsArrived) {
                IsArrived = changed.IsArrived;
                senderReceiverChanged = true;
            }

            if (IsCompleted != changed.IsCompleted) {
                IsCompleted = changed.IsCompleted;
                senderReceiverChanged = true;
            }

            if (ReturnOption != changed.ReturnOption) {
                ReturnOption = changed.ReturnOption;
                senderReceiverChanged = true;
            }

            // Nullable balances treat null as different from every number, so 0 against null
            // counts as a change and stores null.
            if (ChepBalance != changed.ChepBalance) {
                ChepBalance = changed.ChepBalance;
                senderReceiverChanged = true;
            }

            if (LoscamBalance != changed.LoscamBalance) {
                LoscamBalance = changed.LoscamBalance;
                senderReceiverChanged = true;
            }

            // True as soon as any one checked field differed; false means this instance was left
            // untouched.
            return senderReceiverChanged;
        }

    }
}
