/*
 * Wharf pack choice: None is 0, Unpack is 1 and Pack is 2.
 */
namespace Obdero.ErpShared.Enums.Freight.Wharf
{
    public enum PackType
    {
        None = 0,
        Unpack = 1,
        Pack = 2
    }
}
