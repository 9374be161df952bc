/*
 * Lists delivery methods for EDI. The default 0 is None, and HTTP_API carries the label HTTP API.
 */
namespace Obdero.ErpShared.Enums.Edi
{
    public enum EdiMethod : int
    {
        None = 0,
        Email = 1,
        FTP = 2,
        UNC = 3,

        [System.ComponentModel.DataAnnotations.Display(Name = "HTTP API")]
        HTTP_API = 4,

        SMS = 5,
    }
}
