/*
 * Carries a put docket header with its owner, status, flags and error message, plus its product
 * items.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO.SmartSCAN.WMS {
    public class DTOPutDocket {
        public int Id { get; set; }
        public string Number { get; set; }
        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        public DocketStatus Status { get; set; }
        public string Instructions { get; set; }
        public bool EnableSscc { get; set; }
        public bool Quarantined { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add items without a null check.
        /// </summary>
        public List<Obdero.WebAPI.DTO.SmartSCAN.WMS.DTOPutProductItem> Products { get; set; } = new List<Obdero.WebAPI.DTO.SmartSCAN.WMS.DTOPutProductItem>();
    }
}
