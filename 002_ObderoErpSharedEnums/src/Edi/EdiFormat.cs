/*
 * Lists output formats for EDI. PDF and CSV are labelled as reports, DataFile is labelled as a
 * data file, and the default 0 is PDF.
 */
namespace Obdero.ErpShared.Enums.Edi
{
    public enum EdiFormat : int
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Report - PDF")]
        PDF = 0,

        [System.ComponentModel.DataAnnotations.Display(Name = "Report - CSV")]
        CSV = 1,

        [System.ComponentModel.DataAnnotations.Display(Name = "Data File")]
        DataFile = 2,
    }
}
