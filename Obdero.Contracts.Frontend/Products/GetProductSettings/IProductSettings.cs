/*
 * Per-product flag for unique reference scanning on pick, keyed by ProductId.
 */
namespace Obdero.Contracts.Frontend.Products.GetProductSettings;

public interface IProductSettings
{
    bool ForceUniqueReferenceScanningOnPick { get; }
    int ProductId { get; }
}
