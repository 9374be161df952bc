/*
 * Session data returned for an employee login. It holds employee, device, warehouse, entity,
 * branch and depot ids and names, together with an access token, license flags, LPN prefixes, an
 * idle timeout and feature switches.
 */
namespace VELVATRO.DTO.SmartSCAN {
    using System.Collections.Generic;

    public class DTOEmployeeLogin {
        public string empName { get; set; }
        public int empId { get; set; }
        public string deviceCode { get; set; }
        public int deviceId { get; set; }
        public int warehouseId { get; set; }
        public string whName { get; set; }
        public int entityId { get; set; }
        public int branchId { get; set; }
        public string branchName { get; set; }
        public bool ForceUpdate { get; set; }
        public int accessAccId { get; set; }
        public string token { get; set; }
        public bool wmsLicensed { get; set; }
        public bool freightLicensed { get; set; }
        /// <summary>
        /// This list is null unless it is set, because it has no initializer.
        /// </summary>
        public List<string> LPNPrefixList { get; set; }
        public int depotId { get; set; }
        public string depotName { get; set; }
        public int idleTimeout { get; set; }
        public bool AutoArriveManifest { get; set; }
        public bool ValidateOnlyMode { get; set; }
        public bool LocalValidateOnlyMode { get; set; }
        public bool LinkBarcodedPackagesToDetailLines { get; set; }
        public bool WeightAsKg { get; set; }

        public string DeviceUniqueID { get; set; }
        public bool IsLicensePlateManagementOn { get; set; }

        public bool LoadViaMissingItems { get; set; }
        public string APIVersion { get; set; }

        public bool AllowCustomLpnBarcodes { get; set; }
    }
}
