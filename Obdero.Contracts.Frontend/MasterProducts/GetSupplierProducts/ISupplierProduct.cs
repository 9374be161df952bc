/*
 * Empty contract for one supplier product entry; declares no members.
 */
namespace Obdero.Contracts.Frontend.MasterProducts.GetSupplierProducts;

public interface ISupplierProduct
{
}
