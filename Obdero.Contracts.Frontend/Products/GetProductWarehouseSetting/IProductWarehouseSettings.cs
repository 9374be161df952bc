/*
 * Empty contract for product warehouse settings; declares no members.
 */
namespace Obdero.Contracts.Frontend.Products.GetProductWarehouseSetting;

public interface IProductWarehouseSettings
{
}
