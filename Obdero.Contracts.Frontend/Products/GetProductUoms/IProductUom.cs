/*
 * Empty contract for one product unit of measure; no members.
 */
namespace Obdero.Contracts.Frontend.Products.GetProductUoms;

public interface IProductUom
{
}
