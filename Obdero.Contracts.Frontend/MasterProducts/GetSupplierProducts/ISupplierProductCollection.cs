/*
 * Exposes supplier products as an enumerable sequence of ISupplierProduct items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.MasterProducts.GetSupplierProducts;

public interface ISupplierProductCollection
{
    IEnumerable<ISupplierProduct> SupplierProducts { get; }
}
