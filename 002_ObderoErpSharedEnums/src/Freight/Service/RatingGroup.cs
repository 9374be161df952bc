/*
 * Rating group of a freight service, numbered from 1, so an unset 0 matches no member.
 */
namespace Obdero.ErpShared.Enums.Freight.Service
{
    public enum RatingGroup
    {
        General = 1,
        Wharf = 2,
        Courier = 3
    }
}
