/*
 * Says whether stock is quarantined. Standard (1) is labelled Quarantined For QA, so its shown
 * text differs from its name.
 */
namespace Obdero.ErpShared.Enums.Docket
{
    public enum QuarantineLevel : int
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Not Quarantined")]
        NotQuarantined = 0,

        [System.ComponentModel.DataAnnotations.Display(Name = "Quarantined For QA")]
        Standard = 1,
    }
}
