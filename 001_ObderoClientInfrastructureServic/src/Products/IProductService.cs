using Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetProductUoms;
using Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetProductWarehouseSettings;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.MasterProducts.GetSupplierProducts;
using Obdero.Contracts.Frontend.Products.GetProductSettings;
using System.Collections.Generic;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.Products;

/// <summary>
/// Product lookups. Settings are read per warehouse or per UOM config set.
/// </summary>
public interface IProductService
{
    /// <summary>
    /// Retrieves a products warehouse settings.
    /// </summary>
    Task<IResult<DTProductWarehouseSettings>> GetProductWarehouseSettingsAsync(int productId, int warehouseId, CancellationToken cancelToken = default);

    /// <summary>
    /// Retrieves a products uom configs.
    /// </summary>
    Task<IResult<IEnumerable<DTProductUom>>> GetProductUomsByConfigSetAsync(int productId, int uomConfigSetId, CancellationToken cancelToken = default);

    /// <summary>
    /// Retrieves the supplier products assigned to the master product within IW.
    /// </summary>
    Task<IResult<ISupplierProductCollection>> GetSupplierProductsAsync(IEnumerable<int> masterProductIds, IEnumerable<int> warehouseIds, IEnumerable<int> supplierIds = null, CancellationToken cancelToken = default);

    /// <summary>
    /// Retrieves product settings.
    /// </summary>
    Task<IResult<IProductSettings>> GetProductSettingsAsync(int productId, CancellationToken cancelToken = default);
}
