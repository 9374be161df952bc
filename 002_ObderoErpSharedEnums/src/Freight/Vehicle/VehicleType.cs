/*
 * Vehicle kinds, every one negative from -1 to -14. Only some members have Display names; the rest
 * show as their identifiers.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Freight.Vehicle
{
    public enum VehicleType
    {
        [Display(Name = "Prime Mover")]
        PrimeMover = -1,
        Trailer = -2,
        Truck = -3,
        Dolly = -4,
        Car = -5,
        Other = -6,
        [Display(Name = "A Trailer")]
        A_Trailer = -7,
        [Display(Name = "B Trailer")]
        B_Trailer = -8,
        [Display(Name = "Courier Van")]
        Courier_Van = -9,
        /// <summary>
        /// Follows Courier_Van at -9, so no member has -10, and casting -10 gives an unnamed value.
        /// </summary>
        [Display(Name = "UTE")]
        Ute = -11,
        [Display(Name = "Rigid")]
        Rigid = -12,
        [Display(Name = "Debtor Asset")]
        DebtorAsset = -13,
        [Display(Name = "Load Receptacle")]
        Load_Receptacle = -14
    }
}
