/*
 * Which dated event a container's de-hire starts from. Each of the six members, numbered 1 to 6,
 * has a Display name with spaces, so 0 matches none of them.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Freight.Wharf
{
    public enum DeHireStartingDateType
    {
        [Display(Name = "Discharge Date")]
        DischargeDate = 1,
        [Display(Name = "Arrival Date")]
        ArrivalDate = 2,
        [Display(Name = "Availability Date")]
        AvailabilityDate = 3,
        [Display(Name = "Departure Date")]
        DepartureDate = 4,
        [Display(Name = "Gate Out Date")]
        GateOutDate = 5,
        [Display(Name = "Gate In Date")]
        GateInDate = 6
    }
}
