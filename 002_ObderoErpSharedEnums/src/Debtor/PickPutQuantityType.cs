/*
 * Chooses the unit in which a pick or put quantity is counted. The default 0 is PickPut, whose
 * label is Pick/Put Unit.
 */
namespace Obdero.ErpShared.Enums.Debtor
{
    public enum PickPutQuantityType : short
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Pick/Put Unit")]
        PickPut = 0,

        [System.ComponentModel.DataAnnotations.Display(Name = "Handling Unit")]
        Handling = 1,

        [System.ComponentModel.DataAnnotations.Display(Name = "Base Unit")]
        Base = 2
    }
}
