/*
 * Models one job line with its location, product code and description, quantities, batch, serial,
 * barcodes and instructions. The two Has… checks tell a caller whether a line lacks
 * identification. Copy gives a detached line for editing, and IsPreferred is kept out of JSON.
 */
using Newtonsoft.Json;
using System;

namespace VELVATRO.DTO.SmartSCAN.WMS {
    public class DTOJobDetail {
        public int id { get; set; }
        public string location { get; set; }
        public string locationBarcode { get; set; }
        public string pDesc { get; set; }
        public string pCode { get; set; }
        public string licensePlate { get; set; }
        public string batch { get; set; }
        public string serial { get; set; }
        public int qty { get; set; }
        public string sscc { get; set; }
        public string gtin8 { get; set; }
        public string gtin13 { get; set; }
        public string gtin14 { get; set; }
        public string expiry { get; set; }
        public string dateType { get; set; }
        public string qtySummary { get; set; }
        public string prefLocation { get; set; }
        public string jobDetailIdsList { get; set; }
        public bool PickWorkflow { get; set; }
        public int BaseQuantity { get; set; }
        public string Attribute { get; set; }
        public string DangerousGoodsUNCode { get; set; }
        public string PickInstructions { get; set; }
        public string PutInstructions { get; set; }
        public SerialNumberTypes SerialNumberType { get; set; }
        /// <summary>
        /// True only when pCode and pDesc are both null, empty or whitespace; one filled value
        /// makes it false.
        /// </summary>
        public bool HasNoCodeOrDescription {
            get { return string.IsNullOrWhiteSpace(pCode) && string.IsNullOrWhiteSpace(pDesc); } 
        }
        /// <summary>
        /// True only when all three GTIN fields are blank. For example, gtin8 empty, gtin13 null
        /// and gtin14 all spaces gives true.
        /// </summary>
        public bool HasNoGTIN {
            get {
                return string.IsNullOrWhiteSpace(gtin8) && string.IsNullOrWhiteSpace(gtin13) && string.IsNullOrWhiteSpace(gtin14);
            }
        }
        /// <summary>
        /// Newtonsoft.Json skips this member when serializing and deserializing, so it is a
        /// local-only flag.
        /// </summary>
        [JsonIgnore] public bool IsPreferred { get; set; }
        /// <summary>
        /// Copies most members. Attribute, DangerousGoodsUNCode, PickInstructions, PutInstructions
        /// and IsPreferred are not copied and keep their defaults in the copy.
        /// </summary>
        public DTOJobDetail Copy() => new DTOJobDetail() {
            id = id,
            location = location,
            locationBarcode = locationBarcode,
            pDesc = pDesc,
            pCode = pCode,
            licensePlate = licensePlate,
            batch = batch,
            serial = serial,
            qty = qty,
            sscc = sscc,
            gtin8 = gtin8,
            gtin13 = gtin13,
            gtin14 = gtin14,
            expiry = expiry,
            dateType = dateType,
            qtySummary = qtySummary,
            prefLocation = prefLocation,
            jobDetailIdsList = jobDetailIdsList,
            PickWorkflow = PickWorkflow,
            SerialNumberType = SerialNumberType,
            BaseQuantity = BaseQuantity
        };

        public enum SerialNumberTypes {
            Inwards,
            Outwards
        }
    }
}
