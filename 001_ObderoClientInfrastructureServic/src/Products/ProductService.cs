/*
 * Fetches product data from the ERP API through the authenticated ERP HTTP client: warehouse
 * settings, UOMs of a UOM config set, supplier products and general product settings. Each method
 * first checks its ids, collecting every message into a list, and returns a failed IResult without
 * sending any request when that list is not empty. Otherwise it sends a GET, or a JSON POST for
 * the supplier-products search, and turns the response into a typed result with ToResultAsync.
 * Exceptions are logged and returned as failed results carrying their message, so these methods
 * report errors through the result rather than throwing.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Products.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetProductSettings;
using Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetProductUoms;
using Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetProductWarehouseSettings;
using Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetSupplierProducts;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.MasterProducts.GetSupplierProducts;
using Obdero.Contracts.Frontend.Products.GetProductSettings;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Products
{
    internal sealed class ProductService : IProductService
    {
        private readonly ILogger<ProductService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;
        /// <summary>
        /// Relative path used by GetSupplierProductsAsync; the other methods build their paths
        /// inline.
        /// </summary>
        private const string _SUPPLIER_PRODUCTS_SEARCH_ENDPOINT = "master-products/supplier-products/search";

        public ProductService(ILogger<ProductService> logger, IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
        }

        public async Task<IResult<DTProductWarehouseSettings>> GetProductWarehouseSettingsAsync(int productId, int warehouseId, CancellationToken cancelToken = default)
        {
            try
            {
                // Both ids are checked before returning, so a call with productId 0 and
                // warehouseId -1 gets two messages in one failed result, and no request is sent.
                List<string> errors = new List<string>();
                if (productId <= 0)
                {
                    errors.Add("Product ID must be provided.");
                }
                if (warehouseId <= 0)
                {
                    errors.Add("Warehouse ID must be provided.");
                }

                // The awaited HTTP call sits in the false branch of the conditional, so it runs
                // only when the error list is empty; this method logs nothing for invalid
                // arguments.
                return errors.Any()
                    ? DTResult<DTProductWarehouseSettings>.Fail(errors)
                    : await (await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP).GetAsync($"products/{productId}/warehouse-settings/{warehouseId}", cancelToken).ConfigureAwait(false)).ToResultAsync<DTProductWarehouseSettings>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ProductService), nameof(GetProductWarehouseSettingsAsync));
                return DTResult<DTProductWarehouseSettings>.Fail(ex.Message);
            }
        }
        public async Task<IResult<IEnumerable<DTProductUom>>> GetProductUomsByConfigSetAsync(int productId, int uomConfigSetId, CancellationToken cancelToken = default)
        {
            try
            {
                List<string> errors = new List<string>();
                if (productId <= 0)
                {
                    errors.Add("Product ID must be provided.");
                }
                if (uomConfigSetId <= 0)
                {
                    errors.Add("UOM Config Set ID must be provided.");
                }

                // Unlike the warehouse-settings method, invalid arguments are logged as a warning,
                // with the error list as a structured value, before the failed result is returned.
                if (errors.Any())
                {
                    _logger.LogWarning("{class}.{method} Invalid arguments were provided. Errors: {errors}", nameof(ProductService), nameof(GetProductUomsByConfigSetAsync), errors);
                    return DTResult<IEnumerable<DTProductUom>>.Fail(errors);
                }

                // The body is read as a List of DTProductUom and returned through the
                // IEnumerable-typed result.
                return await (await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP).GetAsync($"products/{productId}/uom-config-sets/{uomConfigSetId}/product-uoms", cancelToken).ConfigureAwait(false)).ToResultAsync<List<DTProductUom>>().ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ProductService), nameof(GetProductUomsByConfigSetAsync));
                return DTResult<IEnumerable<DTProductUom>>.Fail(ex.Message);
            }
        }

        public async Task<IResult<ISupplierProductCollection>> GetSupplierProductsAsync(IEnumerable<int> masterProductIds, IEnumerable<int> warehouseIds, IEnumerable<int> supplierIds = null, CancellationToken cancelToken = default)
        {
            try
            {
                List<string> errors = new List<string>();
                // Only null is rejected here; an empty sequence passes validation and is sent to
                // the search as is.
                if (masterProductIds is null)
                {
                    errors.Add("At least one Master Product Id must be supplied.");
                    _logger.LogWarning("{class}.{method} At least one Master Product Id must be supplied.", nameof(ProductService), nameof(GetSupplierProductsAsync));
                }
                else if (masterProductIds.Any(i => i <= 0))
                {
                    // Lists every non-positive id in order, e.g. masterProductIds {3, 0, -2} gives
                    // "(Invalid Ids: 0, -2)"; the sequence is enumerated by Any, again by Where,
                    // and again when serialized below.
                    string invalidIds = string.Join(", ", masterProductIds.Where(w => w <= 0));
                    errors.Add($"One or more invalid Master Product Ids were supplied. Ids must be greater than 0. (Invalid Ids: {invalidIds})");
                    _logger.LogWarning("{class}.{method} One or more invalid Master Product Ids were supplied. Ids must be greater than 0.", nameof(ProductService), nameof(GetSupplierProductsAsync));
                }
                // Warehouse ids are checked independently of the master product ids, so both
                // groups of errors can appear in one result; this warning, unlike the master
                // product one, also logs the invalid ids.
                if (warehouseIds is null)
                {
                    errors.Add("At least one Warehouse Id must be supplied.");
                    _logger.LogWarning("{class}.{method} At least one Warehouse Id must be supplied.", nameof(ProductService), nameof(GetSupplierProductsAsync));
                }
                else if (warehouseIds.Any(i => i <= 0))
                {
                    string invalidIds = string.Join(", ", warehouseIds.Where(w => w <= 0));
                    errors.Add($"One or more invalid Warehouse Ids were supplied. Ids must be greater than 0. (Invalid Ids: {invalidIds})");
                    _logger.LogWarning("{class}.{method} One or more invalid Warehouse Ids were supplied. Ids must be greater than 0. (Invalid Ids: {ids})", nameof(ProductService), nameof(GetSupplierProductsAsync), invalidIds);
                }
                // supplierIds is not validated and may stay null, which leaves it null in the
                // request body.
                if (errors.Any())
                {
                    return DTResult<ISupplierProductCollection>.Fail(errors);
                }

                // The three sequences go into DTGetSupplierProductsRequest unchanged and are sent
                // as a JSON POST body.
                HttpResponseMessage resp = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP).PostAsJsonAsync(_SUPPLIER_PRODUCTS_SEARCH_ENDPOINT, new DTGetSupplierProductsRequest()
                {
                    MasterProductIds = masterProductIds,
                    WarehouseIds = warehouseIds,
                    SupplierIds = supplierIds,
                }, cancelToken)
                .ConfigureAwait(false);
                // The response is read as DTSupplierProductCollection and returned as
                // IResult<ISupplierProductCollection>.
                return await resp.ToResultAsync<DTSupplierProductCollection>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ProductService), nameof(GetSupplierProductsAsync));
                return DTResult<ISupplierProductCollection>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Returns configurable inventory management settings for a product.
        /// </summary>
        public async Task<IResult<IProductSettings>> GetProductSettingsAsync(int productId, CancellationToken cancelToken = default)
        {
            try
            {
                List<string> errors = new List<string>();
                // Same pattern as the warehouse-settings call: a productId of zero or less fails
                // without a request, otherwise the settings endpoint is fetched and read as
                // DTProductSettings.
                if (productId <= 0)
                {
                    errors.Add("Product ID must be provided.");
                }

                return errors.Any()
                    ? DTResult<IProductSettings>.Fail(errors)
                    : await (await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP).GetAsync($"products/{productId}/settings", cancelToken).ConfigureAwait(false)).ToResultAsync<DTProductSettings>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Exceptions, including cancellation through cancelToken, are logged with class
                // and method name and returned as a failed result.
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ProductService), nameof(GetProductSettingsAsync));
                return DTResult<IProductSettings>.Fail(ex.Message);
            }
        }
    }
}
