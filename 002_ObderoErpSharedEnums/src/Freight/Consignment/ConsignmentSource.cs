/*
 * Lists the origins of a consignment. No member has the value 1, so casting 1 gives an unnamed
 * value.
 */
namespace Obdero.ErpShared.Enums.Freight.Consignment
{
    public enum ConsignmentSource : short
    {
        UserEntry = 0,
        Portal = 2,
        Imported = 3,
        Converted = 4,
        WMS = 5,
    }
}
