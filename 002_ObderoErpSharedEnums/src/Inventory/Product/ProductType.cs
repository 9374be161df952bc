/*
 * Product record kind: Product is the default 0, Template is 1 and Master is 2.
 */
namespace Obdero.ErpShared.Enums.Inventory.Product
{
    public enum ProductType
    {
        Product = 0,
        Template = 1,
        Master = 2
    }
}
