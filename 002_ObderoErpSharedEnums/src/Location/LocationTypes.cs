/*
 * Location kinds numbered 1 to 4, with Custom_Suburb kept separate from Suburb.
 */
namespace Obdero.ErpShared.Enums.Location
{
    public enum LocationTypes
    {
        Suburb = 1,
        State = 2,
        Country = 3,
        Custom_Suburb = 4,
    }
}
