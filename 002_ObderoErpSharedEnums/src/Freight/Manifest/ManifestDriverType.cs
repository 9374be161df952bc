/*
 * Gives a driver's role on a manifest, numbered from 1, so the default 0 has neither a name nor a
 * label.
 */
namespace Obdero.ErpShared.Enums.Freight.Manifest
{
    public enum ManifestDriverType : short
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Main Driver")]
        MainDriver = 1,

        [System.ComponentModel.DataAnnotations.Display(Name = "Secondary Driver")]
        SecondaryDriver = 2,
    }
}
