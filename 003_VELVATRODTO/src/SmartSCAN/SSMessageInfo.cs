/*
 * Carries the sender context attached to scan requests: employee, entity, warehouse, branch,
 * depot, device, app version and both send times.
 */
using System;

namespace VELVATRO.DTO.SmartSCAN {
    public class SSMessageInfo {
        public int employeeId { get; set; }
        public int entityId { get; set; }
        public int warehouseId { get; set; }
        public string uniqueId { get; set; }
        public int mobilityDeviceId { get; set; }
        public int branchId { get; set; }
        public int depotId { get; set; }
        public DateTime SentAtUTC { get; set; }
        public DateTime SentAt { get; set; }
        public UniqueIdType uniqueIdType { get; set; }
        public string AppVersion { get; set; }
        public string EmployeeName { get; set; }
        public string BranchName { get; set; }
        public string DeviceCode { get; set; }
        /// <summary>
        /// Aliases share values: Unknown is None (0), MacAddress is MAC (1) and ImeiNumber is IMEI
        /// (2), so either name parses to the same value. VendorId is 3.
        /// </summary>
        public enum UniqueIdType {
            None,
            MAC,
            IMEI,
            VendorId,
            Unknown = None,
            MacAddress = MAC,
            ImeiNumber = IMEI,
        }
    }
}
