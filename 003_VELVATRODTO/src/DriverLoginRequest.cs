/*
 * Carries a driver's login credentials with device, OS, push token and fleet details, plus the PUD
 * message info that came with them.
 */
namespace VELVATRO.DTO
{
    public class DriverLoginRequest
    {
        /// <summary>
        /// OSType is backed by short; None is 0, so a request that never sets Os reports None.
        /// </summary>
        public enum OSType : short
        {
            None = 0,
            WindowsMobile6Plus = 1,
            Android = 2,
            iOS = 3,
            Other = 4
        }

        public string LoginCode { get; set; }
        public string LoginPin { get; set; }
        public string SVer { get; set; }
        public string OwnerName { get; set; }
        public string DeviceMake { get; set; }
        public string DeviceModel { get; set; }
        public OSType Os { get; set; }
        public string PushToken { get; set; }
        public string FleetCode { get; set; }
        public PUDMessageInfo msg { get; set; }
    }
}
