/*
 * Sets how strictly an order number is checked, from 0 (no check) up to 2 (required); the default
 * is NoValidation.
 */
namespace Obdero.ErpShared.Enums.Debtor
{
    public enum OrderNumberRequirements : short
    {
        NoValidation = 0,
        Warning = 1,
        Required = 2
    }
}
