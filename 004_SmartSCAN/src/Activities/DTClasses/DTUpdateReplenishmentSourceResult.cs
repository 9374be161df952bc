/*
 * Carries a source license plate id and its chosen pick-put quantity.
 */
namespace SmartSCAN.Activities.DTClasses
{
    public class DTUpdateReplenishmentSourceResult
    {
        public int LicensePlateId { get; set; }

        public int PickPutQuantity { get; set; }
    }
}
