/*
 * Lists the kinds of manifest from 1 to 5. Only LocalDistribution has a Display label, and no
 * member is 0.
 */
namespace Obdero.ErpShared.Enums.Freight.Manifest
{
    public enum ManifestType : short
    {
        Linehaul = 1,
        Agent = 2,
        Runsheet = 3,
        Rail = 4,

        [System.ComponentModel.DataAnnotations.Display(Name = "Local Distribution")]
        LocalDistribution = 5,
    }
}
