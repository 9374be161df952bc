/*
 * Holds a single format type, Standard, which is also the default value 0.
 */
namespace Obdero.ErpShared.Enums.Edi
{
    public enum EdiFormatTypes : int
    {
        Standard = 0,
    }
}
