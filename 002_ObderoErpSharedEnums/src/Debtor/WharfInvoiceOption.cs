/*
 * Lists wharf invoicing options 1 to 3; no member is 0, so a default value has no name.
 */
namespace Obdero.ErpShared.Enums.Debtor
{
    public enum WharfInvoiceOption : short
    {
        Standard_Method = 1,
        Container_Job = 2,
        CPA = 3,
    }
}
