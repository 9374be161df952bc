/*
 * Models one freight detail line of a job. Copy builds a new line from a chosen set of fields.
 * CheckDetailLineChanged merges an incoming line into this one field by field and reports whether
 * anything differed. Callers can take a Copy as a snapshot and later call CheckDetailLineChanged
 * on it with fresh data to find out whether to refresh. LicensePlate describes pallet barcodes and
 * their product readings. It is only used by the LicensePlates property, which is marked obsolete.
 */
namespace VELVATRO.DTO {
    using System;
    using System.Collections.Generic;


    public class JobDetailLine {

        public int LineId { get; set; }
        public int ConsignmentID { get; set; }
        public string ConsignmentNo { get; set; }
        /// <summary>
        /// These nullable ids use null for "none". In the change check, null equals null, but null
        /// against any number, including 0, counts as a difference.
        /// </summary>
        public int? RootDetailLineID { get; set; }
        public int? PickedFromDetailLineID { get; set; }
        public int? PickedFromConsignmentID { get; set; }
        public int? AddedFromSplitID { get; set; }
        public string PickedFromConsignmentNo { get; set; }
        public string Ref { get; set; }
        public string Unit { get; set; }
        public string UnitGroup { get; set; }
        public int? UnitRatedAs { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Qty, Weight, Cube, PltSpaces and ItemQty are decimals, so they are compared by value and
        /// not by scale; see the Qty check below.
        /// </summary>
        public decimal Qty { get; set; }
        public decimal Weight { get; set; }
        public decimal Cube { get; set; }
        public string Dest { get; set; }
        public string Svc { get; set; }
        public string LWD { get; set; }
        public decimal PltSpaces { get; set; }
        public System.String DgCode { get; set; }
        public System.String UnNo { get; set; }
        public System.Int32? deliveryCodeId { get; set; }
        public System.Boolean? FutileSaved { get; set; }
        public FutileReason.ReturnOptions ReturnOption { get; set; }
        public System.Boolean? FutiledAtPickup { get; set; }
        public decimal ItemQty { get; set; }
        /// <summary>
        /// The Obsolete attribute makes the compiler warn at any use. The list still starts empty
        /// on every new instance, including copies.
        /// </summary>
        [Obsolete("No longer populated or referenced")]
        public List<LicensePlate> LicensePlates { get; set; } = new List<LicensePlate>();
        [Obsolete("No longer populated or referenced")]
        public int TotalLPCountForConsignment { get; set; }
        public decimal MinTempProbe { get; set; }
        public decimal MaxTempProbe { get; set; }
        public bool TemperatureReadingRequired { get; set; }
        public string FreightProduct { get; set; }
        public string FreightProductGroup { get; set; }
        public string ConsignmentDetailLineNo { get; set; }
        public string ReceiverName { get; set; }

        /// <summary>
        /// Copies the fields listed in the initializer into a new line. Fields left out, such as
        /// FutiledAtPickup, MinTempProbe and MaxTempProbe, keep their type defaults in the copy:
        /// null, 0 and 0. String fields point to the same string objects, which is harmless because
        /// strings cannot change.
        /// </summary>
        public JobDetailLine Copy() {
            return new JobDetailLine() {
                LineId = this.LineId,
                ConsignmentID = this.ConsignmentID,
                ConsignmentNo = this.ConsignmentNo,
                RootDetailLineID = this.RootDetailLineID,
                PickedFromDetailLineID = this.PickedFromDetailLineID,
                PickedFromConsignmentID = this.PickedFromConsignmentID,
                AddedFromSplitID = this.AddedFromSplitID,
                PickedFromConsignmentNo = this.PickedFromConsignmentNo,
                Ref = this.Ref,
                Unit = this.Unit,
                UnitGroup = this.UnitGroup,
                UnitRatedAs = this.UnitRatedAs,
                Description = this.Description,
                Qty = this.Qty,
                Weight = this.Weight,
                Cube = this.Cube,
                Dest = this.Dest,
                Svc = this.Svc,
                LWD = this.LWD,
                PltSpaces = this.PltSpaces,
                DgCode = this.DgCode,
                UnNo = this.UnNo,
                deliveryCodeId = this.deliveryCodeId,
                FutileSaved = this.FutileSaved,
                ReturnOption = this.ReturnOption,
                ItemQty = this.ItemQty,
                TemperatureReadingRequired = this.TemperatureReadingRequired,
                FreightProduct = this.FreightProduct,
                FreightProductGroup = this.FreightProductGroup,
                ConsignmentDetailLineNo = this.ConsignmentDetailLineNo,
                ReceiverName = this.ReceiverName
            };
        }

        /// <summary>
        /// Compares this line with change field by field, overwrites each field that differs, and
        /// returns true if at least one did. This line is mutated in place, and change is never
        /// modified. A null change throws NullReferenceException at the first check. The fields
        /// FutiledAtPickup, MinTempProbe, MaxTempProbe, LicensePlates and
        /// TotalLPCountForConsignment are neither compared nor copied.
        /// </summary>
        public bool CheckDetailLineChanged(JobDetailLine change) {
            // The flag only ever goes from false to true, so one difference anywhere is enough to
            // make the result true.
            bool changed = false;

            // Each block below follows the same pattern: if the values differ, take the incoming
            // value and set the flag. Because of this, the order of the checks does not affect the
            // result.
            if (this.LineId != change.LineId) {
                this.LineId = change.LineId;
                changed = true;
            }

            if (this.ConsignmentID != change.ConsignmentID) {
                this.ConsignmentID = change.ConsignmentID;
                changed = true;
            }

            // String != is an ordinal, case-sensitive value comparison. "ABC" against "abc" counts
            // as changed, and null against "" also counts as changed.
            if (this.ConsignmentNo != change.ConsignmentNo) {
                this.ConsignmentNo = change.ConsignmentNo;
                changed = true;
            }

            // Lifted comparison: for example, 5 against null is a change, and afterwards
            // RootDetailLineID becomes null.
            if (this.RootDetailLineID != change.RootDetailLineID) {
                this.RootDetailLineID = change.RootDetailLineID;
                changed = true;
            }

            if (this.PickedFromDetailLineID != change.PickedFromDetailLineID) {
                this.PickedFromDetailLineID = change.PickedFromDetailLineID;
                changed = true;
            }

            if (this.PickedFromConsignmentID != change.PickedFromConsignmentID) {
                this.PickedFromConsignmentID = change.PickedFromConsignmentID;
                changed = true;
            }

            if (this.AddedFromSplitID != change.AddedFromSplitID) {
                this.AddedFromSplitID = change.AddedFromSplitID;
                changed = true;
            }

            if (this.PickedFromConsignmentNo != change.PickedFromConsignmentNo) {
                this.PickedFromConsignmentNo = change.PickedFromConsignmentNo;
                changed = true;
            }

            if (this.Ref != change.Ref) {
                this.Ref = change.Ref;
                changed = true;
            }

            if (this.Unit != change.Unit) {
                this.Unit = change.Unit;
                changed = true;
            }

            if (this.UnitGroup != change.UnitGroup) {
                this.UnitGroup = change.UnitGroup;
                changed = true;
            }

            if (this.UnitRatedAs != change.UnitRatedAs) {
                this.UnitRatedAs = change.UnitRatedAs;
                changed = true;
            }

            if (this.Description != change.Description) {
                this.Description = change.Description;
                changed = true;
            }

            // Decimal equality ignores scale. 2.0m against 2.00m is equal, so no copy happens and
            // the stored scale stays 2.0. By contrast, 2 against 3 sets Qty to 3 and marks the
            // line changed.
            if (this.Qty != change.Qty) {
                this.Qty = change.Qty;
                changed = true;
            }

            if (this.Weight != change.Weight) {
                this.Weight = change.Weight;
                changed = true;
            }

            if (this.Cube != change.Cube) {
                this.Cube = change.Cube;
                changed = true;
            }

            if (this.Dest != change.Dest) {
                this.Dest = change.Dest;
                changed = true;
            }

            if (this.Svc != change.Svc) {
                this.Svc = change.Svc;
                changed = true;
            }

            if (this.LWD != change.LWD) {
                this.LWD = change.LWD;
                changed = true;
            }

            if (this.PltSpaces != change.PltSpaces) {
                this.PltSpaces = change.PltSpaces;
                changed = true;
            }

            if (this.DgCode != change.DgCode) {
                this.DgCode = change.DgCode;
                changed = true;
            }

            if (this.UnNo != change.UnNo) {
                this.UnNo = change.UnNo;
                changed = true;
            }

            if (this.deliveryCodeId != change.deliveryCodeId) {
                this.deliveryCodeId = change.deliveryCodeId;
                changed = true;
            }

            if (this.FutileSaved != change.FutileSaved) {
                this.FutileSaved = change.FutileSaved;
                changed = true;
            }

            // Enum values are compared by their underlying number.
            if (this.ReturnOption != change.ReturnOption) {
                this.ReturnOption = change.ReturnOption;
                changed = true;
            }

            if (this.ItemQty != change.ItemQty) {
                this.ItemQty = change.ItemQty;
                changed = true;
            }

            if (this.TemperatureReadingRequired != change.TemperatureReadingRequired) {
                this.TemperatureReadingRequired = change.TemperatureReadingRequired;
                changed = true;
            }

            if (this.FreightProduct != change.FreightProduct) {
                this.FreightProduct = change.FreightProduct;
                changed = true;
            }

            if (this.FreightProductGroup != change.FreightProductGroup) {
                this.FreightProductGroup = change.FreightProductGroup;
                changed = true;
            }

            if (this.ConsignmentDetailLineNo != change.ConsignmentDetailLineNo) {
                this.ConsignmentDetailLineNo = change.ConsignmentDetailLineNo;
                changed = true;
            }

            if (this.ReceiverName != change.ReceiverName) {
                this.ReceiverName = change.ReceiverName;
                changed = true;
            }

            // Returns false only when every compared field was already equal, in which case
            // nothing on this line was written.
            return changed;
        }


        /// <summary>
        /// Pallet-level barcode data nested under the obsolete LicensePlates list.
        /// </summary>
        public class LicensePlate {
            /// <summary>
            /// Starts as an empty string rather than null.
            /// </summary>
            public string PalletNumber { get; set; } = "";
            public string Barcode { get; set; }
            public int BarcodedPackageID { get; set; }
            public int ConsignmentID { get; set; }
            public int? ConsignmentDetailLineID { get; set; }
            public bool HasTemps { get; set; }

            /// <summary>
            /// Starts as an empty list, so callers can add to it without creating one first.
            /// </summary>
            public List<SmartSCAN.Freight.DTOProductReading> ProductReadings { get; set; } = new List<SmartSCAN.Freight.DTOProductReading>();
        }
    }
}
